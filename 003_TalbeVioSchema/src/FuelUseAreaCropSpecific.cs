/*
 * Describes a fuel-use entry tied to one crop activity, kept as an XML attribute with a Specified
 * flag. It also supplies a built-in default usage figure for each activity from a static table
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{

    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    public class FuelUseAreaCropSpecific : FuelUseAreaType
    {
        /// <summary>
        /// Only the ten activities listed here have a default; any other activity has no entry.
        /// </summary>
        private static Dictionary<GHGFuelCropActivityEnum, int> _defaultCropFuelUsage = new Dictionary<GHGFuelCropActivityEnum, int>
              {
                  { GHGFuelCropActivityEnum.PeaHarvester, 102 },
                  { GHGFuelCropActivityEnum.PotatoPlanting, 15 },
                  { GHGFuelCropActivityEnum.PotatoRidging, 5 },
                  { GHGFuelCropActivityEnum.PotatoHarvesting, 45 },
                  { GHGFuelCropActivityEnum.PotatoCollection, 25 },
                  { GHGFuelCropActivityEnum.PotatoFieldLoading, 10 },
                  { GHGFuelCropActivityEnum.PotatoShedLoading, 6 },
                  { GHGFuelCropActivityEnum.CarrotPlanting, 8 },
                  { GHGFuelCropActivityEnum.CarrotTopping, 6 },
                  { GHGFuelCropActivityEnum.CarrotLifting, 20 }
              };

        /// <summary>
        /// Looks the given activity up in the table; an activity missing from it makes the
        /// Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public int GetDefaultUsage(GHGFuelCropActivityEnum activity)
        {
            return _defaultCropFuelUsage[activity];
        }

        /// <summary>
        /// Uses this entry's own Activity, so an entry whose Activity was never set looks up the
        /// enum's default value.
        /// </summary>
        public int GetDefaultUsage()
        {
            return _defaultCropFuelUsage[Activity];
        }

        private GHGFuelCropActivityEnum activityField;

        private bool activityFieldSpecified;

        [XmlAttributeAttribute()]
        public GHGFuelCropActivityEnum Activity
        {
            get
            {
                return this.activityField;
            }
            set
            {
                // Setting a value also marks ActivitySpecified true, which makes XmlSerializer
                // write the attribute; clearing the flag afterwards leaves it out.
                this.activityField = value;
                this.activityFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ActivitySpecified
        {
            get
            {
                return this.activityFieldSpecified;
            }
            set
            {
                this.activityFieldSpecified = value;
            }
        }
    }
}
