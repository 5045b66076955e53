/*
 * Tests the cash register parts. ElectronicJournal passes events to an ICashRegisterEventWriter. A
 * CashDrawer, tied to a PointOfSale, reports its state changes and logs opening and closing in the
 * journal. Payment terminal requests and responses must survive a JSON round trip. The nested
 * Journal writer keeps every event in arrival order. Its Treg flag delays asynchronous writes, so
 * the second test shows the journal still writes a user change before the next event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melrefen.Common.Kassesystem;
using Melrefen.Common.PaymentTerminal;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class KassesystemTests
    {
        /// <summary>
        /// Collects written events in a list so the tests can compare their types and employee ids
        /// in order.
        /// </summary>
        class Journal : ICashRegisterEventWriter
        {
            public readonly List<CashRegisterEvent> Hendelser = new List<CashRegisterEvent>();
            public bool Treg;

            public int Write(CashRegisterEvent e)
            {
                // WriteAsync may run Write on a pool thread after a delay, so additions to the
                // shared list are locked; the returned count serves as the event's sequence
                // number.
                lock (Hendelser)
                {
                    Hendelser.Add(e);
                    return Hendelser.Count;
                }
            }

            /// <summary>
            /// With Treg set, Write runs about 100 ms later in a continuation. Events would then
            /// arrive out of order unless the journal waits for each write before starting the
            /// next.
            /// </summary>
            public Task<int> WriteAsync(CashRegisterEvent e) { return Treg ? Task.Delay(100).ContinueWith(t => Write(e)) : Task.FromResult(Write(e)); }
            public void WriteTransaction(int transactionId, string kassepunktId) { }
        }

        [Fact]
        public void Kasseskuff_aapnes_meldes_og_lukkes_i_journalen()
        {
            var skriver = new Journal();
            var journal = new ElectronicJournal(skriver);
            var skuff = new CashDrawer("CashDrawer1");
            // The PointOfSale ID is built from the first three arguments; see the check on
            // kasse.ID below.
            var kasse = new PointOfSale(1234, 5, "1", "Butikk", journal, skuff, null);
            var tilstander = new List<CashDrawerState>();
            var lukket = new ManualResetEventSlim();
            // The Closed event may arrive after WaitForCashDrawerClosed returns, so the handler
            // signals lukket and the test waits up to 5 s before comparing the recorded states.
            skuff.CashDrawerStateChanged += (s, e) =>
            {
                tilstander.Add(e.NewState);
                if (e.NewState == CashDrawerState.Closed)
                    lukket.Set();
            };
            Assert.Equal(new[] { "CashDrawer1" }, kasse.GetCashDrawerNames());
            Assert.Empty(kasse.GetPrinterNames());
            Assert.True(skuff.Enabled);
            // Setting the user writes EmployeeLogIn, the first expected event, and stamps later
            // events with employee 7.
            journal.SetCurrentUser(7, "Kari");
            // In the Finalizing stage, opening the drawer is logged as OpenCashDrawerOnFinalize
            // instead of plain OpenCashDrawer.
            journal.TransactionStage = TransactionStage.Finalizing;

            skuff.Open();
            Assert.True(skuff.IsOpen);
            skuff.WaitForCashDrawerClosed();

            Assert.False(skuff.IsOpen);
            Assert.True(lukket.Wait(5000));
            Assert.Equal(new[] { CashDrawerState.Open, CashDrawerState.Closed }, tilstander.ToArray());
            Assert.Equal(new[] { CashRegisterEventType.EmployeeLogIn, CashRegisterEventType.OpenCashDrawerOnFinalize, CashRegisterEventType.CloseCashDrawer },
                skriver.Hendelser.Select(h => h.Type).ToArray());
            Assert.All(skriver.Hendelser, h => Assert.Equal(7, h.EmplyeeId));
            // Closing the drawer after a finalizing open moves the transaction stage to Closed.
            Assert.Equal(TransactionStage.Closed, journal.TransactionStage);
            // The ID joins 1234, the string "1" and 5 with hyphens, so the string argument comes
            // second.
            Assert.Equal("1234-1-5", kasse.ID);
        }

        [Fact]
        public void Brukerbytte_er_skrevet_foer_neste_hendelse()
        {
            var skriver = new Journal { Treg = true };
            var journal = new ElectronicJournal(skriver);

            journal.SetCurrentUser(7, "Kari");
            // Changing to a new user writes a logout for the old user and then a login for the new
            // one.
            journal.SetCurrentUser(8, "Ola");
            journal.LogEvent(CashRegisterEventType.OpenCashDrawer);

            Assert.Equal(new[] { CashRegisterEventType.EmployeeLogIn, CashRegisterEventType.EmployeeLogOut, CashRegisterEventType.EmployeeLogIn, CashRegisterEventType.OpenCashDrawer },
                skriver.Hendelser.Select(h => h.Type).ToArray());
            // The logout still carries the old employee 7; events after the second login carry 8.
            Assert.Equal(new int?[] { 7, 7, 8, 8 }, skriver.Hendelser.Select(h => h.EmplyeeId).ToArray());
        }

        [Fact]
        public void Ukjent_kasseskuff_gir_DeviceControlException()
        {
            var skuff = new CashDrawer("Finnes ikke");

            // An unknown device name is accepted by the constructor; the failure only comes on
            // Open.
            Assert.Throws<DeviceControlException>(() => skuff.Open());
        }

        [Fact]
        public void Betalingsterminal_foresporsel_og_svar_til_og_fra_json()
        {
            // Each object is serialized and deserialized in one step, so the asserts compare the
            // round-tripped copies.
            var foresporsel = Request.Deserialize(new Request { Command = RequestCommand.Refund, Price = 12950, Amount = 2 }.Serialize());
            var svar = Response.Deserialize(new Response { CardIssuerName = "BankAxept", StatusCode = ResponseStatusCode.Declined, TimeOfTransaction = "2024-03-05T09:30:00", StatusMessage = "Avvist", Command = RequestCommand.Refund }.Serialize());

            Assert.Equal(RequestCommand.Refund, foresporsel.Command);
            Assert.Equal(12950, foresporsel.Price);
            Assert.Equal(2, foresporsel.Amount);
            Assert.Equal("BankAxept", svar.CardIssuerName);
            Assert.Equal(ResponseStatusCode.Declined, svar.StatusCode);
            Assert.Equal("2024-03-05T09:30:00", svar.TimeOfTransaction);
            Assert.Equal("Avvist", svar.StatusMessage);
            Assert.Equal(RequestCommand.Refund, svar.Command);
        }
    }
}
