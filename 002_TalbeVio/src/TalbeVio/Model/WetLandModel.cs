/*
 * Estimates a wetland's nitrogen load and removal by running a daily water balance, and builds the
 * parameter report that describes the wetland. Calculate first uses GetBlockToWetlandRatio to
 * split the wetland's catchment between farm blocks and an off-farm share. It then forms
 * area-weighted catchment averages of leaching, runoff, slope, soil, drainage class and
 * temperature from each allowed block's own nutrient budget report. Those averages seed a storage
 * and conductivity state that the daily loop carries from one day to the next, fed by block
 * drainage, surface runoff and rainfall. Artificial wetlands remove nitrogen at a temperature- and
 * flow-dependent efficiency, and natural wetlands at a fixed denitrification rate with a
 * temperature-scaled cap. GetDrainageNitrogenRemoved applies the same artificial efficiency to one
 * block's drainage water.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio;
using TalbeVio.Schema;
using System.Diagnostics.CodeAnalysis;
using TalbeVio.Reports;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.Block;
using TalbeVio.Generic.Calendar;
namespace TalbeVio.Model
{
    //Nitrogen Budget in Wetlands
    //-----------------------------------------------------------------
    //Purpose: Calculate the nitrogen load and removal from wetlands
    //References: http://www.ecan.govt.nz/publications/Reports/OSJL1201.pdf
    //  The methodology is based on 
    //      - Performance of Constructed Wetlands in New Zealand (ECan Report U06/47)
    //      - Milestone 1 Report Quantifying Nitrogen Losses from Agriculture (ECan Report R10/63)
    //-----------------------------------------------------------------
    internal class WetLandModel
    {
        /// <summary>
        /// Creates the parameter report.
        /// </summary>
        /// <param name="farmManager">The farm data.</param>
        /// <param name="wetland">The wetland.</param>
        /// <param name="title">The title.</param>
        /// <returns></returns>
        public ParametersSectionReportType CreateParameterReport(FarmManagement farmManager, WetlandType wetland, string title)
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType parameters = new ParametersSectionReportType() {Title = title};

            // The report items are added in a fixed order: area, condition, type, catchment area,
            // convergence, and then aquitard depth.
            parameters.Add(builder.CreateItem("Effective wetland area", builder.GetXmlEnumAttributeValue(ReportUnitEnum.Ha), wetland.EffectiveArea));
            parameters.Add(builder.CreateItem("Condition", builder.GetXmlEnumAttributeValue(wetland.Condition)));            
            parameters.Add(builder.CreateItem("Wetland type", builder.GetXmlEnumAttributeValue(wetland.Type)));
            parameters.Add(builder.CreateItem("Catchment area", builder.GetXmlEnumAttributeValue(ReportUnitEnum.Ha), wetland.CatchmentArea));
            parameters.Add(builder.CreateItem("Catchment convergence", builder.GetXmlEnumAttributeValue(wetland.CatchmentConvergence)));
            // The shown depth has already gone through GetAquitardDepth, so NotSpecified is
            // reported as OneMetre, which is the value the calculation uses.
            WetlandAquitardEnum depth = GetAquitardDepth(wetland.CatchmentAquitardDepth);
            parameters.Add(builder.CreateItem("Aquitard depth", builder.GetXmlEnumAttributeValue(depth)));                        

            if (wetland.ListOfBlocks.IsNotEmpty())
            {
                ParametersSectionItemReportType blocksPercent = new ParametersSectionItemReportType();
                ParametersSectionReportType subSection = new ParametersSectionReportType() { Title = "Distribution of catchment area between blocks (%)"};
                blocksPercent.Sections.Add(subSection);

                foreach (PercentCatchmentAreaByBlockTypeItem block in wetland.ListOfBlocks)
                {
                    // SingleOrDefault returns null when no farm block has this ID, and that entry
                    // is skipped. It throws if two blocks share the ID.
                    BaseBlock myBlock = farmManager.Blocks.SingleOrDefault(p => p.Block.ID == block.BlockID);
                    if (myBlock != null)
                    {
                        subSection.Add(builder.CreateNamedItem(myBlock.Name, block.Value));
                    }                    
                }
                // The off-farm type closes the subsection after every matched block percentage.
                subSection.Add(builder.CreateItem("Outside farm type", builder.GetXmlEnumAttributeValue(wetland.WetlandOffFarmType)));
            }
            return parameters;
        }

        /// <summary>
        /// Calculates the Nitrogen budget for the supplied wetland.
        /// </summary>
        /// <param name="farmManager"></param>
        /// <param name="wetland"></param>
        /// <returns></returns>
        public static WetLandNutrientBudget Calculate(FarmManagement farmManager, WetlandType wetland)
        {
            // A new budget starts at zero, so the early return below gives an all-zero result.
            WetLandNutrientBudget budget = new WetLandNutrientBudget();
            bool isArtificial = IsArtificial(wetland.Condition);

	        //************************************************
	        // Check to see if the *current* block's Wetland
	        // area and Catchment area are zero.  If either is,
	        // then no wetland functions are modeled.
	        //************************************************
	        if (wetland.ConditionSpecified == false || wetland.EffectiveArea <= 0.0 || wetland.CatchmentArea <= 0)
	        {
		        // budget contains all zero values.
		        return budget;
            }

            double totalCatchmentArea = wetland.CatchmentArea;

            // The dictionary maps each block ID to the percentage of catchment area it supplies.
            // Key 0 holds the off-farm percentage.
            Dictionary<int, double> blockToWetlandRatio = GetBlockToWetlandRatio(farmManager, wetland);
            double fodderCropProportion = GetFodderCropProportion(farmManager, wetland.CatchmentArea, blockToWetlandRatio);

            // mapDictionary ends up holding, for each block ID, the fraction of that block's area
            // that drains to the wetland, capped at 1. Key 0 holds the off-farm fraction. The
            // daily loop uses these fractions to weight the daily block series.
            Dictionary<int, double> mapDictionary = new Dictionary<int, double>();
            mapDictionary.Add(0, 0.0);

            // The accumulators below first collect area-weighted sums. After the block loop they
            // are divided by catchmentArea to become catchment averages.
            MonthDataDouble temperatureTotal = new MonthDataDouble();
            double phreaticSaturatedFlow = 0.0;
            double nitogenIn = 0.0;
            double nitrogenOut = 0.0;
            double catchmentArea = 0.0;
            double overlandFlow = 0.0;
            double saturatedVerticalFluxFromCatchment = 0.0;
            double topographySlope = 0.0;
            double drainedAreaProportion = 0.0;
            double potassiumSaturation = 0.0;
            double drainageClass = 0.0;

            double drainRunoff = 0.0;
            const double hydraulicConductivity = 0.2;

            //Get size of drain area & nitrogen re-circulated
            double areaTotalDrainArea = 0.0;
            double temperatureArea = 0.0;

            //Base Flow (Monthly)
            foreach (BaseBlock block in farmManager.Blocks)
            {
                // Every block gets an entry before it is filtered, so the daily loop can index
                // mapDictionary for any block that IsBlockAllowed passes.
                mapDictionary[block.ID] = 0.0;
                if (IsBlockAllowed(block))
                {
                    // Single throws unless the block has exactly one BlockNutrientBudgetReportType
                    // report.
                    BlockNutrientBudgetReportType report = block.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();

	                //Get temperature from all blocks that will produce waste.
	                if (BlockContributesToTemperatures(block) == true)
	                {
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            temperatureTotal[month] += block.Climate.MonthlyTemperature[month] * block.Area;
                        }
                        temperatureArea += block.Area;
	                }

                    areaTotalDrainArea += block.Area;
                    double useDrainFactor = 0.0;
                    
                    if (block.TypeOfBlock == BlockTypeEnum.Wetland)
                    {
                        useDrainFactor = fodderCropProportion;
                    }
                    else
                    {
                        // Converts the block's percentage into the fraction of its own area that
                        // lies in the catchment. Example: a 50 ha catchment with 40% from a 40 ha
                        // block gives 50*40/100/40 = 0.5, so useArea is 20 ha. Only the
                        // mapDictionary copy is capped at 1; useArea keeps the uncapped factor.
                        useDrainFactor = totalCatchmentArea * blockToWetlandRatio[block.ID] / 100.0 / block.Area;
                        mapDictionary[block.ID] = Math.Min(useDrainFactor, 1.0);
                    }
                    
                    double useArea = block.Area*useDrainFactor;

                    NutrientBudgetWaterLeachingType reportItem = report.Report.NutrientsRemoved.Water;
                    // Leaching and urine nitrogen count as input carried by subsurface water.
                    // Runoff nitrogen counts as the output carried by overland flow. The later
                    // percentages divide these by the matching water flows.
                    nitogenIn         += (reportItem.Leaching.GetValue(NutrientEnum.N) + reportItem.Urine.GetValue(NutrientEnum.N)) * useArea;
                    nitrogenOut       += reportItem.RunOff.GetValue(NutrientEnum.N) * useArea;

                    phreaticSaturatedFlow       += block.Budget.TotalDrainage * useArea;
                    overlandFlow                += block.WaterRunOff * useArea;
                    topographySlope             += (SlopeData.GetSlopeRadians(block.Topography) * useArea);
                    potassiumSaturation         += (GetPotassiumSaturation(block.Soil.ClaySubSoil) * useArea);
                    drainedAreaProportion       += block.GetProportionOfDrainage() * useArea;
                    drainageClass               += (Convert.ToInt32(block.Soil.GetDrainageClass()) * useArea);
                    catchmentArea               += useArea;

                    // Only the days from DaysInYear up to CROP_YEAR_DAYS are summed, so the days
                    // before DaysInYear are left out of drainRunoff.
                    for (Int32 i = Generic.DataConstants.DaysInYear; i < CropYearData.CROP_YEAR_DAYS; i++)
                    {
                        drainRunoff += block.DrainageRunOff[i] * useDrainFactor;
                    }
                }                                 
            }

	        //Get the off farm nitogen concentration
            double offFarmFactor = 0.0;
            // An off-farm share scales the on-farm sums up to the whole catchment. Example: 20%
            // off-farm gives offFarmFactor = 100/(100-20) = 1.25.
            if (blockToWetlandRatio[0] > 0)
	        {
		        mapDictionary[0] = blockToWetlandRatio[0]/ 100.0;
		        offFarmFactor = 100 / (100 - blockToWetlandRatio[0]);
		        topographySlope *= offFarmFactor;
                potassiumSaturation *= offFarmFactor;
                drainedAreaProportion   *= offFarmFactor;
                drainRunoff *= offFarmFactor;
                
                drainageClass *= offFarmFactor;
		        phreaticSaturatedFlow *= offFarmFactor;
		        overlandFlow *= offFarmFactor;
		
                // Off-farm types ordered after MCIArea add a fixed concentration from
                // _offFarmNitrogenConcentration times the off-farm hectares. The other types treat
                // the off-farm land like the farm by scaling the on-farm nitrogen sums.
                if (wetland.WetlandOffFarmType > WetlandOffFarmTypeEnum.MCIArea)
                {
                    nitogenIn += _offFarmNitrogenConcentration[wetland.WetlandOffFarmType] * (totalCatchmentArea * mapDictionary[0]); // gr./m2/d
                    nitrogenOut += _offFarmNitrogenConcentration[wetland.WetlandOffFarmType] * (totalCatchmentArea * mapDictionary[0]); // gr./m2/d
                }
                else
                {
                    nitogenIn *= offFarmFactor;
                    nitrogenOut *= offFarmFactor;
                }
		        // The off-farm hectares are added to the divisor so the averages below cover the
		        // whole catchment.
		        catchmentArea += totalCatchmentArea*mapDictionary[0];
            }

	        //Take an average for nitrogen in etc for the entire catchment.
            temperatureTotal.Divide(temperatureArea > 0.0 ? temperatureArea : areaTotalDrainArea);	
	        topographySlope			/= catchmentArea;
	        potassiumSaturation		/= catchmentArea;
            drainedAreaProportion   /= catchmentArea;


	        nitogenIn				/= catchmentArea;
	        nitrogenOut				/= catchmentArea;
            phreaticSaturatedFlow   /= catchmentArea;

            overlandFlow            /= catchmentArea;
            drainageClass           /= catchmentArea;

	        // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
	        // neighbour, so an average of 2.5 becomes 2 and 3.5 becomes 4.
	        int roundedDrainageClass		= Convert.ToInt32(drainageClass);
            double percentNitrogenIn = 0;
	        double percentNitrogenOut = 0;

	        // The percentages stay 0 when there is no flow, which avoids dividing by zero.
	        if (phreaticSaturatedFlow > 0)
	        {
		        //percent nitogen
		        percentNitrogenIn = nitogenIn /phreaticSaturatedFlow * 100;
	        }
	        if (overlandFlow > 0)
	        {
		        percentNitrogenOut = nitrogenOut / overlandFlow * 100;
	        }

	        // Turn digits into enum class for drainage classification
            DrainageClassEnum drainageClassEnum = DrainageClassEnum.Usedefault;
	        // Averages that round below 1 are clamped to Well and those above 5 to VeryPoor.
	        // Values from 1 to 5 are converted through Utils.GetEnum.
	        if (roundedDrainageClass < 1)
	        {
                drainageClassEnum = DrainageClassEnum.Well;
	        }
	        else if (roundedDrainageClass > 5)
	        {
                drainageClassEnum = DrainageClassEnum.VeryPoor;
	        }
	        else
	        {
                drainageClassEnum = Utils.GetEnum<DrainageClassEnum>(roundedDrainageClass);
	        } // endif	
	
	        //set some default values if the user hasn't supplied anything.
	        if (topographySlope == 0.0)
	        {
		        topographySlope = SlopeData.GetSlopeRadians(SlopeEnum.Flat);
	        }

	        if (potassiumSaturation == 0.0)
	        {
		        // The default uses 20 for the subsoil clay value, which gives 14611*20^-3.4868,
		        // about 0.42.
		        potassiumSaturation += GetPotassiumSaturation(20.0);
	        }	
            // GetPhi returns a percentage, so dividing by 100 gives a fraction. Example: Pond with
            // an index of 2 returns 20, so phi is 0.2.
            double phi = GetPhi(wetland, drainageClassEnum) / 100.0;         
            // Steady saturated flow out is a function of hydraulic gradient and hydraulic conductivity	
	        double hydroConductivity	= potassiumSaturation * topographySlope;

            // Eo - overland flow from the catchment. (Watershed, the whole area.)
	        //HAVE TO DIVIDE BY SQRT OF AREA IN METRES
            double wetlandCatchmentArea = Math.Sqrt(totalCatchmentArea*10000);

	        //HAVE TO DIVIDE THIS BY 2 BECAUSE THE WATERSHED WIDTH IS HALF THE PERIPHERY
	        double wettedWidth		= wetlandCatchmentArea / 2.0;	
            // With NotSpecified defaulted to OneMetre, the table gives 0.5.
            double aquitardValue = _aquitardSoil[GetAquitardDepth(wetland.CatchmentAquitardDepth)];
	        double aquitardHydraulicConductivity	= phi * drainRunoff / 365000.0 * wettedWidth / hydroConductivity;
	
            double saturatedLateralDrainageRateLimited = aquitardValue * wettedWidth * wetlandCatchmentArea;   // 1) - 3)
            double waterFlowLateralDrainageRate_A = 0.0;
            // The convergence factor is used as (1 - convergence). LessThan10Pc maps to 1.0 and so
            // removes surface discharge from the inflow entirely.
            double convergence = _convergence[wetland.CatchmentConvergence];
            // The indexer throws KeyNotFoundException for a condition that is missing from the
            // table. The artificial conditions map to 0, but they take the efficiency branch
            // instead.
            double denitrificationRate = _denitrificationRate[wetland.Condition];

	        double drainageRunOffWet = 0.0;
	        double drainageRunOffWetland = 0.0;
	        double dsaturatedWaterFlow = 0.0;
	        double saturatedWaterFlow = 0.0;
	        double rainfallOnCatchment = 0.0;

            // The next three lines of code ==> The if statement recalculates the flow below the limit if necessary by statring with 
            // the aquitard aquifer and adding catchment horizontal flow. 
            if (aquitardHydraulicConductivity > aquitardValue)
            {
                // Above the aquitard value the conductivity is recomputed with the aquitard value
                // under the square root. The saturated width and the starting storage are then set
                // from it.
                aquitardHydraulicConductivity = Math.Sqrt(phi * drainRunoff / 365000.0 * wettedWidth * aquitardValue / hydroConductivity);
                saturatedVerticalFluxFromCatchment = wettedWidth * (1.0 - (aquitardValue / aquitardHydraulicConductivity));
                waterFlowLateralDrainageRate_A = aquitardValue * wetlandCatchmentArea * (wettedWidth + saturatedVerticalFluxFromCatchment) / 2.0;
            }
            else
            {
                // Below the aquitard value the starting storage is conductivity * width * length /
                // 2, and saturatedVerticalFluxFromCatchment stays 0.
                waterFlowLateralDrainageRate_A = (aquitardHydraulicConductivity * wettedWidth * wetlandCatchmentArea) / 2.0;
            }

            double nitrogenReduction = 0.0; // L52 -> O61
            
            // k is a running day index into the daily block arrays. It keeps counting across
            // months and years, even though the years count downwards.
            Int32 k = 0;
            // The three variables updated near the end of each day (storage, conductivity and
            // saturated width) carry into the next day, so the days must be processed in this
            // order.
            for (Int32 years = CropYearData.CROP_YEARS - 1; years >= YearData.BASE_YEAR; years--)
            {
                foreach( MonthEnum m in MonthEnumEnumerator.GetValues())
                {
                    Int32 daysInMonth = CalendarHelper.DaysInMonth(m);
                    for (Int32 i = 0; i < daysInMonth; i++, k++)
                    {

                        drainageRunOffWet = 0.0;
                        drainageRunOffWetland = 0.0;
                        saturatedWaterFlow = 0.0; // Stead saturated flow out is a function of hydraulic gradient and hydraulic conductivity. 
                        rainfallOnCatchment = 0.0;
                        
                        foreach (BaseBlock block in farmManager.Blocks)
                        {
                            if (IsBlockAllowed(block))
                            {
                                // Each block's daily value is weighted by its area and by its
                                // catchment fraction from mapDictionary. Blocks that
                                // IsBlockAllowed rejects contribute nothing.
                                drainageRunOffWet += block.DrainageRunOff[k]*block.Area*mapDictionary[block.ID];
                                drainageRunOffWetland += block.SurfaceRunOff[k] * block.Area * mapDictionary[block.ID]; 
     		                    rainfallOnCatchment += block.DailyRainFall[k] * block.Area * mapDictionary[block.ID];	
                            }
                        }
                        if (offFarmFactor > 0.0)
                        {
	                        // The same offFarmFactor used for the annual averages extends the
	                        // on-farm daily sums to the whole catchment.
	                        drainageRunOffWet *= offFarmFactor;
	                        drainageRunOffWetland *= offFarmFactor;
	                        rainfallOnCatchment	*= offFarmFactor;
                        }
		
	                    // Dividing by total catchment hectares turns the area-weighted sums back
	                    // into per-hectare depths.
	                    drainageRunOffWet /= totalCatchmentArea;
	                    drainageRunOffWetland /= totalCatchmentArea;
	                    rainfallOnCatchment /= totalCatchmentArea;
                        
                        // The branch depends on the conductivity left by the previous day, or by
                        // the initial estimate on the first day. Above the aquitard value, the
                        // outflow is split into a part at the aquitard value and a saturated
                        // excess.
                        if (aquitardHydraulicConductivity > aquitardValue)
                        {
                            // Dsaturated = 1, 2 -> see last page Section 4.5
                            dsaturatedWaterFlow = potassiumSaturation * topographySlope * aquitardValue * wetlandCatchmentArea;
                            saturatedWaterFlow = potassiumSaturation * topographySlope * (aquitardHydraulicConductivity - aquitardValue) * wetlandCatchmentArea;
                        }
                        else
                        {
                            dsaturatedWaterFlow = potassiumSaturation * topographySlope * aquitardHydraulicConductivity * wetlandCatchmentArea;
                            saturatedWaterFlow = 0.0;
                        }

                        // This total outflow is taken out of storage next, before the day's
                        // drainage recharge is added.
                        double totalSaturatedWaterFlow = dsaturatedWaterFlow + saturatedWaterFlow;
       
                        // G28
                        waterFlowLateralDrainageRate_A -= totalSaturatedWaterFlow;
                        // Recharge enters only across the width that is not saturated, wettedWidth
                        // minus saturatedVerticalFluxFromCatchment.
                        waterFlowLateralDrainageRate_A += phi * drainageRunOffWet / 1000.0 * (wettedWidth - saturatedVerticalFluxFromCatchment) * wetlandCatchmentArea;

                        // G29
                        double drainageMargin = 2.0 * saturatedWaterFlow + 2.0 * saturatedVerticalFluxFromCatchment * phi * drainageRunOffWet / 1000.0 * wetlandCatchmentArea + 2.0 * dsaturatedWaterFlow;

                        // G31 - Total dischrage to surface water
                        double potentialTotalDischarge = drainageRunOffWetland / 1000.0 * totalCatchmentArea * 10000.0;

                        // The daily rainfall depth is converted to a volume over the wetland's own
                        // area, using 10000 square metres per hectare.
                        double rainfallOnWetland = rainfallOnCatchment / 1000.0 * wetland.EffectiveArea * 10000.0;

                        // The inflow is the part of surface discharge that convergence does not
                        // take, plus margin drainage from the undrained fraction of the catchment,
                        // plus rain falling on the wetland.
                        double wetlandInflow = (1.0 - convergence) * potentialTotalDischarge + drainageMargin * (1.0 - drainedAreaProportion) + rainfallOnWetland;

                        // Each water source carries its own nitrogen term: rainfall times the
                        // fixed 0.2 constant, surface discharge times the runoff percentage, and
                        // margin drainage times the leaching percentage.
                        double nitrogenSurfaceWaterOut = rainfallOnWetland * hydraulicConductivity + (1.0 - convergence) * potentialTotalDischarge * percentNitrogenOut + drainageMargin * percentNitrogenIn;
                   
                        // 23) Re compute if you are below fc
                        if(waterFlowLateralDrainageRate_A > saturatedLateralDrainageRateLimited / 2.0)
                        {
                            aquitardHydraulicConductivity = aquitardValue / (2 * (1.0 - (waterFlowLateralDrainageRate_A) / saturatedLateralDrainageRateLimited));
                        }
                        else
                        {
                            aquitardHydraulicConductivity = 2.0 * waterFlowLateralDrainageRate_A / wettedWidth / wetlandCatchmentArea;
                        }

                        if (aquitardHydraulicConductivity < aquitardValue)
                        {
                            // Below the aquitard value there is no saturated width, so the next
                            // day's recharge uses the full wettedWidth.
                            saturatedVerticalFluxFromCatchment = 0.0;
                        }
                        else
                        {
                            saturatedVerticalFluxFromCatchment = wettedWidth * (1.0 - (aquitardValue / aquitardHydraulicConductivity) );
                        }
                       
                        
		    	        //Calculate nitrogen removed
			            if (wetlandInflow > 0.0)
                        {   
                            double efficiency = 0.0;
                            if (isArtificial == true)
                            {
                                //Removal_efficiency_eqn
                                efficiency = GetRemovalArtificialEfficency(temperatureTotal[m], wetland.Condition, wetlandInflow, wetland.EffectiveArea);
                                // For artificial wetlands the removal depends on this month's
                                // area-weighted temperature and on the day's inflow per square
                                // metre.
                                nitrogenReduction = nitrogenSurfaceWaterOut * efficiency;
                            }
                            else
                            {
                                efficiency = denitrificationRate;

                                nitrogenReduction = nitrogenSurfaceWaterOut * efficiency;
                                // The cap scales a base rate of 250 by 1.1 per degree away from
                                // 15. Example: at 15 degrees with Good (0.75) it is 0.25*0.75 =
                                // 0.1875 per square metre, which is 1875 for a 1 ha wetland.
                                double nitrogenRemovedCap = 250.0 * Math.Pow(1.1, (temperatureTotal[m] - 15)) / 1000.0 * efficiency;
                                
                                // (Qwet,MAX). Calculated by multiplying the maximum indicative N removal rate by efficiency
                                if (nitrogenReduction > wetland.EffectiveArea * 10000.0 * nitrogenRemovedCap)
			                    {
				                    nitrogenReduction = wetland.EffectiveArea * 10000.0 * nitrogenRemovedCap;
			                    }
                            }

                            // The totals sum every simulated day across all years of the loop,
                            // divided by 1000.
                            budget.NitrogenRemoved += nitrogenReduction / 1000.0;
                            budget.NitrogenLoad += nitrogenSurfaceWaterOut / 1000.0;
                        }
                    }
                }
            }
            // The farm share removes the off-farm percentage. Example: 20% off-farm keeps 0.8 of
            // the removal and of the load.
            budget.FarmNitrogenRemoved = budget.NitrogenRemoved * (1.0 - blockToWetlandRatio[0] / 100.0);
            budget.FarmNitrogenLoad = budget.NitrogenLoad * (1.0 - blockToWetlandRatio[0] / 100.0);
            return budget;
        }

        /// <summary>
        /// Sums the nitrogen that a block's artificial drainage wetland treats, using the block's
        /// own wetland area and condition and its monthly temperature. Only the last crop year is
        /// added to the result.
        /// </summary>
        public static Double GetDrainageNitrogenRemoved(BaseBlock block, Double drainageNitrogenConcentration)
        {
            Double r = 0.0;
            Double totalLitresTile = 0.0;
            Int32 totalDays = 0;
            Int32 drainIndex = 0;
            Double temp = 0.0;

            // drainIndex keeps counting through every year so that it stays aligned with the
            // block's daily DrainageRunOff series. That is why earlier years are still iterated
            // even though they are not summed.
            for (Int32 years = 0; years < CropYearData.CROP_YEARS; years++)
            {
                foreach (MonthEnum m in MonthEnumEnumerator.GetValues())
                {
                    totalDays = CalendarHelper.DaysInMonth(m);
                    for (Int32 days = 0; days < totalDays; days++)
                    {
                        // 1 mm drainage rate is 10,000l/ha/day
                        totalLitresTile = block.Block.Area_ha * 10000.0 * block.DrainageRunOff[drainIndex] / 1000.0; // m3/day
                    
                        // Days with no drainage are skipped, so the efficiency function never
                        // receives zero flow here.
                        if (totalLitresTile > 0.0)
                        {
                            Double areaSoilP = block.Soil.Drainage.ArtificialWetlandArea;
                            ArtificialWetlandConditionEnum artificialCondition = block.Soil.Drainage.ArtificialWetlandCondition;
                            temp = block.Climate.MonthlyTemperature[m];

                            Double efficiency = GetRemovalArtificialEfficency(temp, artificialCondition, totalLitresTile, areaSoilP);
                            Double nitrogenTreated = totalLitresTile * drainageNitrogenConcentration * efficiency;
                        
                            // Only the final crop year (CROP_YEARS - 1) contributes, and only when
                            // the treated amount is positive.
                            if (nitrogenTreated > 0.0 && years == CropYearData.CROP_YEARS - 1)
                            {
                                r += nitrogenTreated / 1000.0; // liter to m3
                            }
                        }
                        drainIndex++;
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// These are the three conditions that Calculate sends to the flow-dependent efficiency
        /// instead of the denitrification table.
        /// </summary>
        private static Boolean IsArtificial(WetlandConditionTypeEnum condition )
        {
            return condition == WetlandConditionTypeEnum.Artificial || condition == WetlandConditionTypeEnum.ArtificialWithLowPerformance || condition == WetlandConditionTypeEnum.ArtificialWithHighPerformance;
        }

        /// <summary>
        /// Maps the wetland condition to an artificial type. Any condition other than Artificial or
        /// ArtificialWithLowPerformance becomes Artificialtype3. Calculate only calls this for the
        /// three artificial conditions.
        /// </summary>
        private static Double GetRemovalArtificialEfficency(Double temperature, WetlandConditionTypeEnum wetCondition, Double qWet, Double effectiveArea)
        {
            ArtificialWetlandConditionEnum condition = ArtificialWetlandConditionEnum.Undefined;
            if (wetCondition == WetlandConditionTypeEnum.Artificial)
            {
                condition = ArtificialWetlandConditionEnum.Artificialtype1;
            }
            else if (wetCondition == WetlandConditionTypeEnum.ArtificialWithLowPerformance)
            {
                condition = ArtificialWetlandConditionEnum.Artificialtype2;
            }
            else
            {
                condition = ArtificialWetlandConditionEnum.Artificialtype3;
            }

            return GetRemovalArtificialEfficency(temperature, condition, qWet, effectiveArea);
        }


        // Given the inflow to an Artificial Wetland and water temperature return the efficiency of nitrogen removal.
        // Source: Wet_land_nitrogen_budget.xls AW_Nitrogen_rem_eff
        private static Double GetRemovalArtificialEfficency(Double averageTemperature, ArtificialWetlandConditionEnum wetCondition, Double qWet, Double effectiveArea)
        {
            // Undefined means there is no artificial wetland, so nothing is removed.
            if (wetCondition == ArtificialWetlandConditionEnum.Undefined)
            {
                return 0.0;
            }
            
            Double efficiency = 0.0;
            // q grows exponentially with temperature. At 15 degrees it is 0.0179*e^1.2915, about
            // 0.065.
            Double q = 0.0179 * Math.Exp(0.0861 * averageTemperature);
            if (wetCondition == ArtificialWetlandConditionEnum.Artificialtype1)
            {
                // Each type uses a quadratic in temperature as the exponent. For Artificialtype1
                // at 15 degrees this gives about 0.801.
                efficiency = (-0.00036345 * averageTemperature * averageTemperature - 0.0029189 * averageTemperature + 0.92655);
            }
            else if (wetCondition == ArtificialWetlandConditionEnum.Artificialtype2)
            {
                efficiency = (-0.00031218 * averageTemperature * averageTemperature - 0.0047521 * averageTemperature + 0.92177);
            }
            else // (WetlandConditionTypeEnum.ArtificialWithHighPerformance)
            {
                efficiency = (-0.00023669 * averageTemperature * averageTemperature - 0.007411 * averageTemperature + 0.90961);
            }
            
            //Qwet - Wetland flow at that point
            Double flow = Math.Max(qWet / (effectiveArea * 10000), 0.05);
            if (flow > 0.8)
            {
                flow = 0.8;
            }
            // A lower flow gives a higher efficiency. At 15 degrees with type 1 and a flow of 0.2:
            // 0.065 * 0.2^-0.801 is about 0.065*3.63, or about 0.24.
            return q * Math.Pow(flow, -efficiency);
        }


        /// <summary>
        /// Returns true when the block's drainage has an artificial wetland area above zero or a
        /// condition other than Undefined.
        /// </summary>
        private static Boolean UseDrainage(BaseBlock block)
        {
            return block.Soil.Drainage.ArtificialWetlandArea > 0.0 || block.Soil.Drainage.ArtificialWetlandCondition != ArtificialWetlandConditionEnum.Undefined;// No artificial drains
        }

        /// <summary>
        /// Calculates the % of catchment area that passes through each block in the farm.
        /// And the percentage of catchment area that derives water from surface runoff.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="wetland"></param>
        /// <returns></returns>
        private static Dictionary<Int32, Double> GetBlockToWetlandRatio(FarmManagement manager, WetlandType wetland)
        {
            // A positive sum of listed block percentages selects the user-supplied breakdown.
            // Otherwise the breakdown is derived from the undrained block areas.
            Double breakup = wetland.ListOfBlocks.Sum(p => p.Value);
            Dictionary<Int32, Double> result = new Dictionary<Int32, Double>();
            // Key 0 is taken by the off-farm share, so a block with ID 0 or a repeated block ID
            // would make the later Add calls throw.
            result.Add(0, 0);
            // Break up area is not zero means retrieve block info from wetland
            if (breakup > 0)
            {
                if (wetland.OffFarmCatchmentArea.Equals(0.0))
                {
                    // Without an explicit off-farm value, the remainder to 100 is used. Example:
                    // blocks listed at 30% and 50% leave 20% off-farm.
                    result[0] = 100 - wetland.ListOfBlocks.Sum(p => p.Value);
                }
                else
                {
                    result[0] = wetland.OffFarmCatchmentArea;
                }

                // Listed percentages that add up to more than 100 would give a negative remainder,
                // so it is clamped to 0.
                if (result[0] < 0)
                {
                    result[0] = 0;
                }

                foreach (BaseBlock block in manager.Blocks)
                {
                    breakup = 0.0;
                    foreach (PercentCatchmentAreaByBlockTypeItem item in wetland.ListOfBlocks)
                    {
                        if (item.BlockID == block.ID)
                        {
                            breakup = item.Value;
                            break;
                        }
                    }
                    // Every farm block gets an entry, with 0 for blocks that are not listed. Later
                    // lookups by block ID therefore always find a key.
                    result.Add(block.ID, breakup);
                }
            }
            // Calculate overland flow eg intensive farm block... 
            // Formula (Area not connect to drain * (1-proportion of drainage)) / total Area
            else
            {
                Double sumOfArea;
                Double blockArea = 0.0;
                Double percentOfDrainage = 0.0;
                breakup = 0.0;
                foreach (BaseBlock block in manager.Blocks)
                {
                    // House and wetland blocks contribute no area to the derived breakdown.
                    if (block.TypeOfBlock == BlockTypeEnum.House || block.TypeOfBlock == BlockTypeEnum.Wetland)
                    {
                        blockArea = 0.0;
                    }
                    else if (block.Soil.Drainage.DrainageMethod != DrainageMethodEnum.None)
                    {
                        // Try to determine how much of the block is not connected to drainage.
                        percentOfDrainage = block.GetProportionOfDrainage();
                        // Only the part of a drained block that is not drained counts. Example: 20
                        // ha with a drained proportion of 0.5 counts as 10 ha.
                        blockArea = (1 - percentOfDrainage) * block.Area;
                    }
                    else
                    {
                        blockArea = block.Area;
                    }
                    breakup += blockArea;
                    result.Add(block.ID, blockArea);
                }
                sumOfArea = breakup;
                if (sumOfArea > 0)
                {
                    foreach (BaseBlock block in manager.Blocks)
                    {
                        // The areas are normalised to percentages. Example: 10 ha and 10 ha give
                        // 50% each. The off-farm share stays 0 in this branch.
                        result[block.ID] = (result[block.ID] / sumOfArea) * 100;
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns true for Pastoral and Wetland blocks. Calculate only asks this for blocks that
        /// IsBlockAllowed has already passed.
        /// </summary>
        private static Boolean BlockContributesToTemperatures(BaseBlock block)
        {
            return block.TypeOfBlock == BlockTypeEnum.Pastoral || block.TypeOfBlock == BlockTypeEnum.Pastoral ||
                        block.TypeOfBlock == BlockTypeEnum.Pastoral || block.TypeOfBlock == BlockTypeEnum.Pastoral ||
                        block.TypeOfBlock == BlockTypeEnum.Wetland;
        }

        /// <summary>
        /// House and wetland blocks are left out of every catchment sum in Calculate.
        /// </summary>
        private static Boolean IsBlockAllowed(BaseBlock baseBlock)
        {
            return baseBlock.TypeOfBlock != BlockTypeEnum.House && baseBlock.TypeOfBlock != BlockTypeEnum.Wetland;
        }

        private static Double GetPhi(WetlandType wetland, DrainageClassEnum drainageClass)
        {
            // The wetland-to-catchment area ratio selects a column from 0 to 4. Example: 3 ha in
            // 100 ha is 0.03, which gives index 2.
            Double areaProportion = wetland.EffectiveArea / wetland.CatchmentArea;
            Int32 areaIndex = 0;
            if (areaProportion > 0.06)
            {
                areaIndex = 4;
            }
            else if (areaProportion > 0.04)
            {
                areaIndex = 3;
            }
            else if (areaProportion > 0.02)
            {
                areaIndex = 2;
            }
            else if (areaProportion > 0.01)
            {
                areaIndex = 1;
            }
            else
            {
                areaIndex = 0;
            }

            // Without a wetland type, the value comes from the drainage class and aquitard depth.
            // Otherwise it comes from the wetland type and the area index.
            if (wetland.Type == WetlandTypeEnum.NotSpecified)
            {
                return GetReEmerges(drainageClass, GetAquitardDepth(wetland.CatchmentAquitardDepth));
            }
            else
            {
                return GetReEmerges(wetland.Type, areaIndex);
            }
        }

        /// <summary>
        /// NotSpecified defaults to OneMetre, so that every lookup keyed by depth finds a table
        /// entry.
        /// </summary>
        private static WetlandAquitardEnum GetAquitardDepth(WetlandAquitardEnum aquitardDepth)
        {
            if (aquitardDepth == WetlandAquitardEnum.NotSpecified)
            {
                return WetlandAquitardEnum.OneMetre;
            }
            return aquitardDepth;
        }

        /// <summary>
        /// This is a power law that falls steeply as the subsoil clay value rises. A value of 20
        /// gives about 0.42.
        /// </summary>
        private static Double GetPotassiumSaturation(Double subSoilClay)
        {
            return 14611 * Math.Pow(subSoilClay, -3.4868);
        }

        /// <summary>
        /// The percentage rises with the area index. A type outside the four listed returns 0,
        /// which makes phi 0.
        /// </summary>
        private static Double GetReEmerges(WetlandTypeEnum wetlandType, Int32 typeIndex)
        {
            switch (wetlandType)
            {
                case WetlandTypeEnum.Pond:
                    return new[] { 5.0, 15.0, 20.0, 25, 30.0 }[typeIndex];
                case WetlandTypeEnum.Reed:
                    return new[] { 3.0, 10.0, 15.0, 20, 25.0 }[typeIndex];
                case WetlandTypeEnum.Wet:
                    return new[] { 2.0, 3.0, 5.0, 10.0, 15.0 }[typeIndex];
                case WetlandTypeEnum.Bog:
                    return new[] { 1.0, 2.0, 3.0, 5.0, 10.0 }[typeIndex];
                 default:
                    return 0;
            }
        }

        private static Double GetReEmerges(DrainageClassEnum drainageClass, WetlandAquitardEnum depth)
        {
            // The array position is the enum's integer value of the depth, so the six entries per
            // row follow the order of that enum.
            int i = (int)depth;
            switch (drainageClass)
            {
                case DrainageClassEnum.Well:
                    return new[] { 1.0, 10.0, 5.0, 3.0, 1.0, 1.0 }[i];
                case DrainageClassEnum.Moderatelywell:
                    return new[] { 3.0, 15.0, 10.0, 5.0, 3.0, 3.0 }[i];
                case DrainageClassEnum.Imperfect:
                    return new[] { 5.0, 20.0, 15.0, 10.0, 5.0, 3.0 }[i];
                case DrainageClassEnum.Poor:
                    return new[] { 10.0, 25.0, 20.0, 15.0, 10.0, 5.0 }[i];
                case DrainageClassEnum.VeryPoor:
                    return new[] { 15.0, 30.0, 25.0, 20.0, 15.0, 10.0 }[i];
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Calculate the percentage of catchment that is fodder crop.
        /// </summary>
        /// <param name="farmManager"></param>
        /// <param name="wetlandCatchmentArea"></param>
        /// <param name="blockToWetlandRatio"></param>
        /// <returns></returns>
        private static Double GetFodderCropProportion(FarmManagement farmManager, Int32 wetlandCatchmentArea, Dictionary<Int32, Double> blockToWetlandRatio)
        {
            // l collects the catchment hectares attributed to blocks that have a fodder crop
            // rotating through them. totalFarmArea collects those blocks' own areas.
            Double r = 0.0;
            Double l = 0.0;
            Double totalFarmArea = 0.0;

            foreach (BaseBlock block in farmManager.Blocks)
            {
                if (block.FodderCropRotatesThrough == true)
                {
                    // Every block ID is present in the ratio dictionary, because both branches of
                    // GetBlockToWetlandRatio add every block.
                    l += wetlandCatchmentArea * blockToWetlandRatio[block.ID] / 100.0;
                    totalFarmArea += block.Area;
                }
            }
            if (totalFarmArea > 0.0)
            {
                // The proportion is capped at 1. Example: 12 ha of catchment from 30 ha of fodder
                // blocks gives 0.4. It stays 0 when no block rotates a fodder crop.
                r = l / totalFarmArea;
                r = Math.Min(1.0, r);
            }
            return r;
        }

        /// <summary>
        /// These concentrations are used only for off-farm types ordered after MCIArea. They are
        /// multiplied by the off-farm hectares of catchment.
        /// </summary>
        static readonly Dictionary<WetlandOffFarmTypeEnum, Double> _offFarmNitrogenConcentration = new Dictionary<WetlandOffFarmTypeEnum, Double>
        {
            { WetlandOffFarmTypeEnum.FarmArea, 0 },
            { WetlandOffFarmTypeEnum.MCIArea, 0 },
            { WetlandOffFarmTypeEnum.WaterArea , 40.0 },     
            { WetlandOffFarmTypeEnum.Lifestyle , 30.0 } ,
            { WetlandOffFarmTypeEnum.Urban , 20.0 } ,
            { WetlandOffFarmTypeEnum.PassThrough, 04.0 }
        };

        /// <summary>
        /// These are aquitard values by depth, and they feed both the limiting storage and the
        /// conductivity threshold in Calculate.
        /// </summary>
        static readonly Dictionary<WetlandAquitardEnum, Double> _aquitardSoil = new Dictionary<WetlandAquitardEnum, Double>
        {
            { WetlandAquitardEnum.Zero , 3.5 } ,
            { WetlandAquitardEnum.OneMetre ,     0.5 } ,
            { WetlandAquitardEnum.TwoMetres ,   1.5 } ,
            { WetlandAquitardEnum.ThreeMetres , 2.5 } ,
            { WetlandAquitardEnum.FourMetres , 4.0 } ,
            { WetlandAquitardEnum.FiveMetres , 7.0 }
        };

        
        // Taken from Reference_input.xlsm C8
        static readonly Dictionary<WetlandConvergenceEnum, Double> _convergence = new Dictionary<WetlandConvergenceEnum, Double>
        {
            { WetlandConvergenceEnum.LessThan10Pc, 1.00 } ,
            { WetlandConvergenceEnum.Between10TO20pc,     0.75 } ,
            { WetlandConvergenceEnum.Between20TO50pc,   0.50 } ,
            { WetlandConvergenceEnum.Between50TO100pC,   0.35 } ,
            { WetlandConvergenceEnum.GreaterThan100pC,   0.20 }
        };

        /// <summary>
        /// These are fixed removal fractions for natural wetlands, used together with the
        /// temperature-scaled cap.
        /// </summary>
        static readonly Dictionary<WetlandConditionTypeEnum, Double> _denitrificationRate = new Dictionary<WetlandConditionTypeEnum, Double>
        {
            { WetlandConditionTypeEnum.Excellent, 0.9 } ,
            { WetlandConditionTypeEnum.Good,  0.75 } ,
		    { WetlandConditionTypeEnum.Moderate  , 0.50} ,
		    { WetlandConditionTypeEnum.Low , 0.20 } ,
            { WetlandConditionTypeEnum.VeryLow, 0.1 } ,
            { WetlandConditionTypeEnum.ArtificialWithLowPerformance, 0.0} ,
            { WetlandConditionTypeEnum.ArtificialWithHighPerformance, 0.0},
            { WetlandConditionTypeEnum.Artificial, 0.0}
        };
    }
}
