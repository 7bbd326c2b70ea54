
/*
 * Holds four nitrogen amounts as settable values with no logic of its own.
 */
namespace TalbeVio.Farm.Block
{
    class NitrogenSavings
    {
		public double NitrateOxide { get; set; }
		public double Volatisation { get; set; }
		public double Dentrification { get; set; }
		public double Leaching { get; set; }
    }
}
