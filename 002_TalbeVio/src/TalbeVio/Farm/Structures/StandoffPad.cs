/*
 * Models a winter stand-off pad as a stock pad that moves nutrients from stock held on it into the
 * enterprise's losses, captured effluent, stored or exported solids, and dung records.
 * CalculateEffluentMovement works one nutrient at a time. It removes atmospheric N losses, applies
 * an open-stack loss on unscraped pads and splits the rest by pad surface. It then routes liquid
 * according to whether the pad is lined, stores or exports solids, and for phosphorus scales the
 * results to the dung share. Pad settings are read straight from the wrapped structure.
 */
using System;
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Effluent;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Model;


namespace TalbeVio.Farm.Structures
{
    internal class StandoffPad : StockPad, IEffluentMovement
    {
        private readonly WinterStandoffStructureType _structure;
        private readonly FarmManagement _farmManager;

        public StandOffSurfaceEnum PadSurface
        {
            get { return _structure.PadSurface; }
        }

        public bool Lined
        {
            get { return _structure.Lined; }
        }

        public bool Scraped
        {
            get { return _structure.Scraped; }
        }

        public SolidDisposalMethodEnum SawDustDisposal
        {
            get { return _structure.SawDustDisposal; }
        }

        public StackStorageMethodEnum SolidStorage
        {
            get { return _structure.SolidStorage; }
        }

        public int StorageTime
        {
            get { return _structure.StorageTime; }
        }

        public StandoffPad(FarmManagement farmManager) : this(farmManager, new WinterStandoffStructureType())
        { }

        public StandoffPad(FarmManagement farmManager, WinterStandoffStructureType structure) : base(structure.ID)
        {
            _farmManager = farmManager;
            _structure = structure;
            Name = _structure.Name;
        }

        public void CalculateEffluentMovement(EnterpriseOnStructure onStructure, CompositeNutrient nutrientsFromStructure)
        {

            foreach (NutrientEnum en in Enum.GetValues(typeof(NutrientEnum)))
            {
                // For N this subtracts and records the atmospheric losses; other nutrients pass
                // through unchanged.
                var amount = GetEffluentNutrientAndSetNLossAt(nutrientsFromStructure, en, onStructure.Enterprise);
                if (!Scraped)
                {
                    // An unscraped pad is treated as an open stack held for 12 months before the
                    // surface split.
                    var storage = new EffluentStorageLeaching(onStructure.Enterprise);
                    //Nitrogen loss for this is not recorded in the run logic. In this case we'll just reduce the amount that shouldn't be lost back into base.
                    amount = storage.GetStackLossAndAddNitrogenLossFactors(en, 12, StackStorageMethodEnum.Open, amount);
                }

                // The leftover from the surface split is booked as an immobilisation loss from the
                // stand-off.
                var leftOver = GetAmountLeftFromPadSurface(en, amount);
                onStructure.Enterprise.NutrientLossesBySource.GetNutrients(SourceLossEnum.StandoffLoss, ProcessLossEnum.Immobilisation)[en].Value += leftOver;
                // A lined pad captures the inherited Liquid amount as stand-off effluent; an
                // unlined pad loses it as leaching.
                if (Lined)
                    onStructure.Enterprise.Effluent.FromStandOff.Liquids[en].Value += Liquid;
                else
                    onStructure.Enterprise.NutrientLossesBySource.GetNutrients(SourceLossEnum.StandoffLoss, ProcessLossEnum.Leaching)[en].Value += Liquid;

                // Solids are stored and routed before the phosphorus step, so the distribution
                // below works with the post-storage Solid value.
                SetEffluentSolids(onStructure, en);
                if (en == NutrientEnum.P)
                {
                    EffluentPhosphorusDistribution(onStructure, en, leftOver);
                }
            }
        }

        public void ProportionOverMonths(EnterpriseOnStructure onStructure, MonthDataDouble proportionOfNitrogenDeposited)
        {
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Each month adds the enterprise's captured stand-off liquid N, multiplied by that
                // month's proportion, to the pad's existing monthly value.
                Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value += onStructure.Enterprise.Effluent.FromStandOff.Liquids[NutrientEnum.N].Value * proportionOfNitrogenDeposited[month];
            }
        }

