namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// Sent when the personal part of the main menu (MinMeny) changes.
	/// </summary>
	public class HovedmenyMinMenyChangedEventArgs : EventArgs {
	}
}
