/*
 * Pairs an image file path with the content id it is attached under.
 */
using System;

namespace Melrefen.Common.Email
{
    [Serializable]
    public class EmbeddedImage
    {
        public string Path { get; set; }

        public string ContentId { get; set; }
    }
}
