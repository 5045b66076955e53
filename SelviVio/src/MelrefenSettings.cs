using System;

namespace SelviVio
{
    /// <summary>
    /// Ordered by rights, so comparisons such as &gt;= write rely on these values.
    /// </summary>
    public enum AccessLevel
    {
        none = 0,
        read = 1,
        write = 2,
        admin = 3
    }

    public enum Akkordenhet
    {
        Belop,
        Timer,
        Minutt
    }


    /// <summary>
    /// Value 2 is unused; stored values must keep these numbers.
    /// </summary>
    public enum ArbeidsTekstGruppe
    {
        Alle = 0,
        Henvendelse = 1,
        TimeRegistrering = 3
    }


    public enum AvtaleType
    {
        Ordre,
        Manuell
    }

    /// <summary>
    /// Values are stored as numbers, so existing ones must never be renumbered; add new formats at
    /// the end.
    /// </summary>
    public enum BestillingFilFormat
    {
        /// <summary>
        /// Denne instillingen brukes til å indikere at det ikke er spesifisert et bestillingsformat
        /// </summary>
        IkkeValgt = 0,

        /// <summary>
        /// Format for bestilling mot Bygg & Data
        /// </summary>
        BD_FORMAT = 1,

        /// <summary>
        /// Format for bestilling mot Siemens
        /// </summary>
        SIEMENS_FORMAT = 2,

        /// <summary>
        /// Format for bestilling mot Secura
        /// </summary>
        SVGROR_FORMAT = 3,

        /// <summary>
        /// Format for bestilling mot Syberg
        /// </summary>
        SYBERG_FORMAT = 4,

        /// <summary>
        /// Format for bestilling mot ABB
        /// </summary>
        ASEA_FORMAT = 5,

        /// <summary>
        /// Format for bestilling mot Elgros
        /// </summary>
        ELGROS_FORMAT = 6,

        /// <summary>
        /// Format for bestilling mot AEO
        /// </summary>
        AEO_FORMAT = 7,

        /// <summary>
        /// Format for bestilling mot E-Faktura
        /// </summary>
        EFO_FORMAT = 8,

        /// <summary>
        /// Format for bestilling og retur mot Alcatel
        /// </summary>
        ALCATEL_FORMAT = 9,

        /// <summary>
        /// Format for bestilling mot Otra
        /// </summary>
        OTRA_FORMAT = 10,

        /// <summary>
        /// Format for bestilling mot Bygg & Data
        /// </summary>
        BD_FORMAT2 = 11,

        /// <summary>
        /// Format for bestilling mot E-Faktura. 3 varehovedgrupper
        /// </summary>
        EFO3_FORMAT = 12,

        /// <summary>
        /// Bestilling til Bygg & Data i xml format
        /// </summary>
        BD_FORMATXML = 13,

        /// <summary>
        /// Bestilling til Norengros i xml format
        /// </summary>
        NBSXML_FORMAT = 14,

        EFO4_FORMAT = 15,

        EFO4_OTRA = 16,

        VP_FORMAT = 17, //Costex/interfacware komaseparert format med valutaomregning

        EDIFACT_FORMAT = 18, //Edifact format rent generelt

        EFO4_AHLSELL = 19, //Tilpasning av efo4

        ONNINEN_FORMAT = 20, //Onninen faste fastpris i ørene for alternativet pris

        VARENRSA_FORMAT = 21, // Import av bestilling direkte i scan modul med hensyn til om alternativt varenummer skal være med

        EFO4_YIT = 22, //spesialformat for YIT

        VARMEOGBAD_FORMAT = 23, // Bestilling via vvsforum

    }

    public enum BestillingsType
    {
        Fri = 1,
        TilOrdre = 2,
        TilLager = 3,
    }

    public enum ChildPos
    {
        standard,
        first,
        last,
        after,
        before
    }

    /// <summary>
    /// Product values start at 12 rather than 1; keep them as stored numbers.
    /// </summary>
    public enum MelrefenLisensProdukt
    {
        None = 0,
        Melrefen14 = 12,
        Melrefen15 = 13,
        Melrefen16 = 14,
        Melrefen17 = 15,
        Melrefen18 = 16,
        Melrefen19 = 17,
        Melrefen20 = 18,
    }

    public enum EgendefinertFeltType
    {
        Ukjent = 0,
        AlfaNumerisk = 1,
        Numerisk = 2,
        Dato = 3,
        UkeNummer = 4, //Year and week, only relevant for 'tidligst oppstart'
        Meny = 5,
        FlervalgMeny = 6 //kan bare ha menyverdier
    }

    [Serializable]
    public enum EiendomsType
    {
        Bolid,
        Bygning,
        Prosjekt,
    }

    /// <summary>
    /// Values are persisted; keep the numbers stable when adding types.
    /// </summary>
    public enum EksternReferanseType
    {
        Ïngen = 0,
        NRLProsjekt = 1,
        NRLTiltakshaver = 2,
        NRLAnsvarligSoker = 3,
        NRLAnsvarligForetak = 4, 
        NRLKommune = 5,
        NRLDokument = 6,
        KjorebokId = 7,
        WebApiId = 8,
        WebApiEksternId = 9,
        MelrefenStemplingKort = 10, //Av historiske årsaker blandes stempelpinnen og stempelkortnummeret (de får da samme verdi)
        MelrefenStemplingPin = 11,
        InkassoCaseNumber = 12,
        Generell = Ïngen
    }

    /// <summary>
    /// Ordered by the age of the standard; stored as numbers.
    /// </summary>
    public enum ElSkjemaNorm
    {
        Ingen = 0,
        NEK_GAMMEL = 1,
        FEB_1991 = 2,
        FEB_1998 = 3,
        NEK_2002 = 4,
        NEK_2006 = 5,
        NEK_2010 = 6,
        NEK_2014 = 7,
    }

    [Serializable]
    public enum ExchangePushAction
    {
        New = 1,
        Update = 2,
        Delete = 3
    }
}
