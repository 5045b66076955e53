/*
 * Supplies a fixed pair of skin strings through one property.
 */
namespace DevExpress.UserSkins
{
	public class ValroNo
	{
		#region skin names
		/// <summary>
		/// Every read builds a new array, so caller edits never persist.
		/// </summary>
		public string[] SkinInfo1 { get { return new string[] { "Modern", "modern." }; } }
		#endregion
	}
}
