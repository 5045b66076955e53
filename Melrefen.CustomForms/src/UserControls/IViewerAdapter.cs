using System.Windows.Forms;
using System;

namespace Melrefen.CustomForms.UserControls
{
	public enum Rotation { ClockWise, AntiClockWise };

	public enum ViewerAdapterType { Default, Image, Pdf, Video, Dummy };

	/// <summary>
	/// Common operations that each kind of file viewer implements.
	/// </summary>
	public interface IViewerAdapter {
		event EventHandler ZoomChanged;

		void LoadFromFile(String fileName);

		void SaveAs(String fileName);

		void ZoomIn();

		void ZoomOut();

		/// <summary>
		/// The zoom level is given as a percentage, the same unit that ZoomSet takes.
		/// </summary>
		int ZoomGet();

		void ZoomSet(int percentage);

		void Rotate(Rotation rotation);

		void Print();

		Control GetControl();
	}
}
