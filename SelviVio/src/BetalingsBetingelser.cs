/*
 * Wraps a numeric payment-terms code and turns it into a due date for a given invoice date.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct BetalingsBetingelser
    {
        public readonly Int16 kode;

        public BetalingsBetingelser(Int16 kode)
        {
            this.kode = kode;
        }


        /// <summary>
        /// True for any nonzero code, including negative ones, which BeregnForfallsDato still
        /// rejects.
        /// </summary>
        public Boolean ErGyldige
        {
            get
            {
                return kode != 0;
            }
        }

        /// <summary>
        /// The special codes are tested before the generic day count. 512 returns the invoice date
        /// itself, 286 the last day of the following month and 256 the last day of the invoice
        /// month. Any other positive code adds that many days, so 14 gives the date two weeks
        /// later; zero or negative throws.
        /// </summary>
        public DateTime BeregnForfallsDato(DateTime fakturaDato)
        {
            if (kode == 512)
            {
                return fakturaDato;
            }
            else if (kode == 286)
            {
                // Only the year and month of the shifted date are kept before taking the month's
                // last day, so the result is the same whatever day the invoice falls on.
                DateTime neste = fakturaDato.AddMonths(1);
                return new DateTime(neste.Year, neste.Month, DateTime.DaysInMonth(neste.Year, neste.Month));
            }
            else if (kode == 256)
            {
                return new DateTime(fakturaDato.Year, fakturaDato.Month, DateTime.DaysInMonth(fakturaDato.Year, fakturaDato.Month));
            }
            else if (kode > 0)
            {
                return fakturaDato.AddDays(kode);
            }
            else
            {
                throw new InvalidOperationException("Betalingsbetingelsene er ikke gyldige");
            }
        }
    }
}
