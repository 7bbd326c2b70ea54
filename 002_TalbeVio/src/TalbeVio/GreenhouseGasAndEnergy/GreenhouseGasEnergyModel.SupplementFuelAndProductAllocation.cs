/*
 * Works out how much greenhouse gas and energy goes to each livestock source and to export for
 * making supplements and for trucking in imported supplements. It removes those itemised uses from
 * each source's fuel totals and turns each source's emissions into per-unit figures for product,
 * animals reared, breeding meat and trade meat. Results are held in dictionaries keyed by
 * GhGSourceEnum. The two supplement methods zero and then fill their dictionaries.
 * SetUpFarmFuelUse reads the supplement-making dictionaries, so supplement making must run before
 * it for those amounts to be subtracted. SetUpProduct passes each enterprise's source totals
 * through SetProductEmissions, using the wool and velvet allocation methods for sheep and stags.
 */
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Other;
using TalbeVio.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Supplements;

namespace TalbeVio.GreenhouseGasAndEnergy
{

    /// <summary>
    /// Row: source of emissions, column: product (cropping, crops grazed or crop harvested), animal raising, breeding, trade meat
    /// </summary>
    partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// Emissions and energy associated with making Supplements (eg silage)
        /// </summary>
        void EmbodiedFuelSupplementMaking(  )
        {
            double dmBlocks = 0;
            double dmEnterprises = 0;
            double dm = 0;
            double dryMatterMade = 0;
            double fuelMaking = 0;
            double oilMaking = 0;

            // Each loop below writes ratio through the indexer for every enterprise, which adds
            // missing keys and replaces existing ones.
            Dictionary<int, double> ratio = _farmManager.Enterprises.ToKeyValuePair();

            //Zero the accumulators
            foreach ( GhGSourceEnum source in Enum.GetValues( typeof( GhGSourceEnum ) ) )
            {
                // Later code writes only to sources that have dry matter made, plus Export when
                // blocks export dry matter. Zeroing first stops values from an earlier run staying
                // on the other sources.
                _fuelMakeSupplementCO2[ source ] = 0;
                _fuelMakeSupplementEnergy[ source ] = 0;
            }

            //Work out the ratios of the storage to give to each enterprise
            if ( _farmManager.Supplements.DryMatterMadeStorage > 0 )
            {
                // Storage is shared by each enterprise's dry matter fed on blocks from storage.
                // For example, 30 and 10 give ratios of 0.75 and 0.25.
                dmBlocks = _farmManager.Enterprises.Sum( p => p.SupplementConsumed.OnBlocks.FromStorage.DryMatter );
                if ( dmBlocks > 0 )
                {
                    foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                    {
                        ratio[ enterprise.Id ] = ( enterprise.SupplementConsumed.OnBlocks.FromStorage.DryMatter / dmBlocks );
                    }
                }
                else
                {
                    // If nothing was fed from storage on blocks, the share falls back to each
                    // enterprise's own dry matter made.
                    dmEnterprises = _farmManager.Enterprises.Sum( p => p.SupplementConsumed.GetDryMatterMade() );
                    if ( dmEnterprises > 0 )
                    {
                        foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                        {
                            ratio[ enterprise.Id ] = enterprise.SupplementConsumed.GetDryMatterMade() / dmEnterprises;
                        }
                    }
                    else
                    {
                        foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                        {
                            ratio[ enterprise.Id ] = enterprise.GreenhouseGasEmissions.Emissions;
                        }
                    }
                }
            }
            else
            {
                foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                {
                    // With no storage the ratios stay zero, and the loop below also skips the
                    // storage addition.
                    ratio[ enterprise.Id ] = 0;
                }
            }

            foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
            {
                // An enterprise's dry matter is its own made dry matter plus its ratio share of
                // storage. For example, 100 own plus 0.25 × 400 storage gives 200.
                dryMatterMade = enterprise.SupplementConsumed.GetDryMatterMade();
                if ( _farmManager.Supplements.DryMatterMadeStorage > 0 )
                {
                    dryMatterMade += _farmManager.Supplements.DryMatterMadeStorage * ratio[ enterprise.Id ];
                }
                if ( dryMatterMade > 0 )
                {
                    // Fuel scales at 0.015 per unit of dry matter, so 200 gives 3. The oil figure
                    // comes from GetOil on that fuel, with a second argument of 0.
                    fuelMaking = dryMatterMade * 0.015;
                    oilMaking = GetOil( fuelMaking, 0 );

                    // The results below are assigned with =, not added. If several enterprises map
                    // to the same source, the last one processed with dry matter decides that
                    // source's value.
                    GhGSourceEnum ghgEnterprise = GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise );

                    _fuelMakeSupplementCO2[ ghgEnterprise ] = ( fuelMaking * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 ) + ( oilMaking * _farmManager.GreenHouseGasEmissionFactors.OilCO2 );
                    _fuelMakeSupplementEnergy[ ghgEnterprise ] = ( fuelMaking * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy ) + ( oilMaking * _farmManager.GreenHouseGasEmissionFactors.OilEnergy );
                }
            }

