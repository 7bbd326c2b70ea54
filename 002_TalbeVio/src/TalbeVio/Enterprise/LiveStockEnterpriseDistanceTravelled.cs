/*
 * Gives the transport distances for five animal movements of a livestock enterprise, replacing any
 * zero input with a default. The region's grazing-off distances are used for replacements and
 * animals brought on, its winter grazing-off distance for winter grazing, and 50 for sales to
 * works and to store. Inputs come either as five integers or from a fuel transport schema record,
 * and the region-only factory passes a newly created record.
 */
namespace TalbeVio.Enterprise
{
	using TalbeVio.Farm.Geographic;
	using TalbeVio.Schema;

	internal sealed class LiveStockEnterpriseDistanceTravelled
	{
		public int WinterGrazing { get; private set; }
		public int Replacements { get; private set; }
		public int ToWorks { get; private set; }
		public int ToStore { get; private set; }
		public int BroughtOn { get; private set; }

		/// <summary>
		/// Passing all zeros gives every distance its default value.
		/// </summary>
		private LiveStockEnterpriseDistanceTravelled(GeographicRegion region) : this(region, 0, 0, 0, 0, 0) { }

		public static LiveStockEnterpriseDistanceTravelled Create(GeographicRegion region) { return Create(region, new GHGFootprintFuelTransportType()); }
		public static LiveStockEnterpriseDistanceTravelled Create(GeographicRegion region, GHGFootprintFuelTransportType fuel) { return Create(region, fuel.WinteringOff, fuel.DairyGrazers, fuel.AnimalsSoldToWorks, fuel.AnimalsSoldToStore, fuel.AnimalsBrought); }
		public static LiveStockEnterpriseDistanceTravelled Create(GeographicRegion region, int winterGrazing, int replacements, int toWorks, int toStore, int broughtOn) { return new LiveStockEnterpriseDistanceTravelled(region, winterGrazing, replacements, toWorks, toStore, broughtOn); }

		private LiveStockEnterpriseDistanceTravelled(GeographicRegion region, int winterGrazing, int replacements, int toWorks, int toStore, int broughtOn)
		{
			// Zero is read as not entered; for example, toWorks 0 becomes 50 while toWorks 120
			// stays 120, and negative values pass through unchanged.
			this.WinterGrazing = winterGrazing == 0 ? region.GHGDistanceWinterGrazingOff : winterGrazing;
			this.Replacements = replacements == 0 ? region.GHGDistanceGrazingOff : replacements;
			this.ToWorks = toWorks == 0 ? 50 : toWorks;
			this.ToStore = toStore == 0 ? 50 : toStore;
			this.BroughtOn = broughtOn == 0 ? region.GHGDistanceGrazingOff : broughtOn;
		}
	}
}
