using System;
using Melrefen.Common.Formats.OutlookMsg;
using Melrefen.Common;

namespace Melrefen.CustomForms.FileViewers {
	public interface IViewer {
		System.Windows.Forms.DialogResult ShowDialog();

		System.Windows.Forms.FormWindowState WindowState { get; set; }
	}

	public interface IViewerController {
		IViewer Viewer { get; set; }

		void OpenFile(String filename);
	}

	public enum ViewerType {
		Unknown,
		OutlookMsg
	}

	/// <summary>
	/// Builds a file viewer from its type and attaches it to the controller.
	/// </summary>
	public class Factory {

		#region Email Viewer
		private static IEmailViewer CreateEmailViewer(IViewerController viewerController) {
			return new MelrefenEmailForm(true, viewerController);
		}
		#endregion

		/// <summary>
		/// Only OutlookMsg produces a viewer. For other types the result is null, and that null is
		/// still assigned to the controller's Viewer.
		/// </summary>
		public static IViewer CreateViewer(ViewerType type, IViewerController viewerController) {

			IViewer rv = null;
			if (type == ViewerType.OutlookMsg) {
				rv = CreateEmailViewer(viewerController);
			}

			// A null controller is allowed, and the viewer is then returned without being linked.
			if (viewerController != null) {
				viewerController.Viewer = rv;
			}
			return rv;
		}
	}
}
