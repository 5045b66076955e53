namespace Melrefen.CustomForms.UserControls {
	using System;

	/// <summary>
	/// The item in the main menu that was clicked.
	/// </summary>
	public class HovedmenyItemClickedEventArgs : EventArgs {
		public HovedmenyItemClickedEventArgs(int id, string tekst) {
			Id = id;
			Tekst = tekst;
		}

		public int Id { get; private set; }
		public string Tekst { get; private set; }
	}
}
