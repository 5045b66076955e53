/*
 * Default dates stand when the JSON lacks a field: RegenDate is the latest possible value and
 * LastUpdatedRegenDate the earliest.
 */
using System;

namespace ObmeRia.Helpers.ServiceSelector
{
    public class SeptemberBIRegenData
    {
        public SeptemberBIRegenData()
        {
            LastUpdatedRegenDate = DateTime.MinValue;
            RegenDate = DateTime.MaxValue;
        }

        public DateTime RegenDate { get; set; }

        public DateTime LastUpdatedRegenDate { get; set; }
    }
}
