/*
 * Builds the regional climate object for a New Zealand location from a nearest town, a region, or
 * both. The town overload maps each supported town to a region and passes both to the
 * region-and-town overload. That overload creates the region subclass, records the town and names
 * the result. A region outside its switch falls back to the town overload. The recursion ends
 * because every town case passes a region the region switch handles. When neither value is usable,
 * a NotImplementedException names the town.
 */
namespace TalbeVio.Farm.Geographic.NZ
{
    static class GeographicFactory
    {
        /// <summary>
        /// Several towns share a region, and the mapping is fixed per town: for example,
        /// Franz_Josef maps to Canterbury while Hokitika maps to WestCoastSouthIsland. Unlisted
        /// towns throw NotImplementedException.
        /// </summary>
        public static GeographicRegion Create(TalbeVio.Schema.NearestTownEnum town)
        {
            switch (town)
            {
                case TalbeVio.Schema.NearestTownEnum.Kaitaia: return Create(TalbeVio.Schema.RegionEnum.Northland, town);
                case TalbeVio.Schema.NearestTownEnum.Whangarei: return Create(TalbeVio.Schema.RegionEnum.Northland, town);
                case TalbeVio.Schema.NearestTownEnum.Auckland: return Create(TalbeVio.Schema.RegionEnum.Auckland, town);
                case TalbeVio.Schema.NearestTownEnum.Tauranga: return Create(TalbeVio.Schema.RegionEnum.BayofPlenty, town);
                case TalbeVio.Schema.NearestTownEnum.Rotorua: return Create(TalbeVio.Schema.RegionEnum.BayofPlenty, town);
                case TalbeVio.Schema.NearestTownEnum.Huntly: return Create(TalbeVio.Schema.RegionEnum.WaikatoCoromandel, town);
                case TalbeVio.Schema.NearestTownEnum.Taupo: return Create(TalbeVio.Schema.RegionEnum.CentralPlateau, town);
                case TalbeVio.Schema.NearestTownEnum.Gisborne: return Create(TalbeVio.Schema.RegionEnum.EastCoastNorthIsland, town);
                case TalbeVio.Schema.NearestTownEnum.Tolaga_Bay: return Create(TalbeVio.Schema.RegionEnum.EastCoastNorthIsland, town);
                case TalbeVio.Schema.NearestTownEnum.Wairoa: return Create(TalbeVio.Schema.RegionEnum.EastCoastNorthIsland, town);
                case TalbeVio.Schema.NearestTownEnum.Benmore: return Create(TalbeVio.Schema.RegionEnum.Canterbury, town);
                case TalbeVio.Schema.NearestTownEnum.Taihape: return Create(TalbeVio.Schema.RegionEnum.ManawatuWanganui, town);
                case TalbeVio.Schema.NearestTownEnum.Ohakune: return Create(TalbeVio.Schema.RegionEnum.ManawatuWanganui, town);
                case TalbeVio.Schema.NearestTownEnum.Blenheim: return Create(TalbeVio.Schema.RegionEnum.Marlborough, town);
                case TalbeVio.Schema.NearestTownEnum.Nelson: return Create(TalbeVio.Schema.RegionEnum.Nelson, town);
                case TalbeVio.Schema.NearestTownEnum.Gore: return Create(TalbeVio.Schema.RegionEnum.Otago, town);
                case TalbeVio.Schema.NearestTownEnum.Dunedin: return Create(TalbeVio.Schema.RegionEnum.Otago, town);
                case TalbeVio.Schema.NearestTownEnum.Palmerston: return Create(TalbeVio.Schema.RegionEnum.Otago, town);
                case TalbeVio.Schema.NearestTownEnum.Winton: return Create(TalbeVio.Schema.RegionEnum.Otago, town);
                case TalbeVio.Schema.NearestTownEnum.Haast: return Create(TalbeVio.Schema.RegionEnum.WestCoastSouthIsland, town);
                // Queenstown, Middlemarch and Ranfurly all map to the high-country region, not to
                // Otago.
                case TalbeVio.Schema.NearestTownEnum.Queenstown: return Create(TalbeVio.Schema.RegionEnum.HighCountry300m, town);
                case TalbeVio.Schema.NearestTownEnum.TeAnau: return Create(TalbeVio.Schema.RegionEnum.Southland, town);
                case TalbeVio.Schema.NearestTownEnum.Franz_Josef: return Create(TalbeVio.Schema.RegionEnum.Canterbury, town);
                case TalbeVio.Schema.NearestTownEnum.Hawera: return Create(TalbeVio.Schema.RegionEnum.Taranaki, town);
                case TalbeVio.Schema.NearestTownEnum.Hokitika: return Create(TalbeVio.Schema.RegionEnum.WestCoastSouthIsland, town);
                case TalbeVio.Schema.NearestTownEnum.Kaikoura: return Create(TalbeVio.Schema.RegionEnum.Canterbury, town);
                case TalbeVio.Schema.NearestTownEnum.Lincoln: return Create(TalbeVio.Schema.RegionEnum.Canterbury, town);
                case TalbeVio.Schema.NearestTownEnum.Tauherenikau: return Create(TalbeVio.Schema.RegionEnum.Wellington, town);
                case TalbeVio.Schema.NearestTownEnum.Middlemarch: return Create(TalbeVio.Schema.RegionEnum.HighCountry300m, town);
                case TalbeVio.Schema.NearestTownEnum.Ranfurly: return Create(TalbeVio.Schema.RegionEnum.HighCountry300m, town);
                default: throw new System.NotImplementedException("The town specified is not supported [" + town.ToString() + "]");
            }
        }
        /// <summary>
        /// Region only, so the town is Undefined and the result is named after the region. If the
        /// region is also outside the switch, the fallback through Create(town) throws for
        /// Undefined.
        /// </summary>
        public static GeographicRegion Create(TalbeVio.Schema.RegionEnum region)
        {
            return Create(region, Schema.NearestTownEnum.Undefined);
        }
        /// <summary>
        /// No region case returns early. The default is the only exit before SetNearestTown, and it
        /// delegates to the town overload, which calls back here with a handled region.
        /// </summary>
        public static GeographicRegion Create(TalbeVio.Schema.RegionEnum region, TalbeVio.Schema.NearestTownEnum town)
        {
            NZRegion output = null;
            switch (region)
            {
                case TalbeVio.Schema.RegionEnum.Northland: output = new Region.Northland(); break;
                case TalbeVio.Schema.RegionEnum.Auckland: output = new Region.Auckland(); break;
                case TalbeVio.Schema.RegionEnum.BayofPlenty: output = new Region.BayOfPlenty(); break;
                case TalbeVio.Schema.RegionEnum.Canterbury: output = new Region.Canterbury(); break;
                case TalbeVio.Schema.RegionEnum.CentralPlateau: output = new Region.CentralPlateau(); break;
                case TalbeVio.Schema.RegionEnum.EastCoastNorthIsland: output = new Region.EastCoastNorthIsland(); break;
                // KingCountryTaihape can only be reached by region; no town in the other overload
                // maps to it.
                case TalbeVio.Schema.RegionEnum.HighCountry300m: output = new Region.HighCountry(); break;
                case TalbeVio.Schema.RegionEnum.KingCountryTaihape: output = new Region.KingCountryTaihape(); break;
                case TalbeVio.Schema.RegionEnum.ManawatuWanganui: output = new Region.ManawatuWanganui(); break;
                case TalbeVio.Schema.RegionEnum.Marlborough: output = new Region.Malborough(); break;
                case TalbeVio.Schema.RegionEnum.Nelson: output = new Region.Nelson(); break;
                case TalbeVio.Schema.RegionEnum.Otago: output = new Region.Otago(); break;
                case TalbeVio.Schema.RegionEnum.Southland: output = new Region.Southland(); break;
                case TalbeVio.Schema.RegionEnum.Taranaki: output = new Region.Taranaki(); break;
                case TalbeVio.Schema.RegionEnum.WaikatoCoromandel: output = new Region.WaikatoCoromandel(); break;
                case TalbeVio.Schema.RegionEnum.Wellington: output = new Region.Wellington(); break;
                case TalbeVio.Schema.RegionEnum.WestCoastSouthIsland: output = new Region.WestCoastSouthIsland(); break;
                // For example, a region outside this switch with town Nelson goes to
                // Create(Nelson), which calls back with region Nelson and returns a Nelson object
                // named after the town.
                default: return Create(town);
            }
            // The town is stored even when it is Undefined, before the name is chosen.
            output.SetNearestTown(town);
            // Create(Lincoln) yields a Canterbury object named by Lincoln's description, while
            // Create(Canterbury) yields one named by Canterbury's description.
            if (town == Schema.NearestTownEnum.Undefined)
                output.Name = region.GetEnumAttributeDescription();
            else output.Name = town.GetEnumAttributeDescription();
            return output;
        }
    }
}
