using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// Despite its name, this returns true when any capital input is set, not just implements:
        /// any count, length, area or horsepower above zero, or either the electric-fence or
        /// reticulation flag.
        /// </summary>
        private bool TractorPoweredImplementsUsed()
        {
            bool returnValue = false;
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorCount > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorHorsePower > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.LightTruckCount > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TwoWheelerMotorBikeCount > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.FourWheelerMotorBikeCount > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.HeavyTruckWeight > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.DairyShedNumberOfCups > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBuildingFloorArea > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalTrackRaceLength > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBoundaryFenceLength > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalInternalFenceLength > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.InternalElectricFence ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.PaddockCount > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalOpenDrainLength > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalPipeArea > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalMoleDrainArea > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalHumpHollowArea > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.WaterReticulated ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Mower > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.ForageHarvester > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.SilageWagon > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.BaleFeeder > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.FontEndLoader > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.FertiliserSpreader > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Sprayer > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.HayRake > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.HayBaler > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Plough > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Discs > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Cultivator > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Harrows > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Roller > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Drill > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Trailer > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.PostRammer > 0 ||
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.GraderBlade > 0)
            {
                returnValue = true;
            }

            return returnValue;
        }

        private void CapitalInput()
        {

            //'*********  Tractors  *********
            //'COde(v55): Tier2 tractor mass = 189.97(+-95.46)* Etx + 40.77 (+-7.47) * horsepower
            //'Note: Article Data/ Unit in 'kg(kg of fuel, but Etx of NZ grid electricity)/lifetime(hour)'
            //'Emission_tractor (kg CO2-e/h) = (189.97 kg(+-95.46) * Etx (kg CO2-e/kg) + 40.77(+-7.47)kg * horsepower) * 12.8 / 15           
            //'Energy_tractor (kWh/h) = (189.97 kg(+-95.46) * Etx (kg CO2-e/kg) + 40.77(+-7.47) kg * horsepower) * 160 / 15
            //'Emission_tractor (kg CO2-e/year) = Emission_tractor (kg CO2-e/h) * 250 working days * 12 hours per day * tractor_number

            double fenceLength = 0;
            double internalFenceLength = 0;

            // Only the horsepower is entered for the fleet; the tractor count multiplies only the
            // 189.97 term. Example: 2 tractors and 100 hp give 379.94 + 4077 = 4456.94.
            double tractorInput =  //'we used weight rather than mass in VBA before, but the output is mass, so we replace the 'weight' by 'mass'
                        _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorCount
                            * 189.97 + 40.77 * _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorHorsePower;


            //'Emission = tractorInput * EFT * 12.8 / 15
            _capitalCO2In = tractorInput * 12.8 / 15;

            //'Energy = tractorInput * 160 / 15
            _capitalEnergyIn = tractorInput * 160 / 15;

            //'*********  Trucks  *********
            //'Heavy and light trucks, we assume the Average Range (average of central and eastern range) fossil-fuel consumption rates of 1400 kg/year, 
            //'assuming a 1400 kg and 1000 mile rating (based on the rating used by (Walling & Vaneeckhaute, 2020)).

            //'Emission_trucks (CO2-e/year) = fossil-fuel consumption (kg/year) * Etx * 12.8 / 15
            _capitalCO2In += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.LightTruckCount * 1400 * 12.8 / 15;

            //'Energy_trucks (kWh/year) = fossil-fuel consumption (kg/year) * 160 / 15
            _capitalEnergyIn += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.LightTruckCount * 1400 * 160 / 15;

            //'*********  Motorbikes  *********
            //'Emission_motorbikes (CO2-e)= fossil-fuel consumption (kg/year) * Etx * 12.8 / 10
            _capitalCO2In += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TwoWheelerMotorBikeCount * 90 * 12.8 / 10;
            // Motorbikes are spread over 10 rather than 15. Example: one four-wheeler gives 190 *
            // 12.8 / 10 = 243.2 kg CO2-e and 190 * 160 / 10 = 3040 kWh.
            _capitalCO2In += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.FourWheelerMotorBikeCount * 190 * 12.8 / 10;

            //'Energy_motorbikes (kWh) = fossil-fuel consumption (kg/year) * (10*15/3.3) (kWh/kg)
            _capitalEnergyIn += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TwoWheelerMotorBikeCount * 90 * 160 / 10;
            _capitalEnergyIn += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.FourWheelerMotorBikeCount * 190 * 160 / 10;

            //'*********  Heavy truck (used by stock manager and WFMF manager)  *********
            //'Emission_HeavyTruckWeight (kg CO2-e/trip)=HeavyTruckWeightInput (trip-3tonnes/week) * Etx * 12.8 / 15
            //'assume the heavy truck moves 3 tonnes each trip 

            //'Energy_HeavyTruckWeight (kWh/trip) = HeavyTruckWeightInput (trip-3tonnes/week) * 160/15
            //'HeavyTruckWeight (kWh) = HeavyTruckWeight (kg/trip) * 160 / 15
            _capitalCO2In += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.HeavyTruckWeight * 12.8 / 15;
            _capitalEnergyIn += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.HeavyTruckWeight * 160 / 15;


            //'*********  Tractor Powered Implements  Emission ************
            double mass = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Mower * _tractorPoweredImplementMass["Mower"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.ForageHarvester * _tractorPoweredImplementMass["ForageHarvester"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.SilageWagon * _tractorPoweredImplementMass["SilageWagon"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.BaleFeeder * _tractorPoweredImplementMass["BaleFeeder"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.FontEndLoader * _tractorPoweredImplementMass["FrontEndLoader"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.FertiliserSpreader * _tractorPoweredImplementMass["FertiliserSpreader"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Sprayer * _tractorPoweredImplementMass["Sprayer"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.HayRake * _tractorPoweredImplementMass["HayRake"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.HayBaler * _tractorPoweredImplementMass["HayBaler"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Plough * _tractorPoweredImplementMass["Plough"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Discs * _tractorPoweredImplementMass["Discs"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Cultivator * _tractorPoweredImplementMass["Cultivator"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Harrows * _tractorPoweredImplementMass["Harrows"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Roller * _tractorPoweredImplementMass["Roller"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Drill * _tractorPoweredImplementMass["Drill"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.Trailer * _tractorPoweredImplementMass["Trailer"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.PostRammer * _tractorPoweredImplementMass["PostRammer"] +
                _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TractorPoweredImplements.GraderBlade * _tractorPoweredImplementMass["GraderBlade"];
            // Implements use 7.2 and 80 over 20 in place of the vehicle factors. Every key must
            // exist in _tractorPoweredImplementMass, or a KeyNotFoundException is thrown. The
            // FontEndLoader property reads the "FrontEndLoader" key.
            _capitalCO2In += mass * 7.2 / 20;

            //'*********  Tractor Powered Implements  Energy ************
            _capitalEnergyIn += mass * 80 / 20;

            //'*********  Milking machine and appurtenance emissions and energy input *********
            //'(Yusuf Chang 2012)
            TalbeVio.Enterprise.Dairy.DairyEnterprise dairy = _farmManager.Enterprises.OfType<DairyEnterprise>().SingleOrDefault();
            // SingleOrDefault throws if more than one dairy enterprise exists. Milking plant
            // counts only when that enterprise has stock units.
            if (dairy != null)
            {
                if (dairy.RSU > 0)
                {
                    // Example: 20 cups give (484 + 293) * 1000 / 20 = 38850 kWh, and 10% of that,
                    // 3885, as CO2.
                    double milkingEnergy = (24.2 * _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.DairyShedNumberOfCups + 293) * 1000 / 20; // change 16.22 to 24.2, sufficient for supplementary feeding
                    _capitalEnergyIn += milkingEnergy;
                    _capitalCO2In += milkingEnergy * 0.1;
                }
            }

            //'***** Building Emissions and Energy Input
            //'Emission from electricity input * Electricity EFs + ...
            //'Emission from timber input * timber EFs + ...
            //'Emission from steel input * steel EFs + ...
            //'Emission from concrete input * concrete EFs + ...
            //'Emission from plastic input * plastic EFs + ...
            //'Emission from diesel input * diesel EFs

            //'Energy input in the building construction = Electricity input + energy input embedded in the Timer + Steels + Concrete + Plastic + Diesel
            //'Embodied energy for building construction = 594 (or 293) per m2
            //'Review of embodied energy- pdf 2 australian commercial buildings
            _capitalCO2In += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBuildingFloorArea * 59 / 30; //'assume house is the main building
            // Example: 300 m2 of floor gives 300 * 59 / 30 = 590 CO2 and 300 * 590 / 30 = 5900
            // energy.
            _capitalEnergyIn += _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBuildingFloorArea * 590 / 30; //'assume house is the main building

            //'***** Race Emissions and Energy
            //'Emission from race = Emission from concrete input * concrete EFs + Emission from diesel input * diesel EFs

            //'Energy input in the race = diesel input + Embodied energy in concrete
            //'Emission from concrete input = concrete input * embedded carbon in concrete
            double raceLength = 0;
            // A race length of exactly zero means none was entered, so an estimate from pastoral
            // area and paddock count is used instead.
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalTrackRaceLength == 0)
            {
                raceLength = GetRaceLength(_farmManager.AreaOfPastoral, _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.PaddockCount);
            }
            else
            {
                raceLength = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalTrackRaceLength;
            }
            //'concrete input = 1000 * 60mm * 4% * race length (m)
            _capitalCO2In += raceLength * 1000 * 75 / 30 * 0.09;
            // Per unit of race length this adds 1000 * 75 / 30 * 0.09 = 225 CO2 and 1000 * 7.5 /
            // 30 = 250 energy.
            _capitalEnergyIn += raceLength * 1000 * 7.5 / 30;

            //'***** Fencing Emissions and Energy Input on boundary
            //'Emission from fencing on boundary= Emission from steel input * steel EFs + ...
            //'Emission from timber input * timber EFs

            //'Energy Input = (Steels used as steel droppers + Electricity Used to produce barb wire) + Allonised Steel Dropers for total Fence Length per km + 'energy cost of timber

            //'Emission from Steel dropper (embedded carbon)= Amount of Steel dropper for fencing * EF of Steel
            //'Emission from Electricity of producing Barb wire =  Amount of barbed wire (kg) * EF of Electricity (kg CO2-e to kg   )
            //'Round(0.7  ha0.5

            //'Emission from the fence length
            //'Steel use per 1 hm of fence = 930.25 kg= 22 (for a post No 1 6m long/hm) +115.5 (for 23 No 2 3m long strainer/hm) + 793 (for 529 No 3 4m long batten /hm) So steels per km of fencing = (22  . 25  ) (+ 115.5 + 793) = 930.25
            //'100 km of fencing will use 930.25*100 = 93,025kg to make these = 93025 kg 
            //'Carbon emission rate of coil steel dropper =20 kg CO2-e/ kg
            //'so 93025 * 20 
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBoundaryFenceLength == 0)
            {
                // A boundary length of zero means none was entered, so it is estimated from the
                // pastoral area.
                fenceLength = GetboundaryFenceLength(_farmManager.AreaOfPastoral);
            }
            else
            {
                fenceLength = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalBoundaryFenceLength;
            }
            // Each unit of fence length gives 1000 * 20 / 25 = 800.
            double fenceEmission = (fenceLength * 1000) * 20 / 25; //'This has been changed to 20 from 22 on 5 Nov 2017

            double totalStockUnits = _farmManager.Enterprises.GetTotalStockUnits(); //'Automatically double steels if deers 
            if (totalStockUnits > 0) //Typically only a little escape fence used
            {
                DeerEnterprise deer = _farmManager.Enterprises.OfType<DeerEnterprise>().SingleOrDefault();
                // Deer add 30% of the fence figure, scaled by deer's share of stock units.
                // Example: 500 of 1000 stock units adds 15%.
                if (deer != null)
                    fenceEmission += (fenceEmission * 0.3 * deer.RSU / totalStockUnits);
            }

            //'to include the transport emissions as well
            _capitalCO2In += fenceEmission * 0.09; //'Transport (9%) accounted for 

            // Only 9% of the fence figure goes to CO2, while the full figure is added as energy.
            _capitalEnergyIn += fenceEmission;


            //'***** Fencing Emissions and Energy Input internal
            //'Emission for fencing on internal = Steel input * Steel EFs + ...

            //'Energy Input = (Steels used as steel droppers + Electricity Used to produce barb wire) + Allonised Steel Dropers for total Fence Length per km + 'energy cost of timber

            //Total Fence length in metres
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalInternalFenceLength == 0)
            {
                // This estimate takes the race length worked out above, whether entered or
                // estimated, so the race step must run before this one.
                internalFenceLength = GetInternalFencelength(raceLength: raceLength, farmArea: _farmManager.AreaOfPastoral, paddocks: _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.PaddockCount);
            }
            else
            {
                internalFenceLength = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.TotalInternalFenceLength;
            }

            //'Electrifed Fencing Internal
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.InternalElectricFence)
            {
                // Electric internal fencing uses 4.5 instead of 20 per unit length and gets no
                // deer uplift.
                fenceEmission = (internalFenceLength * 1000) * 4.5 / 25; //'1 km requires 7 No 9 gauge galvanised wire
            }
            //'Non electrifed Fencing
            else
            {
                fenceEmission = (internalFenceLength * 1000) * 20 / 25; //'note that even includes tynamesh fencing
                if (totalStockUnits > 0)
                {
                    DeerEnterprise deer = _farmManager.Enterprises.OfType<DeerEnterprise>().SingleOrDefault();
                    if (deer != null) //Typically only a little escape fence used
                        fenceEmission += (fenceEmission * 0.3 * deer.RSU / totalStockUnits);
                }
            }

            //'to include the transport emissions as well
            _capitalCO2In += fenceEmission * 0.09; //' Transport (9%) accounted for 
            _capitalEnergyIn += fenceEmission;

            //'*************** Energy Input from Water Supply Region ST
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.WaterReticulated)
            {
                //'Energy cost for reticulation = 1- 3 kW/ha
                _capitalEnergyIn += _farmManager.AreaOfPastoral * 2.1 * 1000 / 30;
                //'Emission from reticulation Emission = Energy_Input * WaterPumpGridEFactor
                _capitalCO2In += _farmManager.AreaOfPastoral * 150 / 30;
            }

            //'***** open drain emissions and energy input
            //'Emission from open drain = Emission from concrete input * concrete EFs + Emission from diesel input * diesel EFs
            TalbeVio.Schema.GHGFootprintFarmCapitalType ghgFootprintFarmCapitalType = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital;

            //'OD lasts 50 years
            _capitalCO2In += ghgFootprintFarmCapitalType.TotalOpenDrainLength * 50 * 0.08 / 50;

            _capitalEnergyIn += ghgFootprintFarmCapitalType.TotalOpenDrainLength * 50 / 50;

            //'***** pipe drain emissions and energy input
            //'Emission from pipe drain = concrete input * concrete EFs + Emission from diesel input * diesel EFs
            _capitalCO2In += ghgFootprintFarmCapitalType.TotalPipeArea * 40 * 1000 * 0.08 / 30;

            //'energy is 740kWh/ha for pipe installation
            //'Mowat, D., Sinclair, R., & Smith, I. (1985). Pastoral drainage manual - Theory, practice, economics. Palmerston North, New Zealand: Farm Advisory Services.
            //'Spekkens, L. (2016). Economic analysis of agricultural drainage: Atheoretical and applied perspective (Doctoral thesis). University of Manitoba, Winnepeg, Canada.
            //' Using 100mm pipes, approximately 35m is required per hectare at 6m spacings with an installation cost of $482 per hectare including excavator hire rate of $150/hour and ute hire at $45/day ($56.19 per hectare), an installation rate of 200m/day (85m3/day excavator work given 50% efficiency and a bucket size of 0.85m3) and a rock breaker at $620/day ($867.32 per hectare) if an excavator is not used.
            _capitalEnergyIn += ghgFootprintFarmCapitalType.TotalPipeArea * 40 * 1000 / 30;

            //'***** mold board emissions and energy input
            //'Emission from mold board = concrete input * concrete EFs + Emission from diesel input * diesel EFs + concrete input * 
            _capitalCO2In += ghgFootprintFarmCapitalType.TotalMoleDrainArea * 16 * 1000 * 0.08 / 30
                + ghgFootprintFarmCapitalType.TotalMoleDrainArea * 1.7 * 1000 * 0.08 / 5;

            _capitalEnergyIn += ghgFootprintFarmCapitalType.TotalMoleDrainArea * 16 * 1000 / 30 + ghgFootprintFarmCapitalType.TotalMoleDrainArea * 1.7 * 1000 / 5;

            //'***** hump hollow emissions and energy
            _capitalCO2In += ghgFootprintFarmCapitalType.TotalHumpHollowArea * 25 * 1000 * 0.08 / 50;

            _capitalEnergyIn += ghgFootprintFarmCapitalType.TotalHumpHollowArea * 25 * 1000 / 50;
        }

        /// <summary>
        /// This uses _farmManager.AreaOfPastoral rather than the farmArea parameter. The only
        /// caller passes that same value. A farmArea of zero makes paddocks / farmArea infinite or
        /// NaN. Example: 100 ha with 50 paddocks gives 0.0494 * 100 * 0.5^0.58 ≈ 0.0494 * 100 *
        /// 0.669 ≈ 3.3.
        /// </summary>
        private double GetRaceLength(double farmArea, int paddocks)
        {
            return (0.0494 * _farmManager.AreaOfPastoral * Math.Pow(paddocks / farmArea, 0.58)).Round(1);
        }

        private double GetboundaryFenceLength(double farmArea)
        {
            // Example: 100 ha gives 0.7 * 10 = 7.0.
            return (0.7 * Math.Pow(farmArea, 0.5)).Round(1);
        }

        private double GetInternalFencelength(double raceLength, double farmArea, int paddocks)
        {
            double internalFenceLength = 0;
            if (raceLength > 0)
            {
                // The natural log of the race length is taken only when the race length is above
                // zero, because Log(0) is negative infinity. Example: 100 ha, 50 paddocks and a
                // race of 3.3 give 100 * (0.0910 + 0.211 * 0.7071 + 0.244 * 1.194 / 100) ≈ 100 *
                // 0.2431 ≈ 24.3.
                internalFenceLength = farmArea * (0.0910 + 0.211 * Math.Sqrt(paddocks / farmArea) + 0.244 * Math.Log(raceLength) / farmArea);
            }
            else
            {
                internalFenceLength = farmArea * (0.0910 + 0.211 * Math.Sqrt(paddocks / farmArea));
            }
            return (internalFenceLength).Round(1);

        }

        /// <summary>
        /// This is a fixed annual figure in kWh and does not depend on herd size.
        /// </summary>
        private double CapitalGoatMilkingEnergy()
        {
            //'The following energy for milking goats was obtained from the Harper Adams project 2018
            double goatDairyDemand = 21845;//'kWh

            return goatDairyDemand;

        }

        #region Set Block and Scenario GHG Sources

        /// <summary>
        /// The first pass writes each block's raw source shares by block type. The second pass
        /// scales every block so its shares sum to 1. A block whose shares sum to zero is left all
        /// zero. Block types not listed here are not touched.
        /// </summary>
        private void SetBlockGhGSource()
        {

            foreach (BaseBlock block in _farmManager.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.FruitCrop)
                {
                    block.GreenhouseGasEmissions.Source[GhGSourceEnum.Hort] = 1; //Set to 100% Hort (from to Sustainable Winegrowing NZ)
                }
                else if (block.TypeOfBlock == BlockTypeEnum.Cropping || block.TypeOfBlock == BlockTypeEnum.Fodder)
                {
                    // This cast assumes every Cropping or ForageCrop block is a CropBlock. Any
                    // other type throws InvalidCastException.
                    var block2 = (CropBlock)block;
                    foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        block.GreenhouseGasEmissions.Source[source] =
                            block2.CropManager.YieldEmissionsGHG.GhGSource[source];
                    }
                }
                else if (block.TypeOfBlock == BlockTypeEnum.CutAndCarry) //--Emission and energy of supplement block come from supplement consumed
                {
                    // Passing zero pasture leaves proportionSupp at 1, so a supplement block's
                    // sources come wholly from its supplement.
                    SetBlockGhGSourcePastureSupplements(block, 0);
                }
                else if (block.TypeOfBlock == BlockTypeEnum.Pastoral) //--Emission and energy of pasture block come from pasture consumption and supplement consumed by the enterprises
                {
                    SetBlockGhGSourcePastureSupplements(block, block.DryMatterPastureProduction);
                }
            }


            double allSource = 0;

            foreach (BaseBlock block in _farmManager.Blocks)
            {
                allSource = block.GreenhouseGasEmissions.Source.Sum(p => p.Value);
                if (allSource > 0)
                {
                    foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        block.GreenhouseGasEmissions.Source[source] = block.GreenhouseGasEmissions.Source[source] / allSource;
                    }
                }
            }
        }


        private void SetBlockGhGSourcePastureSupplements(BaseBlock block, double pastureDryMatter)
        {
            double proportionCredited = 0.0;
            double proportionSupp = 1.0;
            if (pastureDryMatter > 0)
            {
                // This is the share of pasture grown that was not taken off as supplement.
                // Example: 10000 kg grown and 2000 kg removed gives 0.8. An enterprise eating 60%
                // of the pasture is then credited 0.48, and 0.2 is left for supplement.
                proportionCredited = (pastureDryMatter - block.SupplementRemoval.DryMatterRemoved) / pastureDryMatter;
                ////'--Concentrate emission is calculated in many blocks so need to use the pasture that is left

                ////'--Calculate emission and energy from enterprise
                foreach (EnterpriseOnBlock enterpriseOnBlock in block.EnterpriseManager)
                {
                    block.GreenhouseGasEmissions.Source[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterpriseOnBlock.Enterprise)] =
                        block.EnterpriseManager.First(p => p.Enterprise.Id == enterpriseOnBlock.Enterprise.Id).PercentageOfPastureConsumed / 100 * proportionCredited;
                }
                proportionSupp = 1.0 - proportionCredited;
            }


            if (block.SupplementRemoval.DryMatterRemoved > 0)
            {
                // This call overwrites the shared _supplementGhGSource field. It must run
                // immediately before the loop below reads that field, or the loop would see
                // another block's shares.
                SetBlockGhGSourceSupplements(block);
                foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    block.GreenhouseGasEmissions.Source[source] = block.GreenhouseGasEmissions.Source[source] + proportionSupp * _supplementGhGSource[source];
                }
            }
        }


        private void SetBlockGhGSourceSupplements(BaseBlock block)
        {
            double dmTotal = 0;
            var enterpriseDMOnFarm = _farmManager.Enterprises.ToKeyValuePair();
            _supplementGhGSource.Zero();
            if (block.SupplementRemoval.DryMatterRemoved > 0)
            {
                // The denominator is all supplement made on this block: what enterprises consumed
                // directly, plus what went to storage, plus what was exported. A block with no
                // entry in SupplementMadeDryMatterConsumed counts as zero consumed.
                dmTotal = (SupplementMadeDryMatterConsumed.ContainsKey(block) ? SupplementMadeDryMatterConsumed[block].Sum(p => p.Value) : 0) +
                   block.DryMatterToStorage +
                   block.DryMatterExported;

                if (dmTotal > 0)
                {
                    _supplementGhGSource[GhGSourceEnum.Export] = block.DryMatterExported / dmTotal;
                    foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
                    {
                        enterpriseDMOnFarm[enterprise.Id] = enterprise.SupplementConsumed.InShed.FromBlocks.DryMatter +
                      enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatter +
                      enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatter +
                      enterprise.SupplementConsumed.OnBlocks.FromBlocks.DryMatter;
                    }
                }

                if (enterpriseDMOnFarm.Sum(p => p.Value) > 0)
                {
                    foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
                    {
                        // Each enterprise gets its direct share of this block's supplement, plus a
                        // cut of the stored portion in proportion to its on-farm supplement
                        // intake. Example: dmTotal 1000, enterprise consumed 300, storage 200, and
                        // the enterprise eats half of all on-farm supplement; that gives 0.3 + 0.2
                        // * 0.5 = 0.4. Here SupplementMadeDryMatterConsumed[block] is indexed
                        // without a key check, so the block must have an entry once any enterprise
                        // has on-farm supplement.
                        _supplementGhGSource[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] =
                            SupplementMadeDryMatterConsumed[block][enterprise] / dmTotal +
                            block.DryMatterToStorage / dmTotal * enterpriseDMOnFarm[enterprise.Id] / enterpriseDMOnFarm.Sum(p => p.Value);
                    }
                }
            }

        }



        /// <summary>
        /// The farm source share is the area-weighted mean of block shares over the five productive
        /// block types. Example: 60 ha at 1.0 dairy plus 40 ha at 0.5 dairy gives 80 / 100 = 0.8. A
        /// total area of zero gives NaN.
        /// </summary>
        private void SetGhGSourcesFarm()
        {
            double areaTotal = 0;
            _ghgSourceFarm.Zero();
            _ghgSourceArea.Zero();

            Func<BaseBlock, bool> predicateFunc = block => block.TypeOfBlock == BlockTypeEnum.Pastoral ||
                                                           block.TypeOfBlock == BlockTypeEnum.Cropping ||
                                                           block.TypeOfBlock == BlockTypeEnum.CutAndCarry ||
                                                           block.TypeOfBlock == BlockTypeEnum.Fodder ||
                                                           block.TypeOfBlock == BlockTypeEnum.FruitCrop;

            areaTotal = _farmManager.Blocks.Where(predicateFunc).Sum(pT => pT.Area);

            foreach (BaseBlock block in _farmManager.Blocks)
            {
                if (predicateFunc.Invoke(block))
                {
                    foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        _ghgSourceArea[source] += block.Area * block.GreenhouseGasEmissions.Source[source];
                    }
                }
            }
            foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _ghgSourceFarm[source] = _ghgSourceArea[source] / areaTotal;
            }
        }

        /// <summary>
        /// This rescales the livestock enterprises' farm shares so they sum to 1. Example: dairy
        /// 0.6 and beef 0.2 become 0.75 and 0.25. If all the shares are zero, the enterprise
        /// emissions keep their previous values.
        /// </summary>
        private void SetGhGSourcesEnterprise()
        {
            double allSource = 0;
            foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                allSource += _ghgSourceFarm[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)];
            }
            if (allSource > 0)
            {
                foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
                {
                    enterprise.GreenhouseGasEmissions.Emissions = _ghgSourceFarm[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] / allSource;
                }
            }
        }

        /// <summary>
        /// All block plastic shares and the shared supplement field are cleared first. Each pasture
        /// or supplement block is then given its own supplement shares; other blocks keep zero.
        /// </summary>
        private void SetGhGSourcesPlastic()
        {
            foreach (BaseBlock block in _farmManager.Blocks)
            {
                block.GreenhouseGasEmissions.GhGSourcePlastic.Zero();
            }
            _supplementGhGSource.Zero();
            foreach (BaseBlock block in _farmManager.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.CutAndCarry || block.TypeOfBlock == BlockTypeEnum.Pastoral)
                {
                    SetBlockGhGSourceSupplements(block);
                    foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        block.GreenhouseGasEmissions.GhGSourcePlastic[source] = _supplementGhGSource[source];
                    }
                }

            }
        }
        #endregion

        private void SetGhGAreas()
        {
            double areaPastureTotal = 0;
            double areaFlat = 0;
            double areaHard = 0;
            double areaEasy = 0;
            _proportionAreaFlat = 0;
            _proportionAreaHardHill = 0;
            _proportionAreaEasyHill = 0;
            _areaEnterprises = _farmManager.Enterprises.ToKeyValuePair();
            foreach (BaseBlock block in _farmManager.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                {
                    foreach (EnterpriseOnBlock enterpriseOnBlock in block.EnterpriseManager)
                    {
                        _areaEnterprises[enterpriseOnBlock.Enterprise.Id] += block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100;
                    }

                    areaPastureTotal += block.Area;

                    if (block.Topography == SlopeEnum.Easyhill)
                    {
                        areaEasy += block.Area;
                    }
                    else if (block.Topography == SlopeEnum.Steephill)
                    {
                        areaHard += block.Area;
                    }
                }
            }

            // The non-pasture productive blocks are added to the total but to neither hill class.
            // Their area therefore falls into the flat proportion.
            areaPastureTotal += _farmManager.GetBlocksOnFarm(BlockTypeEnum.FruitCrop).Sum(p => p.Area)
                                                + _farmManager.GetBlocksOnFarm(BlockTypeEnum.Fodder).Sum(p => p.Area)
                                                + _farmManager.GetBlocksOnFarm(BlockTypeEnum.CutAndCarry).Sum(p => p.Area)
                                                + _farmManager.GetBlocksOnFarm(BlockTypeEnum.Cropping).Sum(p => p.Area);

            if (areaPastureTotal > 0)
            {
                areaFlat = areaPastureTotal - areaEasy - areaHard; //'any discrepancies between area or percentage consumed will appear in flat hill
                // Hill areas can exceed the total if the inputs disagree, so the flat area is
                // clamped at zero.
                areaFlat = Math.Max(areaFlat, 0);
                _proportionAreaFlat = areaFlat / areaPastureTotal;
                _proportionAreaHardHill = areaHard / areaPastureTotal;
                _proportionAreaEasyHill = areaEasy / areaPastureTotal;
            }
        }


        private void MethaneDung()
        {

            foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                // The product is divided by 1000 to change units.
                enterprise.GreenhouseGasEmissions.MethaneDung = enterprise.DungDepositedDryMatter * enterprise.GreenhouseGasEmissionFactors.MethaneDung / 1000;
            }
        }

    }
}
