/*
 * Builds error and session reports from values read through an ILoggingData object and hands them
 * to an IStackTraceSendLog object to send. For an error, a caller sets Exception and, if wanted,
 * CustomProperties, then calls CreateStackTraceInfo and then PostStackTrace. For a session, the
 * caller calls CreateSessionInfo and then PostSession. Each Post method sends the report its
 * Create method last stored, so posting before creating passes null. The custom properties
 * dictionary is shared state: report building adds entries to it, and the report keeps that same
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Melrefen.Common.ErrorHandling.Logging
{
    public class Logger : IStackTraceLogging, ISessionLogging
    {
        /// <summary>
        /// Never null, because the setter ignores null. Keys added while building one report stay
        /// in this dictionary for the next report.
        /// </summary>
        private Dictionary<string, string> _customProperties = new Dictionary<string, string>();
        private Exception _exception;
        private StackTraceInfo _stacktraceInfo;
        private SessionInfo _sessionInfo;
        private ILoggingData _dataObject;
        private IStackTraceSendLog _comObject;
        /// <summary>
        /// The number used in the keys of the first inner exception, so those keys end in 1.
        /// </summary>
        private const int INTERNALEXCEPTIONSTARTCOUNT = 1;

        public Dictionary<string, string> CustomProperties
        {
            get
            {
                return _customProperties;
            }
            set
            {
                // A null assignment keeps the current dictionary, so later Add calls never run on
                // null.
                if (value != null)
                {
                    _customProperties = value;
                }
            }
        }

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        public Logger(ILoggingData data, IStackTraceSendLog comObject)
        {
            _dataObject = data;
            _comObject = comObject;
        }


        /// <summary>
        /// Keys are added with Dictionary.Add. Calling this twice for an exception that adds any
        /// keys, without first assigning a new CustomProperties, throws ArgumentException on the
        /// repeated key.
        /// </summary>
        public void CreateStackTraceInfo(string errorMessage, string stackTrace, string type)
        {
            _stacktraceInfo = new StackTraceInfo();
            _stacktraceInfo.Customer = CreateCustomer();
            _stacktraceInfo.ProductBuild = CreateProductBuild();
            _stacktraceInfo.Type = CreateType(type);
            _stacktraceInfo.Modules = CreateModuleList();
            _stacktraceInfo.ErrorMessage = errorMessage;
            _stacktraceInfo.Stacktrace = stackTrace;
            _stacktraceInfo.CustomProperties = CreateCustomProperties();
            _stacktraceInfo.User = _dataObject.GetUser();
            _stacktraceInfo.SessionId = _dataObject.GetSessionId();
        }

        public void CreateSessionInfo()
        {
            _sessionInfo = new SessionInfo();
            _sessionInfo.Customer = CreateCustomer();
            _sessionInfo.ProductBuild = CreateProductBuild();
            _sessionInfo.SessionId = CreateSessionId();
        }

        private IList<string> CreateModuleList()
        {
            return _dataObject.GetModuleList();
        }

        private ProductBuild CreateProductBuild()
        {
            ProductBuild productBuild = new ProductBuild();
            productBuild.Name = "Melrefen";
            productBuild.Version = _dataObject.GetProductVersion();
            return productBuild;
        }

        private Customer CreateCustomer()
        {
            Customer customer = new Customer();
            customer.LicenseNumber = _dataObject.GetLicenseNumber();
            customer.Name = _dataObject.GetCustomerName();
            return customer;
        }

        private Type CreateType(string type)
        {
            Type stacktraceType = new Type();
            stacktraceType.Name = type;
            return stacktraceType;
        }

        private Guid CreateSessionId()
        {
            // Each call makes a new id and passes it to the data object. CreateStackTraceInfo
            // reads its session id back through GetSessionId, not from this method.
            Guid sessionId = Guid.NewGuid();
            _dataObject.SetSessionId(sessionId);
            return sessionId;
        }

        private IDictionary<string, string> CreateCustomProperties()
        {
            // Inner exception keys are added first, then the keys for the exception's type. A null
            // Exception adds neither.
            AddInnerExceptionToCustomProperties(_exception, INTERNALEXCEPTIONSTARTCOUNT);
            if (_exception != null)
            {
                // The cast to dynamic chooses the overload at runtime from the exception's actual
                // type. For example, a subclass of DatabaseOperationException gets the
                // DatabaseOperationException overload. A type that matches none of the specific
                // overloads falls to the Exception overload, which adds nothing.
                AddExceptionSpecificToCustomProperties(_exception as dynamic);
            }
            return _customProperties;
        }

        private void AddExceptionSpecificToCustomProperties(CustomArgumentExceptionBase e)
        {
            _customProperties.Add("FeltId", e.FieldId.ToString());
            _customProperties.Add("BrowseTableID", e.BrowseTableID.ToString());
            _customProperties.Add("FeltLedeTekst", e.FieldName.ToString());
        }

        private void AddExceptionSpecificToCustomProperties(CustomNullReferenceExceptionBase e)
        {
            _customProperties.Add("BrowseTableID", e.BrowseTableID.ToString());
            _customProperties.Add("Type", e.Type);
            _customProperties.Add("Tag", e.Tag.ToString());
        }

        private void AddExceptionSpecificToCustomProperties(DatabaseOperationException e)
        {
            _customProperties.Add("Raima-ReturnCode", e.ReturnCode.ToString());
            _customProperties.Add("CurrentReadOnlyTransactionStackTrace", e.ReadOnlyTransactionStackTrace);
        }

        private void AddExceptionSpecificToCustomProperties(Exception e)
        {
            //Tom, spesifikke bør ligge i egen exceptionklasse
        }

        /// <summary>
        /// Walks the InnerException chain recursively and numbers each level. For A wrapping B
        /// wrapping C, called with 1, the stack trace and message of B go under keys ending in 1
        /// and those of C under keys ending in 2. The walk stops at the first exception that has no
        /// inner exception.
        /// </summary>
        private void AddInnerExceptionToCustomProperties(Exception e, int count)
        {
            if (e != null && e.InnerException != null)
            {
                _customProperties.Add("InnerException-StackTrace" + count, e.InnerException.StackTrace);
                _customProperties.Add("InnerException-Message" + count, e.InnerException.Message);
                AddInnerExceptionToCustomProperties(e.InnerException, count += 1);
            }
        }

        public bool PostStackTrace()
        {
            return _comObject.PostStackTrace(_stacktraceInfo);
        }

        public bool PostSession()
        {
            return _comObject.PostSession(_sessionInfo);
        }
    }
}
