namespace Melrefen.CustomForms.UserControls {
	/// <summary>
	/// Called when an item in the main menu is clicked.
	/// </summary>
	public delegate void HovedmenyItemClickedEventHandler(object sender, HovedmenyItemClickedEventArgs e);
}
