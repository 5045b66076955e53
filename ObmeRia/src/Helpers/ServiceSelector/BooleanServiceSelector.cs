namespace ObmeRia.Helpers.ServiceSelector
{
    /// <summary>
    /// Stores a boolean flag as a string under RequestType.IsActive.
    /// </summary>
    class BooleanServiceSelector : BaseServiceSelector, IBooleanServiceSelector
    {
        #region Contructors
        /// <summary>
        /// Call this function to construct object
        /// </summary>
        /// <param name="serviceType"> ServiceType.**** </param>
        /// <param name="parameters"> parameters.SetParameter(ParameterType.*****, "myparameter");
        ///                           could be multiple parameter per request or supplied parameter could
        ///                           be overruled by additional parmameters for this function. </param>
        public BooleanServiceSelector(ServiceType serviceType, IParameters parameters) : base(parameters)
        {
            this.serviceType = serviceType;
            this.parameters = parameters;
        }
        #endregion

        #region Methods
        /// <summary>
        /// This locks the service selector for function.
        /// Service selector after SetActive will always return
        /// supplied value; Reset() does not clear it.
        /// Make sure to set back it to initial value after completing 
        /// the test you are SetActive-ing the boolean service selector for.
        /// </summary>
        /// <param name="isActive"> true or false </param>
        public void SetActive(bool isActive)
        {
            // Stored via bool.ToString as "True" or "False", which bool.TryParse in IsActive reads
            // back.
            SetVersion(RequestType.IsActive, isActive.ToString());
        }

        /// <summary>
        /// Returns false, with isActive false, when no value is stored or the stored string is not
        /// a boolean. isActive is only meaningful when this returns true.
        /// </summary>
        public bool IsActive(out bool isActive)
        {
            var success = false;
            isActive = false;
            if (GetVersion(RequestType.IsActive, out string active))
            {
                success = bool.TryParse(active, out isActive);
            }
            return success;
        }
        #endregion
    }
}
