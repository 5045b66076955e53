/*
 * Holds a document's metadata on top of the base document type and derives both folder name and
 * file name from one stored relative path. MappeNavn and Filnavn reparse RelativePath on every
 * read, and setting Filnavn rebuilds RelativePath from the current folder part. Plassering walks
 * the parent chain once to list the enclosing folder names and caches the result in _plassering,
 * or takes a list given from outside. GetValue maps document field ids to these properties and
 * hands every other id to the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelviVio
{
    /// <summary>
    /// Gjenstand for et dokument (med metadata).
    /// </summary>
    [Serializable]
    public class DokumentData : Dokument
    {

        #region Konstruktører

        public DokumentData(string DatabaseTag, int dokId)
            : base(DatabaseTag, dokId) { }

        public DokumentData()
        { }

        #endregion

        #region Egenskaper

        public string Beskrivelse { get; set; }

        /// <summary>
        /// Cache for Plassering, null until the first read or set. After that the parent chain is
        /// not walked again, so later changes to the parents are not reflected.
        /// </summary>
        List<string> _plassering;

        #endregion

        #region Egenskaper for filsti

        /// <summary>
        /// Relativ sti til dokumentet, med mappenavn og filnavn.
        /// </summary>
        public string RelativePath { get; set; }

        public string MappeNavn
        {
            get
            {
                string mappenavn, filnavn;
                ParseRelativePath(out mappenavn, out filnavn);
                return mappenavn;
            }
        }

        public string Filnavn
        {
            get
            {
                string mappenavn, filnavn;
                ParseRelativePath(out mappenavn, out filnavn);
                return filnavn;
            }
            // Keeps the current folder part: with RelativePath "a\b.txt", setting "c.txt" gives
            // "a\c.txt". With no folder part, MappeNavn is empty and the result starts with a
            // backslash.
            set { RelativePath = MappeNavn + @"\" + value; }
        }

        /// <summary>
        /// Plassering som liste over navnene på overliggende mapper.
        /// </summary>
        public IEnumerable<string> Plassering
        {
            get
            {
                if (_plassering != null)
                    return _plassering;

                List<string> plassering = new List<string>();
                DokumentMappe mappe;
                // Inserts each parent's name at the front, so the list runs from the outermost
                // folder to the nearest one. The walk stops at the first parent that is not a
                // DokumentMappe.
                for (mappe = this.parent as DokumentMappe; mappe != null; mappe = mappe.parent as DokumentMappe)
                    plassering.Insert(0, mappe.Navn);

                _plassering = plassering;
                return _plassering;
            }
            set
            {
                // Copies the given sequence, so later changes to the caller's collection do not
                // reach the cache. A null value throws ArgumentNullException.
                _plassering = new List<string>(value);
            }
        }

        /// <summary>
        /// Both parts stay empty when RelativePath is null. An ArgumentException from either Path
        /// call leaves only that part empty.
        /// </summary>
        void ParseRelativePath(out string mappenavn, out string filnavn)
        {
            string relPath = RelativePath;
            mappenavn = string.Empty;
            filnavn = string.Empty;
            if (relPath != null)
            {
                try
                {
                    filnavn = Path.GetFileName(relPath);
                }
                catch (ArgumentException) { }
                try
                {
                    // GetDirectoryName returns null for a root path, hence the fallback. A
                    // trailing backslash is trimmed so the folder name never ends in one.
                    mappenavn = Path.GetDirectoryName(relPath) ?? string.Empty;
                    if (mappenavn.EndsWith(@"\"))
                        mappenavn = mappenavn.TrimEnd('\\');
                }
                catch (ArgumentException) { }
            }
        }

        #endregion

        public long FilStorrelse { get; set; }

        public DateTime Opprettet { get; set; }
        public DateTime Endret { get; set; }

        public int MedarbeiderNr { get; set; }

        #region MelrefenObject implementation

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Dokument__Beskrivelse: return this.Beskrivelse;
                case FeltId.Dokument__Filnavn: return this.Filnavn;
                case FeltId.Dokument__RelativePath: return this.RelativePath;
                case FeltId.Dokument__FilStorrelse: return this.FilStorrelse;
                case FeltId.Dokument__Opprettet: return this.Opprettet;
                case FeltId.Dokument__Endret: return this.Endret;

                default:
                    return base.GetValue(feltid);
            }
        }

        #endregion

    }
}
