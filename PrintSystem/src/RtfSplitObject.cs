/*
 * Holds one piece of RTF content as a settable string.
 */
namespace PrintSystem
{
    public class RtfSplitObject
    {
        public string RtfSplitContent { get; set; }
    }
}
