/*
 * Pairs a file path with the adapter type used to show it.
 */
using System;

namespace Melrefen.CustomForms.UserControls
{
    public class FileInfo
    {
        public ViewerAdapterType AdapterType { get; set; }
        public String Path { get; set; }
    }
}
