namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// Called when the pin button in the main menu is clicked.
	/// </summary>
	public delegate void HovedmenyPinButtonClickedEventHandler(object sender, EventArgs e);
}
