/*
 * Totals a crop block's greenhouse-gas contributions by source and can turn those totals into
 * shares. Values build up in the GhGSource map, either directly or from each livestock
 * enterprise's share of pasture eaten multiplied by the yield. After that, GetTotal and
 * ProportionOver can express each source as a fraction of a total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Other;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.GreenhouseGasAndEnergy;

namespace TalbeVio.Enterprise
{
    internal class GhGOnCropBlock
    {
        private TalbeVio.GreenhouseGasAndEnergy.GhGSourceDataDouble _ghGSource;
        
        /// <summary>
        /// The map is created on first read, so reading it never returns null; if it is set to
        /// null, the next read creates a new empty map.
        /// </summary>
        public TalbeVio.GreenhouseGasAndEnergy.GhGSourceDataDouble GhGSource
        {
            get
            {
                if (_ghGSource == null)
                {
                    _ghGSource = new TalbeVio.GreenhouseGasAndEnergy.GhGSourceDataDouble();
                }
                return _ghGSource;
            }
            set
            {
                _ghGSource = value;
            }
        }

        public GhGOnCropBlock()
        {
        }

        /// <summary>
        /// Each enterprise type's share of the yield is added to its own source, so calling this
        /// for several yields builds up running totals.
        /// </summary>
        public void AddRatioPastureConsumedFromAnimals(double yield, EnterpriseOnBlockManagement animals)
        {
            GhGSource[GhGSourceEnum.Dairy] += GetRatioPastureConsumed<DairyEnterpriseOnBlock>(yield, animals);
            GhGSource[GhGSourceEnum.DairyReplacements] += GetRatioPastureConsumed<DairyReplacementEnterpriseOnBlock>(yield, animals);
            GhGSource[GhGSourceEnum.Beef] += GetRatioPastureConsumed<BeefEnterpriseOnBlock>(yield, animals);
            GhGSource[GhGSourceEnum.Sheep] += GetRatioPastureConsumed<SheepEnterpriseOnBlock>(yield, animals);
            GhGSource[GhGSourceEnum.DairyGoats] += GetRatioPastureConsumed<DairyGoatEnterpriseOnBlock>(yield, animals);
            GhGSource[GhGSourceEnum.Deer] += GetRatioPastureConsumed<DeerEnterpriseOnBlock>(yield, animals);          
            GhGSource[GhGSourceEnum.Other] += GetRatioPastureConsumed<OtherEnterpriseOnBlock>(yield, animals);
        }
        
        public void AddGhGSourceValue(GhGSourceEnum ghGSource, double value)
        {
            GhGSource[ghGSource] += value;
        }

        public double GetTotal()
        {
            // Sums the values of every entry in the source map.
            return GhGSource.Sum(p => p.Value);
        }

        /// <summary>
        /// Divides every source by the total. For example, Dairy 3 and Beef 1 with a total of 4
        /// become 0.75 and 0.25. Because this is double division, a total of zero gives NaN or
        /// infinity.
        /// </summary>
        public void ProportionOver(double total)
        {
            foreach (GhGSourceEnum item in GhGSourceEnum.GetValues(typeof(GhGSourceEnum)))
            {
                GhGSource[item] = GhGSource[item] / total;
            }
        }

        /// <summary>
        /// Gets the share of the yield consumed by the given enterprise, based on its percentage of pasture consumed.
        /// </summary>
        /// <typeparam name="T">The type of enterprise</typeparam>
        /// <param name="yield">The yield.</param>
        /// <param name="animals">The animals consuming the pasture.</param>
        /// <returns>The yield consumed by the enterprise.</returns>
        private double GetRatioPastureConsumed<T>(double yield, List<EnterpriseOnBlock> animals) where T : EnterpriseOnBlock
        {
            // The percentage is turned into a fraction and multiplied by the yield. For example,
            // 40% of a yield of 10 gives 0.40 × 10 = 4.
            return GetEnterpriseOrDefault<T>(animals).PercentageOfPastureConsumed / 100f *
                   yield;
        }

        private EnterpriseOnBlock GetEnterpriseOrDefault<T>(List<EnterpriseOnBlock> animals) where T : EnterpriseOnBlock
        {
            // SingleOrDefault throws if more than one enterprise of this type is present. When
            // none is present, a newly constructed default enterprise supplies the percentage.
            var enterprise = animals.OfType<T>().SingleOrDefault();

            if (enterprise == null)
            {
                enterprise = Activator.CreateInstance<T>();
            }

            return enterprise;
        }
    }
}
