/*
 * Works out carbon dioxide and energy figures for embodied fertiliser, for spreading nitrogen,
 * other fertiliser and lime, for fertiliser freight, and for livestock transport, and splits them
 * by greenhouse gas source. Each block-based method first zeroes its per-source dictionaries. It
 * then goes through every block, multiplies one block figure by that block's share for each
 * GhGSourceEnum value, and adds the result in. Because of the reset, a run replaces earlier
 * results instead of adding to them. For spreading, GetFertilserSpreadApplicationMethod chooses
 * aerial or ground for each product, and FertiliserSpread then returns the block's eight figures
 * through ref parameters. Animal transport is worked out per livestock enterprise from
 * live-weight-distance figures, and the results are written onto the enterprise, into fields, and
 * into per-source dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Schema;
using TalbeVio.Farm.Block.Fertiliser;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// Fertiliser: Nitrogen
        /// Fertiliser: Other 
        /// </summary>
        private void EmbodiedFertiliser()
        {
            // Zeroing every source before the block loop makes the totals reflect only the current
            // blocks; without it, a second call would add onto the first call's results.
            foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _fertiliserCO2[source] = 0;
                _fertiliserEnergy[source] = 0;
                _fertiliserNCO2[source] = 0;
                _fertiliserNEnergy[source] = 0;
            }
            foreach (TalbeVio.Farm.Block.BaseBlock block in _farmManager.Blocks)
            {
                foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // Each block's fertiliser figure is split across sources by its share: a
                    // FertNCO2 of 100 with a share of 0.6 for one source adds 60 to that source.
                    // When a block's shares sum to one, the totals over all sources equal the
                    // block figures.
                    _fertiliserNCO2[source] += block.GreenhouseGasEmissions.FertNCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertiliserNEnergy[source] += block.GreenhouseGasEmissions.FertNEnergy * block.GreenhouseGasEmissions.Source[source];
                    _fertiliserCO2[source] += block.GreenhouseGasEmissions.FertCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertiliserEnergy[source] += block.GreenhouseGasEmissions.FertEnergy * block.GreenhouseGasEmissions.Source[source];
                }
            }
        }
        /// <summary>
        /// Fuel: Fertiliser Application
        /// Applied to all pastoral/undeveloped pasture and forage blocks each time nitrogen fertiliser or other fertiliser is applied
        /// Applied to all pastoral/undeveloped pasture and forage blocks each time lime is applied
        /// </summary>
        private void EmbodiedFuelFertiliserSpread()
        {
            // These locals are reused for every block, but both helper calls overwrite them for
            // each block before they are read, so nothing carries over from the previous block.
            TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationN = default(Schema.GHGFertiliserApplicationMethodEnum);
            TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationFert = default(Schema.GHGFertiliserApplicationMethodEnum);
            TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationLime = default(Schema.GHGFertiliserApplicationMethodEnum);
            double nFertSpreadCO2 = 0;
            double nFertSpreadEnergy = 0;
            double fertSpreadCO2 = 0.0;
            double fertSpreadEnergy = 0.0;
            double limeSpreadCO2 = 0.0;
            double limeSpreadEnergy = 0.0;
            double fertOtherSpreadCO2 = 0.0;
            double fertOtherSpreadEnergy = 0.0;
            foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Every spread total is reset here, so repeated runs do not add up.
                _fertSpreadCO2Fertiliser[source] = 0;
                _fertSpreadEnergyFertiliserOther[source] = 0;
                _fertSpreadCO2FertiliserOther[source] = 0;
                _fertSpreadCO2Lime[source] = 0;
                _fertSpreadCO2NFertiliser[source] = 0;
                _fertSpreadEnergyFertiliser[source] = 0;
                _fertSpreadEnergyLime[source] = 0;
                _fertSpreadEnergyNFertiliser[source] = 0;
            }
            foreach (TalbeVio.Farm.Block.BaseBlock block in _farmManager.Blocks)
            {
                // Default: Calculated from field practice Use ‘as applied’ values from “2008-Expert-Greence-gas-emissions-of-fertilisers” Appendix 3.
                this.GetFertilserSpreadApplicationMethod(block, ref fertliserApplicationN, ref fertliserApplicationFert, ref fertliserApplicationLime);
                // FertiliserSpread zeroes and then fills the eight ref locals with this block's
                // totals, and the loop below splits them by the block's source shares.
                this.FertiliserSpread(block, fertliserApplicationN, fertliserApplicationFert, fertliserApplicationLime, ref nFertSpreadCO2, ref nFertSpreadEnergy, ref fertSpreadCO2, ref fertSpreadEnergy, ref limeSpreadCO2, ref limeSpreadEnergy, ref fertOtherSpreadCO2, ref fertOtherSpreadEnergy);
                foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // A block with a zero share for a source adds nothing to that source, whatever
                    // its spreading totals are.
                    _fertSpreadCO2NFertiliser[source] += nFertSpreadCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertSpreadEnergyNFertiliser[source] += nFertSpreadEnergy * block.GreenhouseGasEmissions.Source[source];

                    _fertSpreadCO2Fertiliser[source] += fertSpreadCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertSpreadEnergyFertiliser[source] += fertSpreadEnergy * block.GreenhouseGasEmissions.Source[source];

                    _fertSpreadCO2Lime[source] += limeSpreadCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertSpreadEnergyLime[source] += limeSpreadEnergy * block.GreenhouseGasEmissions.Source[source];

                    _fertSpreadCO2FertiliserOther[source] += fertOtherSpreadCO2 * block.GreenhouseGasEmissions.Source[source];
                    _fertSpreadEnergyFertiliserOther[source] += fertOtherSpreadEnergy * block.GreenhouseGasEmissions.Source[source];
                }
            }
        }
        /// <summary>
        /// Chooses the spreading method for nitrogen, other fertiliser and lime separately, by
        /// searching each list in the scenario's fuel settings for an entry whose topography
        /// matches the block's.
        /// </summary>
        private void GetFertilserSpreadApplicationMethod(Farm.Block.BaseBlock block, ref TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationNMethod, ref TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationFertMethod, ref TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationLimeMethod)
        {
            // Only steep hill blocks default to aerial.
            TalbeVio.Schema.SlopeEnum blockTopography = block.Topography;
            Func<List<GHGFootprintFertiliserApplicationMethodType>, GHGFertiliserApplicationMethodEnum> getSpreadApplicationMethod = delegate(List<GHGFootprintFertiliserApplicationMethodType> source)
            {
                // SingleOrDefault throws InvalidOperationException when a list holds two or more
                // entries for the same topography, so each topography may appear at most once per
                // list.
                TalbeVio.Schema.GHGFootprintFertiliserApplicationMethodType applicationType = source.SingleOrDefault(p => p.Topography == blockTopography);
                if (applicationType != null) return applicationType.Method;
                return block.Topography == SlopeEnum.Steephill ? GHGFertiliserApplicationMethodEnum.Aerial : GHGFertiliserApplicationMethodEnum.Ground;
            };

            GHGFootprintFertiliserApplicationType applicationSettings = this._farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.FertiliserApplication;

            fertliserApplicationNMethod = getSpreadApplicationMethod(applicationSettings.ListOfNitrogen);
           
            // This method is later used for FertiliserApplication and is taken from ListOfOther.
            // OtherApplication gets no method of its own and FertiliserSpread always treats it as
            // ground spreading.
            fertliserApplicationFertMethod = getSpreadApplicationMethod(applicationSettings.ListOfOther);

            fertliserApplicationLimeMethod = getSpreadApplicationMethod(applicationSettings.ListOfLime);
        }
        /// <summary>
        /// Computes one block's spreading carbon dioxide and energy for nitrogen, fertiliser, lime
        /// and other applications, each in its own branch. The slope coefficient is shared by every
        /// ground branch, and the aerial branches use a mass coefficient instead.
        /// </summary>
        private void FertiliserSpread(TalbeVio.Farm.Block.BaseBlock block, TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationN, TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationFert, TalbeVio.Schema.GHGFertiliserApplicationMethodEnum fertliserApplicationLime, ref double nFertSpreadCO2, ref double nFertSpreadEnergy, ref double fertSpreadCO2, ref double fertSpreadEnergy, ref double limeSpreadCO2, ref double limeSpreadEnergy, ref double fertOtherSpreadCO2, ref double fertOtherSpreadEnergy)
        {
            double fuel = 0;
            double maintenance = 0;
            double coef_slope = 0;
            double coef_mass = 0;
            double averageWeight = 0;
            // The caller's locals still hold the previous block's results, so every output is
            // zeroed first; any branch that is skipped leaves its pair at zero.
            nFertSpreadCO2 = 0.0;
            nFertSpreadEnergy = 0.0;
            fertSpreadCO2 = 0.0;
            fertSpreadEnergy = 0.0;
            limeSpreadCO2 = 0.0;
            limeSpreadEnergy = 0.0;
            fertOtherSpreadCO2 = 0.0;
            fertOtherSpreadEnergy = 0.0;

            // Default: a weighted average of the fuel use for purchased services such as machinery hire, fertiliser 
            // spreading, harvesting and other contract work, for a totally domestic New Zealand sheep and beef farm, 
            // and a farm with own-manufactured fertiliser
            if (block.Topography == SlopeEnum.Flat)
            {
                // Flat is tested before block type, so a flat cropping block gets 1.65. Only
                // non-flat fodder or cropping blocks get 1.98, and all other non-flat blocks get
                // 1.898.
                coef_slope = 1.65;
            }
            else if (block.TypeOfBlock == BlockTypeEnum.Fodder || block.TypeOfBlock == BlockTypeEnum.Cropping)
            {
                coef_slope = 1.98;
            }
            else
            {
                coef_slope = 1.898;
            }

            if (fertliserApplicationN == TalbeVio.Schema.GHGFertiliserApplicationMethodEnum.Aerial)
            {
                // Aerial spreading ignores block area and slope; its cost depends on the average
                // load per application.
                FertiliserApplication application = block.FertiliserManager.UreaApplication;
                if (application.NumberOfApplications > 0)
                {
                    averageWeight = application.TotalWeight / application.NumberOfApplications;

                    if (averageWeight > 0)
                    {
                        //Default: This default value is based on the work by the Fert Research: 2008-Expert-greenhouse-gas-emissions-of-fertilisers.
                        //Table 10: with the mass and slope of the fully loaded aircraft 
                        const double KG_KMT = 0.0398d;
                        const double b = -0.163d;
                        // Example: an average weight of 100 gives 100^-0.163 ≈ 0.472, so coef_mass
                        // ≈ 0.0398 × 0.472 ≈ 0.0188. Because the exponent is negative, heavier
                        // average loads give a smaller coefficient. When the average is not
                        // positive, coef_mass keeps its initial 0.
                        coef_mass = KG_KMT * Math.Pow(averageWeight, b);
                    }

                    // The carbon dioxide figure includes the number of applications as a factor,
                    // but the energy figure does not. With TotalWeight 200, 2 applications and
                    // coef_mass 0.0188, the carbon dioxide is 7.52 × AviationCO2 and the energy is
                    // 3.76 × AviationEnergy.
                    nFertSpreadCO2 = application.TotalWeight * coef_mass * application.NumberOfApplications * _farmManager.GreenHouseGasEmissionFactors.AviationCO2;
                    nFertSpreadEnergy = application.TotalWeight * coef_mass * _farmManager.GreenHouseGasEmissionFactors.AviationEnergy;
                }
            }
            else
            {
                // Ground fuel scales with the slope coefficient, area and number of applications.
                // A flat block of area 10 with 2 applications gives 1.65 × 10 × 2 = 33. That fuel
                // is passed to GetOil for the maintenance figure. This branch runs even with zero
                // applications, when fuel is 0.
                fuel = coef_slope * block.Area * block.FertiliserManager.UreaApplication.NumberOfApplications;
                maintenance = GetOil(fuel, 0.0);

                nFertSpreadCO2 = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilCO2;
                nFertSpreadEnergy = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
            }

            if (fertliserApplicationFert == TalbeVio.Schema.GHGFertiliserApplicationMethodEnum.Aerial)
            {
                if (block.FertiliserManager.FertiliserApplication.NumberOfApplications > 0)
                {
                    // As in the nitrogen branch, a zero average gives a zero mass coefficient,
                    // because Math.Pow of zero with a negative exponent is infinity.
                    averageWeight = block.FertiliserManager.FertiliserApplication.TotalWeight / block.FertiliserManager.FertiliserApplication.NumberOfApplications;

                    //Default: This default value is based on the work by the Fert Research: 2008-Expert-greenhouse-gas-emissions-of-fertilisers.
                    //Table 10: with the mass and slope of the fully loaded aircraft 
                    const double KG_KMT = 0.0398;
                    const double b = -0.163;
                    coef_mass = averageWeight > 0 ? KG_KMT * Math.Pow(averageWeight, b) : 0;

                    // Adding to fertSpreadCO2 here has the same effect as assigning it, because it
                    // was zeroed at the top.
                    fertSpreadCO2 = fertSpreadCO2 + block.FertiliserManager.FertiliserApplication.TotalWeight * coef_mass * block.FertiliserManager.FertiliserApplication.NumberOfApplications * _farmManager.GreenHouseGasEmissionFactors.AviationCO2;
                    fertSpreadEnergy = fertSpreadEnergy + block.FertiliserManager.FertiliserApplication.TotalWeight * coef_mass * _farmManager.GreenHouseGasEmissionFactors.AviationEnergy;
                }
            }
            else
            {
                // Ground spreading of fertiliser uses the same slope coefficient as nitrogen, with
                // this product's own number of applications.
                fuel = coef_slope * block.Area * block.FertiliserManager.FertiliserApplication.NumberOfApplications;
                maintenance = GetOil(fuel, 0.0);
                fertSpreadCO2 = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilCO2;
                fertSpreadEnergy = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
            }

            if (fertliserApplicationLime == TalbeVio.Schema.GHGFertiliserApplicationMethodEnum.Aerial)
            {
                if (block.FertiliserManager.LimeApplication.NumberOfApplications > 0)
                {
                    // As in the other-fertiliser branch, a zero average gives a zero mass
                    // coefficient.
                    averageWeight = block.FertiliserManager.LimeApplication.TotalWeight / block.FertiliserManager.LimeApplication.NumberOfApplications;

                    //Default: This default value is based on the work by the Fert Research: 2008-Expert-greenhouse-gas-emissions-of-fertilisers.
                    //Table 10: with the mass and slope of the fully loaded aircraft 
                    const double KG_KMT = 0.0398d;
                    const double b = -0.163d;
                    coef_mass = averageWeight > 0 ? KG_KMT * Math.Pow(averageWeight, b) : 0;

                    limeSpreadCO2 = limeSpreadCO2 + block.FertiliserManager.LimeApplication.TotalWeight * coef_mass * block.FertiliserManager.LimeApplication.NumberOfApplications * _farmManager.GreenHouseGasEmissionFactors.AviationCO2;
                    limeSpreadEnergy = limeSpreadEnergy + block.FertiliserManager.LimeApplication.TotalWeight * coef_mass * _farmManager.GreenHouseGasEmissionFactors.AviationEnergy;
                }
            }
            else
            {
                // Lime spread by ground follows the same fuel and oil formula, using the lime
                // application count.
                fuel = coef_slope * block.Area * block.FertiliserManager.LimeApplication.NumberOfApplications;
                maintenance = GetOil(fuel, 0.0);
                limeSpreadCO2 = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilCO2;
                limeSpreadEnergy = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
            }

            // Other applications are always costed as ground spreading, and only when there is at
            // least one; with none, both outputs stay at the zero set at the top.
            if (block.FertiliserManager.OtherApplication.NumberOfApplications > 0)
            {
                fuel = coef_slope * block.Area * block.FertiliserManager.OtherApplication.NumberOfApplications;
                maintenance = GetOil(fuel, 0.0);
                fertOtherSpreadCO2 = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilCO2;
                fertOtherSpreadEnergy = fuel * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy + maintenance * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
            }
        }

        /// <summary>
        /// Transport: fertiliser is freighted an average of 1250 km from point of origin in its journey to a New Zealand farm. This component of the footprint is an estimate of fuel use for that transport.
        /// All land use types are included.
        /// Default: This emission factor is derived from that for heavy trucks transporting 22.9 tonnes load a total of 500 km.
        /// </summary>
        private void EmbodiedFuelFertiliserTransport()
        {
            // Per-block weight-distance figures; each is recomputed for every block before it is
            // used.
            double weight_fertN = 0.0;
            double weight_fertF = 0.0;
            double weight_Lime = 0.0;
            double weight_fertO = 0.0;
            foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _fuelFertNTransportCO2[source] = 0;
                _fuelFertNTransportEnergy[source] = 0;
                _fuelFertTransportCO2[source] = 0;
                _fuelFertTransportEnergy[source] = 0;
                _fuelFertLimeTransportCO2[source] = 0;
                _fuelFertLimeTransportEnergy[source] = 0;
                _fuelFertOtherTransportCO2[source] = 0;
                _fuelFertOtherTransportEnergy[source] = 0;
            }
            foreach (TalbeVio.Farm.Block.BaseBlock block in _farmManager.Blocks)
            {
                // Each weight-distance is distance × TotalWeight × Area / 1000. With a distance of
                // 500, TotalWeight 200 and Area 10, that is 500 × 200 × 10 / 1000 = 1000, which is
                // then multiplied by kmT_CO2 or kmT_Energy and by each source share. Nitrogen and
                // fertiliser both use _fertDistance, lime uses _limeDistance, and OtherApplication
                // uses _organicDistance.
                weight_fertN = _fertDistance * block.FertiliserManager.UreaApplication.TotalWeight * block.Area / 1000.0;
                weight_fertF = _fertDistance * block.FertiliserManager.FertiliserApplication.TotalWeight * block.Area / 1000.0;
                weight_Lime = _limeDistance * block.FertiliserManager.LimeApplication.TotalWeight * block.Area / 1000.0;
                weight_fertO = _organicDistance * block.FertiliserManager.OtherApplication.TotalWeight * block.Area / 1000.0;
                foreach (GhGSourceEnum source in System.Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // All four products use the same per-kmT factors, so they differ only in
                    // weight, distance and area.
                    _fuelFertNTransportCO2[source] += weight_fertN * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertTransportCO2[source] += weight_fertF * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertLimeTransportCO2[source] += weight_Lime * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertOtherTransportCO2[source] += weight_fertO * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertNTransportEnergy[source] += weight_fertN * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertTransportEnergy[source] += weight_fertF * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertLimeTransportEnergy[source] += weight_Lime * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * block.GreenhouseGasEmissions.Source[source];
                    _fuelFertOtherTransportEnergy[source] += weight_fertO * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * block.GreenhouseGasEmissions.Source[source];
                }
            }
        }
        /// <summary>
        /// Uses no instance state: it reads the scenario's fuel transport settings and lets
        /// LiveStockEnterpriseDistanceTravelled.Create build the distances for the region.
        /// </summary>
        public static TalbeVio.Enterprise.LiveStockEnterpriseDistanceTravelled GetDistanceAnimalTransportDefault(TalbeVio.Farm.Geographic.GeographicRegion region, TalbeVio.Schema.OverseerAnalysisTypeScenario scenario)
        {
            TalbeVio.Schema.GHGFootprintFuelTransportType transportDetails = scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport;

            return TalbeVio.Enterprise.LiveStockEnterpriseDistanceTravelled.Create(region, transportDetails);
        }

        /// <summary>
        /// Transport: Animals are transported between a range of locations: from dairy grazing farms to the milk shed, 
        /// from breeding and finishing units to a slaughter facility, and between other stock finishing units. Fuel use for transport of animals is estimated over distances to the nearest significant processing facility.
        /// </summary>
        private void EmbodiedFuelAnimalTransport()
        {
            // Nothing is zeroed here, unlike the fertiliser methods. Brought figures are assigned
            // on each enterprise, and winter-off figures overwrite per-source entries.
            foreach (TalbeVio.Enterprise.LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                // Live-weight-distance is divided by 1000 before the per-kmT factors are applied:
                // 50,000 becomes 50, and that value multiplies both kmT_CO2 and kmT_Energy.
                double weight_AnimalTransport = enterprise.LiveWeightDistance.Brought / 1000.0;

                enterprise.GreenhouseGasEmissions.FuelTransportBrought.CO2 = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2;
                enterprise.GreenhouseGasEmissions.FuelTransportBrought.Energy = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy;

                // Out and return transport for dairy replacements go into single fields rather
                // than per-source dictionaries. If more than one such enterprise exists, the last
                // one in the list sets them, and with none they keep their earlier values.
                if (enterprise is TalbeVio.Enterprise.Dairy.DairyReplacementEnterprise)
                {
                    TalbeVio.Enterprise.Dairy.DairyReplacementEnterprise ent = enterprise as TalbeVio.Enterprise.Dairy.DairyReplacementEnterprise;
                    weight_AnimalTransport = ent.LiveWeightDistanceOut / 1000.0;
                    _fuelAnimalTransportDairyRepCO2 = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2;
                    _fuelAnimalTransportDairyRepEnergy = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy;

                    weight_AnimalTransport = ent.LiveWeightDistanceReturn / 1000.0;
                    _fuelAnimalTransportDairyRepReturnCO2 = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2;
                    _fuelAnimalTransportDairyRepReturnEnergy = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy;
                }

                // Winter-off figures are assigned rather than added, keyed by
                // EnterpriseToGhGSource. If two enterprises map to the same source, the later
                // one's figure is kept, and sources that no enterprise maps to keep whatever they
                // already held.
                weight_AnimalTransport = enterprise.LiveWeightDistance.WinterOff / 1000.0;
                _fuelAnimalTransportWinteroffCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2;
                _fuelAnimalTransportWinteroffEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = weight_AnimalTransport * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy;
            }
        }
    }
}
