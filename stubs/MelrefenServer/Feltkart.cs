// Stand-in for the Melrefen server: the fields ObmeRia and SelviVio's ReadRegSetup filter on that no
// SelviVio object answers in GetValue, read from the stored object's own properties (a document's
// links from its owner).
using System;
using System.Collections.Generic;
using SelviVio;

namespace MelrefenServer
{
    public static class Feltkart
    {
        public static Lager Lager;

        private static T? Eier<T>(object obj) where T : struct
        {
            return obj is Dokument ? (Lager.Eier(((Dokument)obj).GetId()) as MelrefenObjectId<T>)?.Values : null;
        }

        private static readonly Dictionary<FeltId, Func<object, object>> Felt = new Dictionary<FeltId, Func<object, object>>
        {
            { FeltId.SistEndretTimestamp, o => (o as Kunde)?.TimeStamp },
            { FeltId.ORDRE_Sist_Endret, o => (o as Ordre)?.TimeStamp },
            { FeltId.ORDRE_JobbLastEdit, o => (o as Ordre)?.TimeStamp },
            { FeltId.ORDRE_Sist_Oppdatert, o => (o as Ordre)?.SistOppdatert?.Time },
            { FeltId.MedarbeiderSistEndret, o => (o as Medarbeider)?.TimeStamp },
            { FeltId.MedarbeiderUteAdmUser, o => (o as Medarbeider)?.CUBrukernavn },
            { FeltId.MedarbeiderUteAdmPassord, o => (o as Medarbeider)?.CUPassord },
            { FeltId.Henvendelse_ChangedDate, o => (o as Henvendelse)?.TimeStamp },
            { FeltId.TimeKategori_LastUpdated, o => (o as TimeKategori)?.TimeStamp },
            { FeltId.Vare_Ean, o => (o as Vare)?.Ean },
            { FeltId.Vare_Endret, o => (o as Vare)?.TimeStamp },
            { FeltId.Vare_VareGruppe, o => (o as Vare)?.FagområdeId },
            { FeltId.Pakke_Category, o => (o as Pakke)?.PakkeKategori },
            { FeltId.bestillingDateUpdated, o => (o as Bestilling)?.SistOppdatert?.Time },
            { FeltId.bestillingTimeUpdated, o => (o as Bestilling)?.SistOppdatert?.Time },
            { FeltId.MaterialReg_Dato, o => (o as MaterialRegistrering)?.Dato },
            { FeltId.MaterialReg_Medarbeidernr, o => (o as MaterialRegistrering)?.MedarbeiderNr },
            { FeltId.MaterialReg_OrdreNr, o => (o as MaterialRegistrering)?.OrdreNummer },
            { FeltId.OrdreMaterialReg_InputDate, o => (o as MaterialRegistrering)?.Dato },
            { FeltId.OrdreMaterialReg_MedarbeiderNummer, o => (o as MaterialRegistrering)?.MedarbeiderNr },
            { FeltId.OrdreMaterialReg_OrdreNummer, o => (o as MaterialRegistrering)?.OrdreNummer },
            { FeltId.akkordKodeKategoriId, o => (o as Akkordkode)?.KategoriId },
            { FeltId.akkordKodeKode, o => (o as Akkordkode)?.Kode },
            { FeltId.anleggAnleggsNr, o => (o as Anlegg)?.Anleggsnummer },
            { FeltId.anleggKundeNr, o => (o as Anlegg)?.Kundeummer },
            { FeltId.avtaleDate, o => (o as Avtale)?.Start },
            { FeltId.DOKUMENT_ORDRELINK_ORDRENUMMER, o => Eier<OrdreId>(o)?.OrdreNummer ?? Eier<JobbId>(o)?.OrdreNummer },
            { FeltId.DOKUMENT_JOBBLINK_JOBBNUMMER, o => Eier<JobbId>(o)?.JobbNummer },
            { FeltId.DOKUMENT_KUNDELINK_KUNDENUMMER, o => Eier<KundeId>(o)?.KundeNummer },
            { FeltId.DOKUMENT_LEVERANDORLINK_LEVERANDORNR, o => Eier<LeverandørId>(o)?.LeverandørNummer },
            { FeltId.DOKUMENT_MEDARBEIDERLINK_MEDARBEIDERNUMMER, o => Eier<MedarbeiderId>(o)?.MedarbeiderNummer },
            { FeltId.DOKUMENT_HENVENDELSELINK_ID, o => Eier<HenvendelseId>(o)?.Id },
            { FeltId.DOKUMENT_SLETTET, o => o is Dokument ? (object)false : null },
            { FeltId.EKSTERNREFERANSE_DBTAG, o => (o as EksternReferanse)?.ReferanseDatabaseTag },
            { FeltId.EKSTERNREFERANSE_ELEMENTREFERANSE, o => (o as EksternReferanse)?.ReferanseNummer },
            { FeltId.EKSTERNREFERANSE_TYPE, o => (o as EksternReferanse)?.ReferanseType },
            { FeltId.RegSetup__ObjektType, o => (long?)(o as RegSetup)?.ObjectType },
            { SjekklisteFelt.Endret, o => (o as Sjekkliste)?.TimeStamp },
            { SjekklisteFelt.SjekklisteJobbelement_Jobbordrenr, o => ((o as Sjekkliste)?.Eier as MelrefenObjectId<OrdreId>)?.Values.OrdreNummer },
            { SjekklisteFelt.SjekklisteJobbelement_Jobbelementnr, o => (o as Sjekkliste)?.EierJobbNummer },
            { SjekklisteFelt.Forespørselsid, o => ((o as Sjekkliste)?.Eier as MelrefenObjectId<HenvendelseId>)?.Values.Id },
            { RegnskapsOppsettFelt.GyldigFraDato, o => (o as RegnskapsOppsett)?.StartDato },
            { RegnskapsOppsettFelt.GyldigTilDato, o => (o as RegnskapsOppsett)?.SluttDato },
        };

        public static object Verdi(IValueSource kilde, FeltId feltid)
        {
            Func<object, object> felt;
            return Felt.TryGetValue(feltid, out felt) ? felt(kilde) : null;
        }
    }
}
