/*
 * Caches each printer's paper sizes, paper sources and default size and source in a static
 * dictionary keyed by device name. Read returns the cached entry. On a first request it queries
 * PrinterSettings, stores the result and returns it. An invalid printer name throws
 * InvalidPrinterException and caches nothing, so a later call queries again. Entries are never
 * refreshed or removed.
 */
using System.Collections.Generic;
using System.Drawing.Printing;

namespace PrintSystem
{
    /// <summary>
    /// Henter og tar vare på papirinnstillingene for hver printer.
    /// </summary>
    public static class PrinterPaperSettingsCache
    {
        /// <summary>
        /// Uses the default comparer, which is ordinal and case-sensitive, so names that differ
        /// only in case get separate entries.
        /// </summary>
        private static Dictionary<string, PrinterPaperSettings> m_PaperSettings = new Dictionary<string, PrinterPaperSettings>();

        private static void ReadPrinterSettings(string deviceName)
        {
            var printerSettings = new PrinterSettings() { PrinterName = deviceName };
            if (printerSettings.IsValid)
            {
                var settings = new PrinterPaperSettings()
                {
                    DefaultPaperSize = printerSettings.DefaultPageSettings.PaperSize,
                    DefaultPaperSource = printerSettings.DefaultPageSettings.PaperSource,
                    PaperSizes = printerSettings.PaperSizes,
                    PaperSources = printerSettings.PaperSources
                };

                m_PaperSettings.Add(deviceName, settings);
            }
            else
            {
                throw new System.Drawing.Printing.InvalidPrinterException(printerSettings);
            }
        }

        public static PrinterPaperSettings Read(string deviceName)
        {
            PrinterPaperSettings settings;

            //om vi ikke finner printeren i cachen
            if (!m_PaperSettings.TryGetValue(deviceName, out settings))
            {
                ReadPrinterSettings(deviceName);
                // ReadPrinterSettings either added the entry or threw, so this lookup finds the
                // entry just stored.
                m_PaperSettings.TryGetValue(deviceName, out settings);
            }

            return settings;
        }
    }

    /// <summary>
    /// Plain holder that ReadPrinterSettings fills from the printer's settings.
    /// </summary>
    public class PrinterPaperSettings
    {
        public PrinterSettings.PaperSizeCollection PaperSizes { get; set; }
        public PrinterSettings.PaperSourceCollection PaperSources { get; set; }
        public PaperSize DefaultPaperSize { get; set; }
        public PaperSource DefaultPaperSource { get; set; }
    }
}
