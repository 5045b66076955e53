/*
 * Picks the adapter that views a file, either from its file extension or from a ViewerAdapterType.
 */
namespace Melrefen.CustomForms.UserControls
{
    public static class ViewerAdapter
    {
        /// <summary>
        /// Matches the extension without regard to case: "scan.pdf" gives the PDF adapter,
        /// "clip.WMV" the video adapter, and any other extension, or none, the image adapter.
        /// </summary>
        public static IViewerAdapter Create(string fileName)
        {
            IViewerAdapter adapter = null;
            if (System.IO.Path.GetExtension(fileName).ToUpper() == ".PDF")
            {
                adapter = new ViewerAdapterPdf();
            }
            else if (System.IO.Path.GetExtension(fileName).ToUpper() == ".WMV")
            {
                adapter = new ViewerAdapterVideo();
            }
            else
            {
                adapter = new ViewerAdapterImage();
            }

            return adapter;
        }

        /// <summary>
        /// Returns null for Dummy or any other unlisted type; only the PDF adapter receives
        /// customZoomMode.
        /// </summary>
        public static IViewerAdapter Create(ViewerAdapterType adapterType, bool customZoomMode)
        {
            IViewerAdapter adapter = null;
            switch (adapterType)
            {
                case ViewerAdapterType.Image:
                    adapter = new ViewerAdapterImage();
                    break;
                case ViewerAdapterType.Video:
                    adapter = new ViewerAdapterVideo();
                    break;
                case ViewerAdapterType.Pdf:
                    adapter = new ViewerAdapterPdf(customZoomMode);
                    break;
            }

            return adapter;
        }
    }
}
