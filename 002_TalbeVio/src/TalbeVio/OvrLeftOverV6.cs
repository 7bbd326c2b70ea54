/*
 * Holds nine settable integers with left-over names for rate, fate, place and several livestock
 * kinds; it does nothing beyond storing them.
 */
namespace TalbeVio
{
	internal class OvrLeftOverV6
	{
		public OvrLeftOverV6() { }
		public int LeftOverRate { get; set; }
		public int LeftOverFate { get; set; }
		public int LeftOverDairy { get; set; }
		public int LeftOverDairyRep { get; set; }
		public int LeftOverSheep { get; set; }
		public int LeftOverBeef { get; set; }
		public int LeftOverDeer { get; set; }
		public int LeftOverOther { get; set; }
		public int LeftOverPlace { get; set; }
	}
}
