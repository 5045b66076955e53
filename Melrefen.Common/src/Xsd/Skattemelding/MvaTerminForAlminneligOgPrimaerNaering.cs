namespace Melrefen.Common.Xsd.Skattemelding {
    
    /// <remarks>The two-month terms, the months and the whole year.</remarks>
    [System.SerializableAttribute()]
    public enum MvaTerminForAlminneligOgPrimaerNaering {
        januarFebruar, marsApril, maiJuni, juliAugust, septemberOktober, novemberDesember,
        januar, februar, mars, april, mai, juni, juli, august, september, oktober, november, desember,
        aar,
    }
}
