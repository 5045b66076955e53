namespace Melrefen.CustomForms.UserControls {
	/// <summary>
	/// Called when the personal part of the main menu (MinMeny) changes.
	/// </summary>
	public delegate void HovedmenyMinMenyChangedEventHandler(object sender, HovedmenyMinMenyChangedEventArgs e);
}
