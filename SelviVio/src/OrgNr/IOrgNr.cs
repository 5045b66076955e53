using System.Collections.Generic;
using System.Linq;

namespace SelviVio.OrgNr {
  /// <summary>
  /// One organisation number exposed in several text forms. GetPossibleFormattedStrings returns the
  /// variants a search can match against.
  /// </summary>
  public interface IOrgNr {
    string GetAsNumerical();
    string GetAsAlphaNumerical();
    string GetFormatted();
    string GetCompactFormatted();
    /// <summary>
    /// When the nationality cannot be determined, Nationality.Unknown is the value available for
    /// it.
    /// </summary>
    Nationality GetNationality();
    List<string> GetPossibleFormattedStrings();
    /// <summary>
    /// True if OrgNr are a valid Modulus 11 organisation number, based on a algorithm from  http://versjon7.brreg.no/entitetsregisteret/komme_i_gang.jsp .
    /// </summary>
    /// <returns>true if valid, false otherwise</returns>
    bool Validate();
  }

  /// <summary>
  /// Unknown has the value 3, not 0, so a default-initialised value reads as Norwegian.
  /// </summary>
  public enum Nationality {
    Norwegian = 0,
    Swedish = 1,
    Danish = 2,
    Unknown = 3
  }
}
