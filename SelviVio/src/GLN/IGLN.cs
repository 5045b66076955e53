using System.Collections.Generic;

namespace SelviVio.GLN {
  /// <summary>
  /// A location number offered in a full form and a compact form. GetPossibleFormattedStrings
  /// supplies the variants for matching.
  /// </summary>
  public interface IGLN {
    string Get();
    string GetCompact();
    List<string> GetPossibleFormattedStrings();
    /// <returns>true if valid, false otherwise</returns>
    bool Validate();
  }
}
