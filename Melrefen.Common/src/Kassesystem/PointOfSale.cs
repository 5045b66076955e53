/*
 * Represents one till: it holds the licence number, till number, version and name that make up its
 * identity, plus the journal, cash drawer and printer it was given. When a drawer is supplied, the
 * constructor subscribes to its state changes, so each opening or closing of the drawer is written
 * to the journal with the current user's id. The two listing methods ask POS for .NET for
 * installed devices and return their logical names.
 */
using System;
using System.Collections.Generic;
using Microsoft.PointOfService;

namespace Melrefen.Common.Kassesystem
{
    public class PointOfSale
    {
        private int m_MelrefenLisensnummer;
        private int m_MelrefenVersjon;
        private string m_KassepunktNr;
        private string m_Navn = string.Empty;

        public PointOfSale(
            int melrefenLisensnummer, int melrefenDbRev, string kassepunktNr, 
            string kassepunktNavn, ElectronicJournal journal,
            ICashDrawer cashDrawer, IPosPrinter posPrinter)
        {

            m_MelrefenLisensnummer = melrefenLisensnummer;
            // The database revision becomes the version, which is the last part of ID.
            m_MelrefenVersjon = melrefenDbRev;
            m_KassepunktNr = kassepunktNr;
            m_Navn = kassepunktNavn;

            this.Journal = journal;
            this.CashDrawer = cashDrawer;
            // Without a drawer nothing subscribes, so no drawer events reach the journal.
            if (cashDrawer != null)
                cashDrawer.CashDrawerStateChanged += OnCashDrawerStateChanged;
            this.PosPrinter = posPrinter;

        }

        #region Properties

        /// <summary>
        /// Joins licence number, till number and version with dashes. For example, 12, "3" and 5
        /// give "12-3-5".
        /// </summary>
        public string ID => $"{m_MelrefenLisensnummer}-{m_KassepunktNr}-{m_MelrefenVersjon}";

        public string KassepunktNr => m_KassepunktNr;

        public string Navn => m_Navn;

        public ElectronicJournal Journal { get; private set; }

        public ICashDrawer CashDrawer { get; private set; }

        public IPosPrinter PosPrinter { get; private set; }

        #endregion Properties

        /// <summary>
        /// Builds a new list on each call, so callers can change it freely.
        /// </summary>
        public IList<string> GetCashDrawerNames()
        {
            var names = new List<string>();
            try
            {
                // Failures while listing devices, such as POS for .NET not being installed, give
                // an empty or partial list instead of an error.
                var exp = new PosExplorer();
                var devices = exp.GetDevices("CashDrawer");
                foreach (DeviceInfo info in devices)
                {
                    // A device can expose several logical names, and each one is added as its own
                    // entry.
                    foreach (string logicalName in info.LogicalNames)
                    {
                        names.Add(logicalName);
                    }
                }
            }
            catch (Exception)
            {
            }
            return names;
        }

        public IList<string> GetPrinterNames()
        {
            var names = new List<string>();
            try
            {
                var exp = new PosExplorer();
                // Same as the drawer listing, but for printers, and failures are swallowed the
                // same way.
                var devices = exp.GetDevices("PosPrinter");
                foreach (DeviceInfo info in devices)
                {
                    foreach (string logicalName in info.LogicalNames)
                    {
                        names.Add(logicalName);
                    }
                }
            }
            catch (Exception)
            {
            }
            return names;
        }

        public void OnCashDrawerStateChanged(object sender, CashDrawerStateChangedEventArgs e)
        {
            // Any state other than Open is logged as a close.
            if (e.NewState == CashDrawerState.Open)
            {
                // A state change while a transaction is in the Finalizing stage logs the finalize
                // variant and moves the journal stage to Closed.
                if (Journal.TransactionStage == TransactionStage.Finalizing)
                {
                    Journal.LogEvent(CashRegisterEventType.OpenCashDrawerOnFinalize);
                    Journal.TransactionStage = TransactionStage.Closed;
                }
                else
                {
                    // Outside the Finalizing stage, the journal stage is left unchanged.
                    Journal.LogEvent(CashRegisterEventType.OpenCashDrawer);
                }
            }
            else
            {
                Journal.LogEvent(CashRegisterEventType.CloseCashDrawer);
            }
        }
    }
}
