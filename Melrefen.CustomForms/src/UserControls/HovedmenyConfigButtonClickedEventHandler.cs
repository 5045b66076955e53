namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// Called when the config button in the main menu is clicked.
	/// </summary>
	public delegate void HovedmenyConfigButtonClickedEventHandler(object sender, EventArgs e);
}
