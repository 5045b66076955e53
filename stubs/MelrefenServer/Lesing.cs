// Stand-in for the Melrefen server: a read. For each ReadCommand the stored objects of its type that
// pass its filter, sorted and paged as it asks.
using System;
using System.Collections.Generic;
using System.Linq;
using SelviVio;
using SelviVio.OrgNr;

namespace MelrefenServer
{
    public class Lesing
    {
        private readonly Lager _lager;

        public Lesing(Lager lager)
        {
            _lager = lager;
        }

        public ReadResult Les(ReadCommandCollection kommandoer)
        {
            var resultat = new ReadResult();
            foreach (ReadCommand kommando in kommandoer)
                resultat.Add(Les(kommando));
            return resultat;
        }

        private ReadCommandResult Les(ReadCommand kommando)
        {
            try
            {
                return Utfør(kommando);
            }
            catch (Exception e)
            {
                return new ReadCommandResult(kommando) { ErrorMessage = e.Message };
            }
        }

        private ReadCommandResult Utfør(ReadCommand kommando)
        {
            var tester = new Filtertester();
            var spesial = kommando.Filter as SpecialFilter;
            List<MelrefenObject> treff = _lager.Objekter(kommando.Type)
                .Where(o => spesial != null ? Passer(spesial, o) : kommando.TestFilter(o, tester))
                .ToList();

            if (kommando is ReadCountCommand)
                return new ReadCountCommandResult((ReadCountCommand)kommando) { Count = treff.Count };

            IEnumerable<MelrefenObject> utvalg = Sorter(treff, kommando.SortOptions);
            Pagination side = kommando.Pagination;
            var kundesOrdre = kommando.Filter as KundesOrdreFilter;
            if (side == null && kundesOrdre != null && (kundesOrdre.PageNumber != null || kundesOrdre.PageSize != null))
                side = new Pagination(kundesOrdre.PageNumber, kundesOrdre.PageSize);
            if (side != null)
                utvalg = utvalg.Skip(side.StartPos).Take(side.NumItems);
            if (kommando.MaxAntall > 0)
                utvalg = utvalg.Take(kommando.MaxAntall);

            var resultat = new ReadCommandResult(kommando);
            resultat.Add(utvalg.ToList());
            return resultat;
        }

        private static IEnumerable<MelrefenObject> Sorter(List<MelrefenObject> objekter, SortOptionCollection sortering)
        {
            if (sortering == null || sortering.Count == 0)
                return objekter;

            IOrderedEnumerable<MelrefenObject> sortert = null;
            foreach (SortOption valg in sortering)
            {
                FeltId felt = valg.FeltId;
                Func<MelrefenObject, object> nøkkel = o => new Verdikilde(o).GetValue(felt);
                if (sortert == null)
                    sortert = valg.Order == SortOrder.Descending ? objekter.OrderByDescending(nøkkel) : objekter.OrderBy(nøkkel);
                else
                    sortert = valg.Order == SortOrder.Descending ? sortert.ThenByDescending(nøkkel) : sortert.ThenBy(nøkkel);
            }
            return sortert;
        }

        /// <summary>
        /// Spesialfiltrene svarer ukjent i SelviVio; her testes de etter navn og felt.
        /// </summary>
        private static bool Passer(SpecialFilter filter, MelrefenObject obj)
        {
            var kunde = obj as Kunde;
            var ordre = obj as Ordre;
            var vare = obj as Vare;
            var solvalia = obj as SolvaliaVare;

            if (filter is OrgNrFilter)
                return kunde != null && !string.IsNullOrEmpty(kunde.RegnrMva)
                    && ((OrgNrFilter)filter).OrgNr.GetPossibleFormattedStrings().Contains(kunde.RegnrMva.Trim(), StringComparer.OrdinalIgnoreCase);

            if (filter is GLNFilter)
                return kunde != null && !string.IsNullOrEmpty(kunde.GLN)
                    && ((GLNFilter)filter).GLN.GetPossibleFormattedStrings().Contains(kunde.GLN.Trim());

            if (filter is CompactKundeIdFilter)
            {
                string kompakt = Kompakt(((CompactKundeIdFilter)filter).KundeId);
                return kunde != null && kompakt.Length > 0
                    && (kompakt == kunde.KundeNummer.ToString() || kompakt == Kompakt(kunde.GLN)
                        || (!string.IsNullOrEmpty(kunde.RegnrMva) && kompakt == Factory.Create(kunde.RegnrMva).GetAsNumerical()));
            }

            if (filter is KundesOrdreFilter)
                return ordre != null && ordre.KundeNummer == ((KundesOrdreFilter)filter).KundeNummer;

            if (filter is OrdreBemannetAvFilter)
            {
                var bemannet = (OrdreBemannetAvFilter)filter;
                return ordre != null && ordre.Bemanning.FinnMedarbeider(bemannet.MedarbeiderNummer) != null
                    && (bemannet.OrdreTyper == null || bemannet.OrdreTyper.Length == 0 || bemannet.OrdreTyper.Contains(ordre.ordreType));
            }

            if (filter is VareBeskrivelseFilter)
            {
                var beskrivelse = (VareBeskrivelseFilter)filter;
                return vare != null
                    && (beskrivelse.Fagområde == 0 || vare.FagområdeId == beskrivelse.Fagområde)
                    && (!beskrivelse.Mestbrukt || vare.MestBrukt)
                    && (string.IsNullOrEmpty(beskrivelse.Beskrivelse)
                        || (vare.Beskrivelse ?? "").IndexOf(beskrivelse.Beskrivelse, StringComparison.OrdinalIgnoreCase) >= 0);
            }

            if (filter is SolvaliaVareFilter)
            {
                var sv = (SolvaliaVareFilter)filter;
                return solvalia != null
                    && (sv.Fagområde == 0 || solvalia.Fagområde == sv.Fagområde)
                    && (string.IsNullOrEmpty(sv.Varenummer) || solvalia.Varenummer == sv.Varenummer)
                    && (sv.LeverandørDba == null || (solvalia.LeverandørDba != null && solvalia.LeverandørDba.Tag == sv.LeverandørDba.Tag))
                    && (sv.FraDato == default(DateTime) || solvalia.Dato >= sv.FraDato)
                    && (sv.TilDato == default(DateTime) || solvalia.Dato <= sv.TilDato);
            }

            return false;
        }

        private static string Kompakt(string tekst)
        {
            return new string((tekst ?? "").Where(char.IsLetterOrDigit).ToArray());
        }
    }
}
