namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// Called when the layout button in the main menu is clicked.
	/// </summary>
	public delegate void HovedmenyLayoutButtonClickedEventHandler(object sender, EventArgs e);
}
