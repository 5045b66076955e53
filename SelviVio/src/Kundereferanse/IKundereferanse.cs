namespace SelviVio.Kundereferanse {
  /// <summary>
  /// En klasse som skal kunne refereres til en kunde må implementere dette interfacet
  /// </summary>
  public interface IKundereferanse {
    /// <summary>
    /// Kundens nummer
    /// </summary>
    int Kundenummer { get; set; }
    /// <summary>
    /// Kundeobjektet
    /// </summary>
    Kunde Kunde { get; set; }
  }
}
