/*
 * Calculation figures for one specification post, kept in sync in two directions. Setting Antall
 * or Mengde recomputes the other through the pack size and then recomputes the amounts with
 * BeløpFraMengder. PrisEnhet decides whether prices apply per quantity or per pack. InitResum,
 * repeated Add calls and OppdaterEtterResummering must run in that order to roll child figures up
 * into a parent. SettPriser loads prices from an item and its price record.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public abstract class SpesKalkData
    {
        #region Eksterne medlemmer ...
        public SpesKalkData(Spesifikasjon spes)
        {
            // Requires the specification to have KalkParm set; it gives the starting price unit,
            // which SettPriser can replace later.
            PrisEnhet = spes.KalkParm.PrisEnhet;
        }

        #region .. Mengder ..
        private decimal _antall;
        public decimal Antall
        {
            get { return _antall; }
            set
            {
                // Mengde is kept at Antall times the pack size. For example, Antall 3 with
                // PakningsAntall 4 gives Mengde 12, and the amounts are then recomputed.
                _antall = value;
                _mengde = _antall * _pakningsAntall;
                BeløpFraMengder();
            }
        }

        /// <summary>
        /// Starts at 1 so that Mengde equals Antall, and divisions by it work before a real pack
        /// size is loaded.
        /// </summary>
        private decimal _pakningsAntall = decimal.One; //må v.etkte initialiseres til 1, ellers kan ikke Enhetspris utregnes før _pakningsAntall er satt h.t.t. databasen
        public decimal PakningsAntall
        {
            get { return _pakningsAntall; }
            set
            {
                // Zero is refused because Mengde is divided by this value. Setting it does not
                // recompute Mengde or Antall, so it should be set before them.
                if (value == 0)
                    throw new System.InvalidOperationException("Pakningsantall skal ikke være 0");

                _pakningsAntall = value;
            }
        }

        private decimal _mengde;
        public decimal Mengde
        {
            get { return _mengde; }
            set
            {
                _mengde = value;
                // The reverse of the Antall setter. For example, Mengde 10 with PakningsAntall 4
                // gives Antall 2.5.
                _antall = _mengde / _pakningsAntall;
                BeløpFraMengder();
            }
        }

        /// <summary>
        /// Hack for å kompensere antalls utregningen gjort i EventArgs for verder grid,
        /// Denne metoden gjør at du kan indstile event args verdiene i stedet for å legge opp til en 
        /// kal til EventArgs og LagEventArgsFraKalkData som hivets
        /// </summary>
        /// <param name="antall"></param>
        /// <param name="mengde"></param>
        public void SettMengdeOgAntall(double antall, double mengde)
        {
            // Sets all three fields directly, without going through the property setters. When
            // both values are given, the pack size is derived from them: antall 4 and mengde 10
            // give PakningsAntall 2.5. The double-to-decimal casts throw on values outside the
            // decimal range.
            if (antall != 0 && mengde != 0)
            {
                _antall = (decimal)antall;
                _mengde = (decimal)mengde;
                _pakningsAntall = _mengde / _antall;
            }
            else if (antall != 0)
            {
                _antall = (decimal)antall;
                _mengde = _antall;
                _pakningsAntall = decimal.One;
            }
            else if (mengde != 0)
            {
                _mengde = (decimal)mengde;
                _antall = _mengde;
                _pakningsAntall = decimal.One;
            }
            else
            {
                // With both values at zero, the object returns to its initial state, so the pack
                // size stays non-zero.
                _antall = decimal.Zero;
                _mengde = decimal.Zero;
                _pakningsAntall = decimal.One;
            }
            BeløpFraMengder();
        }
        #endregion
        public decimal SelvkostPris { get; set; }
        public decimal Selvkost { get; set; }

        public decimal ListePris { get; set; }

        public VarePrisEnhet PrisEnhet { get; set; }

        public decimal PrisPerPakke
        {
            // Converts the price to a per-pack price. For example, with PrisEnhet mengde, Pris 10
            // and PakningsAntall 5, it returns 50.
            get { return PrisEnhet == VarePrisEnhet.pakke ? Pris : Pris * PakningsAntall;  }
        }
        public decimal PrisPerMengde
        {
            // Converts the price to a per-quantity price. For example, with a pack price of 50 and
            // PakningsAntall 5, it returns 10.
            get { return PrisEnhet == VarePrisEnhet.mengde ? Pris : Pris / PakningsAntall; }
        }

        public decimal Pris { get; set; }

        public decimal RabattSelvkost
        {
            get
            {
                // Gives the cost discount as a percentage of the list price. For example,
                // ListePris 200 and SelvkostPris 150 give 25. A list price of 0 returns 0 so the
                // code never divides by zero.
                return ListePris == 0 ? 0 : (ListePris - SelvkostPris) / ListePris * 100;
            }
        }
        #region ..Beløp ..
        public decimal Beløp { get; set; }

        protected void BeløpFraMengder()
        {
            // Prices per quantity multiply by Mengde. Any other unit multiplies by Antall, the
            // number of packs.
            if (PrisEnhet == VarePrisEnhet.mengde)
            {
                Selvkost = SelvkostPris * Mengde;
                Beløp = Pris * Mengde;
            }
            else
            {
                Selvkost = SelvkostPris * Antall;
                Beløp = Pris * Antall;
            }
        }
        #endregion
        public void SettPriser(Vare vare, VarePris varePris)
        {
            // The price unit comes from the item and replaces the one copied from the
            // specification, so the amounts below use the item's own unit.
            PrisEnhet = vare.PrisEnhet;
            ListePris = varePris.ListePris;
            SelvkostPris = varePris.Selvkost;
            Pris = varePris.SalgsPris;

            BeløpFraMengder();
        }
        #endregion
        #region Resummering av SpesKalkData ...
        /// <summary>
        /// Nullstill beregnede felter
        /// </summary>
        public virtual void InitResum()
        {
            // Clears only prices and amounts. Antall, Mengde and PakningsAntall are kept, so a
            // level keeps its own quantities.
            SelvkostPris = decimal.Zero;
            Selvkost = decimal.Zero;
            ListePris = decimal.Zero;
            Pris = decimal.Zero;
            Beløp = decimal.Zero;
        }
        /// <summary>
        /// Adds each child's total cost, and its prices multiplied by the child's own quantity or
        /// pack count. For example, a child with Pris 10 and Mengde 3 under a quantity unit adds 30
        /// to Pris, so a parent's Pris becomes a sum of amounts.
        /// </summary>
        public virtual void Add(SpesKalkData kalkData)
        {
            Selvkost += kalkData.Selvkost;
            if (kalkData.PrisEnhet == VarePrisEnhet.mengde)
            {// Pris pr. mengde er eu absolutt mengde ...
                ListePris += kalkData.ListePris * kalkData.Mengde;
                Pris += kalkData.Pris * kalkData.Mengde;
            }
            else
            {// Pris pr. pakke ...
                ListePris += kalkData.ListePris * kalkData.Antall;
                Pris += kalkData.Pris * kalkData.Antall;
            }
        }
        /// <summary>
        /// Oppdater egne felter etter at parent har tatt i mot et SpesKalkData gjennom Add
        /// </summary>
        public virtual void OppdaterEtterResummering()
        {
            // A parent's unit cost price becomes the summed cost. A level created by SpesPost has
            // Antall and Mengde of 1, so its Beløp ends up equal to the summed Pris.
            SelvkostPris = Selvkost;
            if (PrisEnhet == VarePrisEnhet.mengde)
                Beløp = Pris * Mengde;
            else
                Beløp = Pris * Antall;
        }

        #endregion
    }
}
