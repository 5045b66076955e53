namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// Called when the info button in the main menu is clicked.
	/// </summary>
	public delegate void HovedmenyInfoButtonClickedEventHandler(object sender, EventArgs e);
}
