/*
 * Scanner defaults: resolution, save path and file type. The file type enum is PDF with value 0 or
 * TIFF with value 1. Every instance shares one value-less id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class MultiscanConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.MultiscanConfig; } }
        public override MelrefenObjectId GetId() { return MultiscanConfigId.Create(); }

        public int DefaultDPI { get; set; }

        public string DefaultPath { get; set; }

        public MultiscanConfig.Filetype DefaultFiletype { get; set; }

        public enum Filetype
        {
            PDF = 0,
            TIFF = 1
        }
    }
}