        public override ParametersSectionItemReportType CreateParameterReport()
        {
            var builder = new ParameterReportBuilder();
            //Stock standoff areas
            var standoffSection = builder.NewSection(@"Pad construction and maintenance");
            builder.CreateItem(@"Pad surface", PadSurface);
            builder.CreateItem(@"Lined, subsurface drainage and effluent captured", Lined);
            builder.CreateItem(@"Surface scraped regularly", Scraped);
            builder.CreateItem(@"Scraped layer disposal method", SawDustDisposal);
            builder.CreateItem(@"Solid storage method", SolidStorage);

            // Storage time is listed only for covered or open solid storage.
            if (SolidStorage == StackStorageMethodEnum.Covered ||
                SolidStorage == StackStorageMethodEnum.Open)
            {
                builder.CreateItem(@"Time in storage", StorageTime);
            }

            var parametersSectionReportType = new ParametersSectionItemReportType();
            parametersSectionReportType.Add(standoffSection);

            return parametersSectionReportType;
        }

        private double GetEffluentNutrientAndSetNLossAt(CompositeNutrient nutrientsFromStructure, NutrientEnum nutrient, LivestockEnterprise enterprise)
        {
            var nutrientValue = nutrientsFromStructure[nutrient].Value;
            if (nutrient == NutrientEnum.N)
            {
                // Worked example for 1000 of N: N2 is 2% = 20, N2O and NH3 are 0.01% = 0.1 each,
                // and 979.8 is returned.
                var n2 = nutrientValue * 2 / 100;
                var n2O = nutrientValue * 0.01 / 100;
                var nh3toN = nutrientValue * 0.01 / 100;

                var loss = enterprise.GetEffluentNitrogenAtmosphericLosses();
                // The stand-off atmospheric loss entry receives three values in this order: N2,
                // then N2O plus NH3, then NH3.
                loss.AddValue(NitrogenLossAtmosphericStructureEnum.Lstandoff,
                              new[] { n2, n2O + nh3toN, nh3toN });

                nutrientValue -=
                    n2 +
                    n2O +
                    nh3toN;
            }

            return nutrientValue;
        }

        private void EffluentPhosphorusDistribution(EnterpriseOnStructure onStructure, NutrientEnum nutrient, double amountLeft)
        {
            var totalFromStandoff = onStructure.DungDeposited;
            var allDeposited = onStructure.EffluentDeposited;
            // Liquid, Solid and the leftover are scaled by dung deposited over P deposited; with
            // 50 and 100, each is halved. This overwrites the pad's Liquid and Solid values.
            Liquid = (totalFromStandoff * Liquid) / allDeposited[nutrient].Value;
            Solid = (totalFromStandoff * Solid) / allDeposited[nutrient].Value;
            amountLeft = (totalFromStandoff * amountLeft) / allDeposited[nutrient].Value;

            var paddockOrStockWater = Solid + amountLeft;
            // On an unlined pad the liquid stays with the material on the pad instead of joining
            // the liquid effluent stream.
            if (Lined)
                onStructure.LiquidStreamEffluent += Liquid;
            else
                paddockOrStockWater += Liquid;

            if (Scraped)
            {
                // A scraped pad sends the combined material to paddock dung and bases storage time
                // on the solids alone; an unscraped pad bases storage time on the combined amount.
                onStructure.Enterprise.GHGDung.Paddock += paddockOrStockWater;
                onStructure.Enterprise.GHGDung.StorageTime += EffluentDistributionModel.GetDungStorageTime(StorageTime, Solid, false);
            }
            else
            {
                onStructure.Enterprise.GHGDung.StorageTime += EffluentDistributionModel.GetDungStorageTime(StorageTime, paddockOrStockWater, false);
            }

            // Unless solids are exported, they are also added to paddock dung.
            if (SawDustDisposal != SolidDisposalMethodEnum.Exported)
                onStructure.Enterprise.GHGDung.Paddock += Solid;
        }

        private double GetAmountLeftFromPadSurface(NutrientEnum nutrient, double rate)
        {
            return CalculateSolidLiquidFromSurfaceAndGetLeftOver(PadSurface, nutrient, rate, 0);
        }

        private void SetEffluentSolids(EnterpriseOnStructure onStructure, NutrientEnum nutrient)
        {
            var storage = new EffluentStorageLeaching(onStructure.Enterprise);
            //As the Effluent class calculates N lost as the conversion of NH4 to N2, N2O, and N we don't actually need to calc here as well.
            Solid = storage.GetStackLossAndAddNitrogenLossFactors(nutrient, StorageTime, SolidStorage, Solid);

            // Exported solids go to the farm-wide export total; kept solids add to this pad's own
            // effluent solids.
            if (SawDustDisposal == SolidDisposalMethodEnum.Exported)
                _farmManager.EffluentSystem.ExportedSolids[nutrient].Value += Solid;
            else
                Effluent.Solids[nutrient].Value += Solid;
        }
    }
}
