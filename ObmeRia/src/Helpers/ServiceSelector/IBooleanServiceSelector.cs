namespace ObmeRia.Helpers.ServiceSelector
{
    /// <summary>
    /// Generisk interface for å samle metoder/operasjoner for alle boolean servicevalg
    /// </summary>
    public interface IBooleanServiceSelector
    {
        /// <summary>
        /// The return value tells whether a setting was found; the state itself comes back in
        /// isActive.
        /// </summary>
        bool IsActive(out bool isActive);

        /// <summary>
        /// Sets a custom state that stays in effect until Reset is called.
        /// </summary>
        void SetActive(bool isActive);

        /// <summary>
        /// Clears the custom state so the default applies again.
        /// </summary>
        void Reset();
    }
}
