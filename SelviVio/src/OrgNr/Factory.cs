/*
 * Builds IOrgNr values through three overloads. Each returns null for a null or empty number
 * string, and otherwise builds an OrgNr from exactly the arguments it was given.
 */
namespace SelviVio.OrgNr {

    /// <summary>
    /// Fabrikk som kan lage instanser av ulike IOrgNr
    /// </summary>
    public static class Factory {

        public static IOrgNr Create(string orgnr) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            }

            return new OrgNr(orgnr);
        }

        /// <summary>
        /// Same null rule as the other overloads; the nationality is passed through unchanged to
        /// OrgNr.
        /// </summary>
        public static IOrgNr Create (string orgnr, Nationality nationality) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            }

            return new OrgNr(orgnr, nationality);
        }

        public static IOrgNr Create(string orgnr, string schemeID) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            }

            return new OrgNr(orgnr, schemeID);
        }
    }

}
