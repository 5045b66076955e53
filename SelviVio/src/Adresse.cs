/*
 * Formats an address as one line: the first non-empty of Adresse1, Adresse2, Adresse3, then
 * postcode and place.
 */
using System;

namespace SelviVio
{
    [Serializable]
	public class Adresse
	{

		public string Adresse1 { get; set; }

		public string Adresse2 { get; set; }

		public string Adresse3 { get; set; }

		public string PostNummer { get; set; }

		public string PostSted { get; set; }

		public override string ToString()
		{
			string adresse1;
			adresse1 = string.Empty;
			if (!string.IsNullOrEmpty(Adresse1))
			{
				adresse1 = Adresse1;
			}
			else if (!string.IsNullOrEmpty(Adresse2))
			{
				adresse1 = Adresse2;
			}
			else if (!string.IsNullOrEmpty(Adresse3))
			{
				adresse1 = Adresse3;
			}
			// With all three lines empty, the result begins with ", ".
			return string.Format("{0}, {1} {2}", adresse1, PostNummer, PostSted);
		}
	}
}
