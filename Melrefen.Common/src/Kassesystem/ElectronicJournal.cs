/*
 * Builds CashRegisterEvent records and passes them to an ICashRegisterEventWriter. Every event
 * built here is stamped with the employee set by SetCurrentUser. Each logging method comes as a
 * sync and an async pair that differ only in calling Write or WriteAsync, and each returns the
 * writer's int result unchanged. Overloads add text, a transaction id, number and amount, or a
 * report id for Z and X reports. The overloads that take a ready-made CashRegisterEvent pass it on
 * as given. SetCurrentUser logs a logout for the previous user and a login for the new one, so
 * call it before logging events meant for that user.
 */
using System;
using System.Threading.Tasks;

namespace Melrefen.Common.Kassesystem
{
    public class ElectronicJournal
    {
        /// <summary>
        /// Set once in the constructor and must be non-null for every method except LogTransaction,
        /// which skips the call when it is null.
        /// </summary>
        private ICashRegisterEventWriter m_EventWriter;

        /// <summary>
        /// 0, the default, means no one is signed in; it is still written as EmplyeeId 0, not null,
        /// because the int converts to a non-null int?.
        /// </summary>
        private int m_UserId;
        private string m_UserName;

        public TransactionStage TransactionStage { get; set; } = TransactionStage.Closed;

        public ElectronicJournal(ICashRegisterEventWriter eventWriter)
        {
            m_EventWriter = eventWriter;
        }

        // Crude example of how the journal can be used to log events across the lifetime of the cash register, not fully error proof since
        // it's assumed that each employee signs out on his own, but allows for forgetting some employees.
        public void SetCurrentUser(int userId, string name)
        {
            // A previous user counts only when m_UserId is non-zero, so user id 0 never produces a
            // logout entry. The logout is written before the fields are overwritten, so it carries
            // the old id.
            if (m_UserId != default(int))
            {
                LogEvent(CashRegisterEventType.EmployeeLogOut, m_UserName);
            }

            m_UserId = userId;
            m_UserName = name;

            // Logged after the fields are updated, so the login entry carries the new user's id.
            LogEvent(CashRegisterEventType.EmployeeLogIn, name);
        }

        public async Task<int> LogEventAsync(CashRegisterEventType type)
        {
            var e = new CashRegisterEvent { Type = type, EmplyeeId = m_UserId };
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await m_EventWriter.WriteAsync(e).ConfigureAwait(false);
        }

        public int LogEvent(CashRegisterEventType type)
        {
            var e = new CashRegisterEvent { Type = type, EmplyeeId = m_UserId };
            return m_EventWriter.Write(e);
        }

        public async Task<int> LogEventAsync(CashRegisterEventType type, string text)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId };
            return await m_EventWriter.WriteAsync(e).ConfigureAwait(false);
        }

        public int LogEvent(CashRegisterEventType type, string text)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId };
            return m_EventWriter.Write(e);
        }

        public async Task<int> LogEventAsync(CashRegisterEventType type, string text, int transactionId)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId, TransactionId = transactionId };
            return await m_EventWriter.WriteAsync(e).ConfigureAwait(false);
        }

        public int LogEvent(CashRegisterEventType type, string text, int transactionId)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId, TransactionId = transactionId };
            return m_EventWriter.Write(e);
        }

        /// <summary>
        /// Example: LogEventAsync(type, "x", 42, 2, 99.5) writes an event with TransactionId 42,
        /// Number 2, Amount 99.5 and the current user's id.
        /// </summary>
        public async Task<int> LogEventAsync(CashRegisterEventType type, string text, int transactionId, double number, double amount)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId, TransactionId = transactionId, Number = number, Amount = amount };
            return await m_EventWriter.WriteAsync(e).ConfigureAwait(false);
        }

        public int LogEvent(CashRegisterEventType type, string text, int transactionId, double number, double amount)
        {
            var e = new CashRegisterEvent { Type = type, Text = text, EmplyeeId = m_UserId, TransactionId = transactionId, Number = number, Amount = amount };
            return m_EventWriter.Write(e);
        }

        /// <summary>
        /// Passes the event through as given: EmplyeeId is not filled in from the current user
        /// here.
        /// </summary>
        public async Task<int> LogEventAsync(CashRegisterEvent e)
        {
            return await m_EventWriter.WriteAsync(e).ConfigureAwait(false);
        }

        public int LogEvent(CashRegisterEvent e)
        {
            return m_EventWriter.Write(e);
        }

        /// <summary>
        /// Builds the event with the current user and report id, then routes it through
        /// LogEventAsync(CashRegisterEvent); TransactionId stays null.
        /// </summary>
        public async Task<int> LogZReportAsync(int reportId, string text)
        {
            var e = new CashRegisterEvent { EmplyeeId = m_UserId, ReportId = reportId, Type = CashRegisterEventType.ZReport, Text = text };
            return await LogEventAsync(e).ConfigureAwait(false);
        }

        public int LogZReport(int reportId, string text)
        {
            var e = new CashRegisterEvent { EmplyeeId = m_UserId, ReportId = reportId, Type = CashRegisterEventType.ZReport, Text = text };
            return LogEvent(e);
        }

        public async Task<int> LogXReportAsync(int reportId, string text)
        {
            var e = new CashRegisterEvent { EmplyeeId = m_UserId, ReportId = reportId, Type = CashRegisterEventType.XReport, Text = text };
            return await LogEventAsync(e).ConfigureAwait(false);
        }

        public int LogXReport(int reportId, string text)
        {
            var e = new CashRegisterEvent { EmplyeeId = m_UserId, ReportId = reportId, Type = CashRegisterEventType.XReport, Text = text };
            return LogEvent(e);
        }

        /// <summary>
        /// Uses a separate writer call instead of building a CashRegisterEvent, passing both values
        /// unchanged.
        /// </summary>
        public void LogTransaction(int transactionId, string kassepunktId)
        {
            m_EventWriter?.WriteTransaction(transactionId, kassepunktId);
        }
    }

    /// <summary>
    /// The nullable members stay null unless set, so a writer can tell an absent value from zero.
    /// Type always has a value, which defaults to the enum's zero value.
    /// </summary>
    public class CashRegisterEvent
    {
        public CashRegisterEventType Type { get; set; }
        public string Text { get; set; }
        public int? EmplyeeId { get; set; }
        public int? TransactionId { get; set; }
        public int? ReportId { get; set; }

        public double? Number { get; set; }
        public double? Amount { get; set; }
    }
}