            // Dry matter exported from blocks is charged to the Export source at the same fuel
            // rate and with the same factors as enterprise supplement making.
            dm = _farmManager.Blocks.Sum( p => p.DryMatterExported );

            if ( dm > 0 )
            {
                fuelMaking = dm * 0.015;
                oilMaking = GetOil( fuelMaking, 0 );

                _fuelMakeSupplementCO2[GhGSourceEnum.Export] = ( fuelMaking * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 ) + ( oilMaking * _farmManager.GreenHouseGasEmissionFactors.OilCO2 );
                _fuelMakeSupplementEnergy[GhGSourceEnum.Export] = ( fuelMaking * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy ) + ( oilMaking * _farmManager.GreenHouseGasEmissionFactors.OilEnergy );
            }
        }




        /// <summary>
        /// Emissions and energy associated with transporting Supplements (eg silage)
        /// </summary>
        void EmbodiedFuelSupplementImportedTransport(  )
        {
            double amount;
            double sumOther = 0;
            double sumHaySilage = 0;
            double amountEnterprise;
            double sum = 0;

            Dictionary<int, double> enterpriseDM = new Dictionary<int, double>();

            // Sources that no enterprise maps to stay at zero after this reset.
            foreach ( GhGSourceEnum source in Enum.GetValues( typeof( GhGSourceEnum ) ) )
            {
                _fuelSupplementImportedTransportCO2[ source ] = 0;
                _fuelSupplementImportedTransportEnergy[ source ] = 0;
            }

            // Only import rules count here. Other supplement management rules add no transport.
            foreach ( var item in _farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<ImportSupplementRuleType>() )
            {
                SupplementType supplement = item.Supplement;
                double supplementDM = supplement.Weight_t;
                bool isDryWeight = supplement.IsDryWeight;
                
                //Estimate the amount unless it was entered as a weight
                if ( supplement.EstimationMethod != EstimationMethodEnum.None && supplement.EstimationMethod != EstimationMethodEnum.Usedryweight )
                {
                    // An estimated amount is treated as dry weight, whatever IsDryWeight says. So
                    // the dry-matter conversion below always runs for it.
                    supplementDM = Supplements.Supplements.CalculateSupplementAmount( supplement, supplement.AreaCut );
                    isDryWeight = true;
                }

                // The weight is scaled up by 1000. The totals are divided by 1000 again before
                // being multiplied by distance.
                amount = supplementDM * 1000;

                if ( isDryWeight )
                {
                    // Dividing by SupDM as a fraction turns a dry weight into the as-fed amount.
                    // For example, 10 gives 10000, and with SupDM 40 that becomes 10000 / 0.4 =
                    // 25000.
                    amount /= item.Supplement.SupDM / 100;
                }

                // Hay/silage and maize/cereal silage go into their own pool because they are
                // charged over _distanceSupplementsHaySilage. Every other import uses
                // _distanceSupplementsOther.
                if ( supplement.CategoryGeneralType == SupplementGeneralTypeEnum.HaySilage || supplement.CategoryGeneralType == SupplementGeneralTypeEnum.Maizecerealsilage )
                {
                    sumHaySilage += amount;
                }
                else
                {
                    sumOther += amount;
                }
            }

            //Ratio the fuel used by DM used
            foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
            {
                // An enterprise's share basis is the imported dry matter it eats in the shed, on
                // the feed pad, on the wintering pad and on blocks. Its monthly leftovers eaten on
                // blocks are added next.
                amountEnterprise = enterprise.SupplementConsumed.InShed.Imported.DryMatter + enterprise.SupplementConsumed.OnFeedPad.Imported.DryMatter + enterprise.SupplementConsumed.OnWinteringPad.Imported.DryMatter + enterprise.SupplementConsumed.OnBlocks.Imported.DryMatter;
                // Add throws if two enterprises share an Id.
                enterpriseDM.Add( enterprise.Id, amountEnterprise );
                enterpriseDM[ enterprise.Id ] += enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly.Sum( p => p.Value.DryMatter );
                sum += enterpriseDM[ enterprise.Id ];
            }

            // The two pools are checked separately, and a zero total of dry matter eaten skips
            // both. Nothing is apportioned then, and every source stays at zero.
            if ( sumOther > 0 && sum > 0 )
            {
                //Ratio the fuel used by DM used
                foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                {
                    // This pool is assigned with =, so it must run before the hay/silage pool,
                    // which adds with +=. For example, sumOther 50000 over distance 20 gives 50 ×
                    // 20 = 1000. That is multiplied by kmT_CO2 and then by the enterprise's share,
                    // enterpriseDM / sum.
                    _fuelSupplementImportedTransportCO2[ GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise ) ] = ( sumOther / 1000 * _distanceSupplementsOther ) * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * enterpriseDM[ enterprise.Id ] / sum;
                    _fuelSupplementImportedTransportEnergy[ GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise ) ] = ( sumOther / 1000 * _distanceSupplementsOther ) * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * enterpriseDM[ enterprise.Id ] / sum;
                }
            }
            if ( sumHaySilage > 0 && sum > 0 )
            {
                //Ratio the fuel used by DM used
                foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
                {
                    // Added on top of the other-supplement amount. When sumOther is zero, it adds
                    // to the zeroed starting values.
                    _fuelSupplementImportedTransportCO2[ GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise ) ] += ( sumHaySilage / 1000 * _distanceSupplementsHaySilage ) * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2 * enterpriseDM[ enterprise.Id ] / sum;
                    _fuelSupplementImportedTransportEnergy[ GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise ) ] += ( sumHaySilage / 1000 * _distanceSupplementsHaySilage ) * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy * enterpriseDM[ enterprise.Id ] / sum;
                }
            }
        }

        /// <summary>
        /// Proportion of the velvet stag emissions given to velvet, by value of velvet and venison
        /// </summary>
        double ProductAllocationStagsVelvet( DeerEnterprise enterprise )
        {
            // Returns a fraction from 0 to 1 when it is derived from values. A fixed
            // AllocationDeer percentage is used as given.
            double allocation = 0;
            GreenHouseGasEmissionFactorsType factors = _farmManager.Scenario.Management.GreenHouseGasEmissionFactors;

            // An AllocationDeer of zero means the split is worked out from prices. Any other value
            // is a fixed percentage.
            if ( Utils.IsZero( factors.AllocationDeer ) )
            {
                double priceVelvet = 0;
                // A user price is used only when it is non-zero and PriceUse is set. Otherwise the
                // built-in default applies.
                if ( Utils.IsNotZero( factors.PriceVelvet ) && factors.PriceUse )
                {
                    priceVelvet = factors.PriceVelvet;
                }
                else
                {
                    priceVelvet = 70;
                }

                double priceVenison = 0;
                if ( Utils.IsNotZero( factors.PriceVenison ) && factors.PriceUse )
                {
                    priceVenison = factors.PriceVenison;
                }
                else
                {
                    priceVenison = 4.5;
                }

                DeerEnterpriseType deerType = (DeerEnterpriseType)enterprise.UnderlyingType;
                // Velvet and antler yields are both priced at the velvet price.
                double velvetValue = priceVelvet * ( deerType.AnnualVelvetYield_kg + deerType.AnnualAntlerYield_kg );

                double venisonValue = 0;
                if ( Utils.IsNotZero( enterprise.LiveWeightSoldMaleDeer ) )
                {
                    venisonValue = priceVenison * enterprise.LiveWeightSoldMaleDeer;
                }

                // With default prices, 2.5 kg of yield and 100 sold live weight: 70 × 2.5 = 175
                // and 4.5 × 100 = 450, so the allocation is 175 / 625 = 0.28.
                double totalValue = velvetValue + venisonValue;
                // A total value of zero leaves the allocation at 0, so all stag emissions go to
                // meat.
                if ( Utils.IsNotZero( totalValue ) )
                {
                    allocation = velvetValue / totalValue;
                }
            }
            else
            {
                // For example, an AllocationDeer of 30 gives 0.3.
                allocation = factors.AllocationDeer / 100d;
            }

            return allocation;
        }

        /// <summary>
        /// Proportion of the sheep emissions given to wool, by value of wool and meat
        /// </summary>
        double ProductAllocationProductWool( double liveWeightSoldMutton, double liveWeightSoldLamb, double stockUnitLamb, double stockUnitMutton )
        {
            // The stock-unit arguments weight wool value. The live weights sold weight lamb and
            // mutton meat value.
            double allocation = 0;
            double woolPerStockUnit = 0;
            double totalValue = 0;
            double priceWoolOther = 0;
            double priceWoolLamb = 0;
            double woolValue = 0;
            double priceMeatLamb = 0;
            double lambValue = 0;
            double priceMeatOther = 0;
            double muttonValue = 0;

            GreenHouseGasEmissionFactorsType factors = _farmManager.Scenario.Management.GreenHouseGasEmissionFactors;

            if ( Utils.IsZero( factors.AllocationSheep ) )
            {
                // Breed proportions always come from the first sheep enterprise in the list,
                // whichever sheep figures are passed in. First throws if there is no sheep
                // enterprise.
                SheepEnterprise sheep = _farmManager.Enterprises.Where( p => p is SheepEnterprise ).Select( p => p as SheepEnterprise ).First();

                // Wool per stock unit is a breed-weighted mix of three per-breed yields, using the
                // enterprise's breed proportions.
                woolPerStockUnit = 4.83 * sheep.ProductCorrieDale + 4.46 * sheep.ProductMerino + 5.1 * sheep.ProductCrossBreed;

                if ( Utils.IsNotZero( factors.PriceWoolOther ) && factors.PriceUse )
                {
                    priceWoolOther = factors.PriceWoolOther;
                }
                else
                {
                    // With no usable user price, the wool price is weighted by breed proportions
                    // in the same way as the yield.
                    priceWoolOther = 3.2 * sheep.ProductCorrieDale + 6.78 * sheep.ProductMerino + 2.3 * sheep.ProductCrossBreed;
                }

                if ( Utils.IsNotZero( factors.PriceWoolLamb ) && factors.PriceUse )
                {
                    priceWoolLamb = factors.PriceWoolLamb;
                }
                else
                {
                    // The default lamb wool price is 80% of the other wool price.
                    priceWoolLamb = priceWoolOther * 0.8;
                }

                woolValue = stockUnitLamb * woolPerStockUnit * priceWoolLamb + stockUnitMutton * woolPerStockUnit * priceWoolOther;

                if ( Utils.IsNotZero( factors.PriceMeatLamb ) && factors.PriceUse )
                {
                    priceMeatLamb = factors.PriceMeatLamb;
                }
                else
                {
                    priceMeatLamb = 3.77;
                }

                lambValue = priceMeatLamb * liveWeightSoldLamb;

                if ( Utils.IsNotZero( factors.PriceMeatOther ) && factors.PriceUse )
                {
                    priceMeatOther = factors.PriceMeatOther;
                }
                else
                {
                    priceMeatOther = 2.3;
                }

                muttonValue = priceMeatOther * liveWeightSoldMutton;

                totalValue = woolValue + lambValue + muttonValue;

                // When wool, lamb and mutton values are all zero, a fixed 0.21 is used instead of
                // dividing by zero.
                if ( Utils.IsZero( totalValue ) )
                {
                    allocation = 0.21;
                }
                else
                {
                    // For example, wool 1000, lamb 3000 and mutton 1000 give 1000 / 5000 = 0.2.
                    allocation = woolValue / totalValue;
                }
            }
            else
            {
                allocation = factors.AllocationSheep / 100d;
            }

            return allocation;
        }

        /// <summary>
        /// For each source with fuel, subtracts the fuel already counted under specific activities,
        /// so that _fuelCO2 and _fuelEnergy keep only the remaining general fuel use.
        /// </summary>
        void SetUpFarmFuelUse()
        {
            double fuelCO2 = 0;
            double fuelMake = 0;
            double fuelSupplements = 0;
            double fuelNitrogen = 0;
            double fuelFertiliser = 0;
            double fuelLime = 0;
            double fuelOther = 0;
            double fuelAnimalTransportCO2 = 0;
            double fuelAnimalTransportEnergy = 0;
            double fuelStaffTravelCO2 = 0;
            double fuelEnergy = 0;
            double fuelStaffTravelEnergy = 0;
            double fuelAnimalWinteroff = 0;

            double area = _farmManager.Area;
            double areaTrees = _farmManager.Blocks.Where( p => p is TreeBlock ).Sum( p => p.Area );
            double areaRiparian = _farmManager.Blocks.Where( p => p is RiparianBlock ).Sum( p => p.Area );

            // When _useFuel is false, the fuel totals are left exactly as they are.
            if ( _useFuel )
            {
                foreach ( GhGSourceEnum ghgTypeEnum in Enum.GetValues( typeof( GhGSourceEnum ) ) )
                {
                    // Sources with zero or negative fuel CO2 are skipped, and their energy figure
                    // is not adjusted either.
                    if ( _fuelCO2[ ghgTypeEnum ] > 0 )
                    {
                        fuelCO2 = _fuelCO2[ ghgTypeEnum ];
                        // Each FuelOnFarm setting is a percentage of that activity's amount
                        // treated as on-farm fuel. For example, 500 at 40 removes 200. Supplement
                        // feeding is removed in full with no percentage.
                        fuelMake = _fuelMakeSupplementCO2[ ghgTypeEnum ] * _farmManager.FuelOnFarmSupplement / 100;
                        fuelSupplements = _fuelSupplementFeedingCO2[ ghgTypeEnum ];
                        fuelNitrogen = _fertSpreadCO2NFertiliser[ ghgTypeEnum ] * _farmManager.FuelOnFarmN / 100;
                        fuelFertiliser = _fertSpreadCO2Fertiliser[ ghgTypeEnum ] * _farmManager.FuelOnFarmFert / 100;
                        fuelLime = _fertSpreadCO2Lime[ ghgTypeEnum ] * _farmManager.FuelOnFarmLime / 100;
                        fuelOther = _fertSpreadCO2FertiliserOther[ ghgTypeEnum ] * _farmManager.FuelOnFarmOrganic / 100;
                        fuelAnimalWinteroff = _fuelAnimalTransportWinteroffCO2[ ghgTypeEnum ] * _farmManager.FuelOnFarmAnimals / 100;
                        // Staff travel is taken only from the Dairy source.
                        fuelStaffTravelCO2 = ghgTypeEnum == GhGSourceEnum.Dairy ? _fuelAnimalTransportDairyRepCO2 * _farmManager.FuelOnFarmAnimals / 100 : 0;
                        // Brought-in animal transport is summed over every enterprise that maps to
                        // this source and then scaled by the animals percentage.
                        fuelAnimalTransportCO2 = _farmManager.Enterprises.Where( p => GreenhouseGasEnergyHelper.EnterpriseToGhGSource( p ) == ghgTypeEnum ).Sum( p => p.GreenhouseGasEmissions.FuelTransportBrought.CO2 ) * _farmManager.FuelOnFarmAnimals / 100;

                        fuelCO2 -= ( fuelMake + fuelSupplements + fuelNitrogen + fuelFertiliser + fuelLime + fuelOther + fuelAnimalTransportCO2 + fuelStaffTravelCO2 + fuelAnimalWinteroff );

                        // The result is floored at zero when the itemised uses exceed the fuel
                        // total.
                        _fuelCO2[ ghgTypeEnum ] = Math.Max( 0, fuelCO2 );

                        // Energy is reduced in the same way, using the same percentages.
                        fuelEnergy = _fuelEnergy[ ghgTypeEnum ];
                        fuelMake = _fuelMakeSupplementEnergy[ ghgTypeEnum ] * _farmManager.FuelOnFarmSupplement / 100;
                        fuelSupplements = _fuelSupplementFeedingEnergy[ ghgTypeEnum ];
                        fuelNitrogen = _fertSpreadEnergyNFertiliser[ ghgTypeEnum ] * _farmManager.FuelOnFarmN / 100;
                        fuelFertiliser = _fertSpreadEnergyFertiliser[ ghgTypeEnum ] * _farmManager.FuelOnFarmFert / 100;
                        fuelLime = _fertSpreadEnergyLime[ ghgTypeEnum ] * _farmManager.FuelOnFarmLime / 100;
                        fuelOther = _fertSpreadEnergyFertiliserOther[ ghgTypeEnum ] * _farmManager.FuelOnFarmOrganic / 100;
                        fuelStaffTravelEnergy = ghgTypeEnum == GhGSourceEnum.Dairy ? _fuelAnimalTransportDairyRepEnergy * _farmManager.FuelOnFarmAnimals / 100 : 0;
                        fuelAnimalTransportEnergy = _farmManager.Enterprises.Where( p => GreenhouseGasEnergyHelper.EnterpriseToGhGSource( p ) == ghgTypeEnum ).Sum( p => p.GreenhouseGasEmissions.FuelTransportBrought.Energy ) * _farmManager.FuelOnFarmAnimals / 100;
                        fuelAnimalWinteroff = _fuelAnimalTransportWinteroffEnergy[ ghgTypeEnum ] * _farmManager.FuelOnFarmAnimals / 100;

                        fuelEnergy -= ( fuelMake + fuelSupplements + fuelNitrogen + fuelFertiliser + fuelLime + fuelOther + fuelAnimalTransportEnergy + fuelStaffTravelEnergy + fuelAnimalWinteroff );

                        _fuelEnergy[ ghgTypeEnum ] = Math.Max( 0, fuelEnergy );
                    }
                }
            }
        }

        /// <summary>
        /// For each supported enterprise, splits the source's CO2 and energy into product, animal
        /// raising, breeding meat and trade meat. Each part is then divided by its output, and the
        /// per-unit results are stored by source.
        /// </summary>
        void SetUpProduct()
        {
            double totalIntake;

            double ratioProduct;
            double ratioProductTrade;
            double ratiodReared;
            double liveWeightTrade;
            double productCalc;

            double allocationProduct;

            // These four holders are shared across every enterprise and every SetProductEmissions
            // call. Each call overwrites their fields.
            CO2EnergyData product = new CO2EnergyData();
            CO2EnergyData enterpriseAnimalRaise = new CO2EnergyData();
            CO2EnergyData enterpriseMeatBreed = new CO2EnergyData();
            CO2EnergyData enterpriseMeatTrade = new CO2EnergyData();

            foreach ( LivestockEnterprise enterprise in _farmManager.Enterprises )
            {
                // Enterprise types not listed here get no product figures.
                if ( enterprise is DairyEnterprise || enterprise is SheepEnterprise || enterprise is BeefEnterprise || enterprise is DeerEnterprise || enterprise is DairyGoatEnterprise )
                {
                    if ( enterprise is DairyEnterprise )
                    {
                        // Dairy intake also includes the first dairy replacement enterprise's
                        // requirements. First throws if there is none.
                        totalIntake = enterprise.MEIntake.Requirements.Sum() + ( ( _farmManager.Enterprises.Where( p => p is DairyReplacementEnterprise ).Select( p => p as DairyReplacementEnterprise ) ).First() ).MEIntake.Requirements.Sum();
                    }
                    else
                    {
                        totalIntake = enterprise.MEIntake.Requirements.Sum();
                    }

                    //initialise
                    ratioProduct = 0;
                    ratioProductTrade = 0;
                    productCalc = 0;

                    if ( totalIntake > 0 )
                    {
                        // Trade live weight is the on-farm live weight above the breeding live
                        // weight, floored at zero.
                        liveWeightTrade = ( enterprise.LiveWeightOnFarm - enterprise.LiveWeightOnFarmBreeding );

                        if ( liveWeightTrade < 0 )
                        {
                            liveWeightTrade = 0;
                        }

                        // enterprise.Product splits the non-product breeding share between animal
                        // raising and breeding meat.
                        ratiodReared = enterprise.Product;

                        if ( enterprise is DairyEnterprise )
                        {
                            // For dairy, product emissions are spread over annual milk solids.
                            // Beef keeps ratioProduct and productCalc at 0, so it gets no product
                            // figure.
                            ratioProduct = ( enterprise as DairyEnterprise ).ProductDairyMilk;
                            productCalc = ( enterprise.UnderlyingType as DairyEnterpriseType ).AnnualMilkSolidsYield_kgyr;
                        }
                        else if ( enterprise is SheepEnterprise )
                        {
                            SheepEnterprise enterpriseSheep = ( _farmManager.Enterprises.Where( p => p.Id == enterprise.Id ).Select( p => p as SheepEnterprise ) ).First();

                            //for the breeding components
                            double ratioWoolDivisor = enterpriseSheep.MEYoung.Sum();
                            // Breeding wool allocation: breeding requirements / 6000 go in as the
                            // mutton stock units, and young ME that is not trade / 6000 as the
                            // lamb stock units. This follows the parameter order lamb then mutton.
                            double ratiodReared1 = enterpriseSheep.MEIntake.BreedingRequirements / 6000;
                            double ratiodReared2 = ( ratioWoolDivisor - enterpriseSheep.MEYoungTrade ) / 6000;
                            ratioProduct = ProductAllocationProductWool( enterpriseSheep.LiveWeightSoldMutton, enterpriseSheep.LiveWeightSoldLamb, ratiodReared2, ratiodReared1 );
                            //for the trade meat
                            ratiodReared1 = ( totalIntake - enterpriseSheep.MEIntake.BreedingRequirements ) / 6000;
                            ratiodReared2 = enterpriseSheep.MEYoungTrade / 6000;
                            ratioProductTrade = ProductAllocationProductWool( enterpriseSheep.LiveWeightSoldMuttonTrade, enterpriseSheep.LiveWeightSoldLambTrade, ratiodReared2, ratiodReared1 );

                            productCalc = enterpriseSheep.GetWoolProduction();

                            enterpriseSheep.ProportionGhGProductWool = ratioProduct;
                            enterpriseSheep.ProportionGHGProductWoolTrade = ratioProductTrade;
                        }
                        else if ( enterprise is DeerEnterprise )
                        {
                            DeerEnterpriseType deerEnterprise = (DeerEnterpriseType)( _farmManager.Enterprises.Where( p => p.Id == enterprise.Id ).Select( p => p as DeerEnterprise ) ).First().UnderlyingType;
                            // Deer product output is velvet plus antler yield. ratioProduct stays
                            // 0 unless the stag branch below sets it.
                            productCalc = deerEnterprise.AnnualVelvetYield_kg + deerEnterprise.AnnualAntlerYield_kg;
                        }
                        else if ( enterprise is DairyGoatEnterprise )
                        {
                            ratioProduct = ( enterprise as DairyGoatEnterprise ).ProductMilk;
                            productCalc = ( enterprise.UnderlyingType as DairyGoatEnterpriseType ).AnnualMilkSolidsYield_kgyr;
                        }

                        GhGSourceEnum ghgTypeEnum = GreenhouseGasEnergyHelper.EnterpriseToGhGSource( enterprise );

                        DeerEnterprise deerEnterprise1 = enterprise as DeerEnterprise;

                        // Deer with stag requirements are run twice. The first pass sets the
                        // product share and the second sets the raising, breeding and trade
                        // figures.
                        if ( deerEnterprise1 != null && deerEnterprise1.MERequirementsDeerStag > 0)
                        {
                            //Velvet stags
                            //Allocation
                            allocationProduct = ProductAllocationStagsVelvet( deerEnterprise1 );
                            ratioProduct = allocationProduct;
                            ratioProductTrade = allocationProduct;

                            deerEnterprise1.ProportionGhGProductVelvet = ratioProduct;

                            // Both intake arguments are the stag requirement, so ratioBreeding is
                            // 1 and ratiodReared is 0. The source total splits into product at the
                            // allocation and breeding meat for the rest, with nothing for trade.
                            SetProductEmissions( deerEnterprise1.MERequirementsDeerStag, deerEnterprise1.MERequirementsDeerStag, ratioProduct, ratioProductTrade, 0, _ghgSourceData[ ghgTypeEnum], _energySourceData[ ghgTypeEnum ], enterprise, product, enterpriseAnimalRaise, enterpriseMeatBreed, enterpriseMeatTrade );

                            // The product figure is per kg of velvet plus antler. It is kept from
                            // this pass because the second pass does not write _product.
                            if ( productCalc > 0 )
                            {
                                _product[ ghgTypeEnum ].CO2 = product.CO2 / productCalc;
                                _product[ ghgTypeEnum ].Energy = product.Energy / productCalc;
                            }

                            if ( liveWeightTrade > 0 )
                            {
                                _meatTrade[ ghgTypeEnum ].CO2 = enterpriseMeatTrade.CO2 / liveWeightTrade;
                                _meatTrade[ ghgTypeEnum ].Energy = enterpriseMeatTrade.Energy / liveWeightTrade;
                            }


                            //not velvet stags

                            //Allocation
                            ratioProduct = 0;
                            ratioProductTrade = 0;

                            // The second pass removes stag requirements from both intakes and uses
                            // a product ratio of 0. It overwrites _meatTrade from the first pass
                            // when trade live weight is positive.
                            SetProductEmissions( totalIntake - deerEnterprise1.MERequirementsDeerStag, enterprise.MEIntake.BreedingRequirements - deerEnterprise1.MERequirementsDeerStag, ratioProduct, ratioProductTrade, ratiodReared, _ghgSourceData[ ghgTypeEnum ], _energySourceData[ ghgTypeEnum ], enterprise, product, enterpriseAnimalRaise, enterpriseMeatBreed, enterpriseMeatTrade );

                            // Each per-unit result is written only when its divisor is positive.
                            // Otherwise any earlier value for the source stays.
                            if ( enterprise.NumberReared > 0 )
                            {
                                _animalRaise[ ghgTypeEnum ].CO2 = enterpriseAnimalRaise.CO2 / enterprise.NumberReared;
                                _animalRaise[ ghgTypeEnum ].Energy = enterpriseAnimalRaise.Energy / enterprise.NumberReared;
                            }

                            if ( enterprise.LiveWeightOnFarmBreeding > 0 )
                            {
                                _meatBreed[ ghgTypeEnum ].CO2 = enterpriseMeatBreed.CO2 / enterprise.LiveWeightOnFarmBreeding;
                                _meatBreed[ ghgTypeEnum ].Energy = enterpriseMeatBreed.Energy / enterprise.LiveWeightOnFarmBreeding;
                            }

                            if ( liveWeightTrade > 0 )
                            {
                                _meatTrade[ ghgTypeEnum ].CO2 = enterpriseMeatTrade.CO2 / liveWeightTrade;
                                _meatTrade[ ghgTypeEnum ].Energy = enterpriseMeatTrade.Energy / liveWeightTrade;
                            }

                            //end velvet stags
                        }
                        else
                        {
                            // For example, a dairy product total of 50000 CO2 over 100000 kg of
                            // milk solids gives 0.5 per kg.
                            SetProductEmissions( totalIntake, enterprise.MEIntake.BreedingRequirements, ratioProduct, ratioProductTrade, ratiodReared, _ghgSourceData[ ghgTypeEnum ], _energySourceData[ ghgTypeEnum ], enterprise, product, enterpriseAnimalRaise, enterpriseMeatBreed, enterpriseMeatTrade );

                            if ( productCalc > 0 )
                            {
                                _product[ ghgTypeEnum ].CO2 = product.CO2 / productCalc;
                                _product[ ghgTypeEnum ].Energy = product.Energy / productCalc;
                            }

                            if ( enterprise.NumberReared > 0 )
                            {
                                _animalRaise[ ghgTypeEnum ].CO2 = enterpriseAnimalRaise.CO2 / enterprise.NumberReared;
                                _animalRaise[ ghgTypeEnum ].Energy = enterpriseAnimalRaise.Energy / enterprise.NumberReared;
                            }

                            if ( enterprise.LiveWeightOnFarmBreeding > 0 )
                            {
                                _meatBreed[ ghgTypeEnum ].CO2 = enterpriseMeatBreed.CO2 / enterprise.LiveWeightOnFarmBreeding;
                                _meatBreed[ ghgTypeEnum ].Energy = enterpriseMeatBreed.Energy / enterprise.LiveWeightOnFarmBreeding;
                            }

                            if ( liveWeightTrade > 0 )
                            {
                                _meatTrade[ ghgTypeEnum ].CO2 = enterpriseMeatTrade.CO2 / liveWeightTrade;
                                _meatTrade[ ghgTypeEnum ].Energy = enterpriseMeatTrade.Energy / liveWeightTrade;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits one source total into four parts that add back up to it. The breeding share comes
        /// from intakeBreeding / intake, and the rest counts as trade. Example: source 1000, intake
        /// 100, breeding 60, ratioProduct 0.2, ratiodReared 0.25, ratioProductTrade 0.1. This gives
        /// breeding 600, split into product 120, raising 120 and breeding meat 360, and trade 400,
        /// split into product 40 and trade meat 360. Product totals 160.
        /// </summary>
        void SetProductEmissions( double intake, double intakeBreeding, double ratioProduct, double ratioProductTrade, double ratiodReared, double ghgSource, double energySource, LivestockEnterprise enterprise, CO2EnergyData enterpriseProduct, CO2EnergyData enterpriseAnimalRaise, CO2EnergyData enterpriseMeatBreed, CO2EnergyData enterpriseMeatTrade )
        {
            double ratioBreeding;
            double product;
            double meatBreeding;
            double meatTrade;
            double value2;

            //CO2
            if ( intake > 0 )
            {
                ratioBreeding = intakeBreeding / intake;
                // The breeding share is capped at 1 so the trade share never goes negative.
                if ( ratioBreeding > 1 )
                {
                    ratioBreeding = 1;
                }

                value2 = ghgSource * ratioBreeding;

                product = value2 * ratioProduct;
                meatBreeding = value2 * ( 1 - ratioProduct ) * ( 1 - ratiodReared );
                // The share held in meatTrade here is what is assigned to enterpriseAnimalRaise
                // below.
                meatTrade = value2 * ( 1 - ratioProduct ) * ratiodReared;

                value2 = ghgSource * ( 1 - ratioBreeding );

                enterpriseProduct.CO2 = product + ( value2 * ratioProductTrade );
                enterpriseAnimalRaise.CO2 = meatTrade;
                enterpriseMeatBreed.CO2 = meatBreeding;
                enterpriseMeatTrade.CO2 = value2 * ( 1 - ratioProductTrade );

                //Energy
                value2 = energySource * ratioBreeding;

                product = value2 * ratioProduct;
                meatBreeding = value2 * ( 1 - ratioProduct ) * ( 1 - ratiodReared );
                meatTrade = value2 * ( 1 - ratioProduct ) * ratiodReared;

                value2 = energySource * ( 1 - ratioBreeding );

                enterpriseProduct.Energy = product + ( value2 * ratioProductTrade );
                enterpriseAnimalRaise.Energy = meatTrade;
                enterpriseMeatBreed.Energy = meatBreeding;
                enterpriseMeatTrade.Energy = value2 * ( 1 - ratioProductTrade );
            }
        }
    }
}
