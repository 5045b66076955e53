/*
 * Carries encoded image bytes plus the fitted height and width to draw.
 */
using System;

namespace PrintSystem.PrintProcess
{
    public class ImageInformation
    {
        public Byte[] ImageData { get; set; }
        public Double ImageHeight { get; set; }
        public Double ImageWidth { get; set; }
    }
}
