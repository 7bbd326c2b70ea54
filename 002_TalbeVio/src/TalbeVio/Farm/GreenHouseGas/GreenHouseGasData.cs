using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Farm.GreenHouseGas
{
  /// <summary>
  /// Holds the emission and energy factors for the farm, falling back to built-in defaults wherever
  /// the supplied factor set leaves a value at zero or below.
  /// </summary>
  internal class GreenHouseGasData
  {
    #region Global Warming Potential

    public double GlobalWarmingPotentialMethane
    {
      get
      {
        // A zero or negative override is taken as "not set", so the default is used and a factor
        // can never be switched off by entering zero.
        return _emissionFactors.GlobalWarmingPotentialMethane <= 0.0
                 ? 21.0
                 : _emissionFactors.GlobalWarmingPotentialMethane;
      }
    }

    public double GlobalWarmingPotentialN2O
    {
      get
      {
        return _emissionFactors.GlobalWarmingPotentialN2O <= 0.0
                 ? 310
                 : _emissionFactors.GlobalWarmingPotentialN2O;
      }
    }

    /// <summary>
    /// The IPCC potentials are kept apart from the ones above so either set can be picked through
    /// GlobalWarmingPotentialOption.
    /// </summary>
    public double GlobalWarmingPotentialIPCCMethane
    {
      get
      {
        return _emissionFactors.GlobalWarmingPotentialIPCCMethane <= 0.0
                 ? 25.0
                 : _emissionFactors.GlobalWarmingPotentialIPCCMethane;
      }
    }

    public double GlobalWarmingPotentialIPCCN20
    {
      get
      {
        return _emissionFactors.GlobalWarmingPotentialIPCCN20 <= 0.0
                 ? 298.0
                 : _emissionFactors.GlobalWarmingPotentialIPCCN20;
      }
    }

    public GlobalWarmingPotentialOptionEnum GlobalWarmingPotentialOption
    {
      get { return _emissionFactors.GlobalWarmingPotentialSelection; }
    }

    #endregion

    #region N20 Emission Factors

    public bool UseFarmSpecificN2OEmissions
    {
      // True when the flag was never specified, so farm-specific N2O factors are used by default
      // and only an explicit false turns them off.
      get { return _emissionFactors.UseFarmN2OSpecified == false || _emissionFactors.UseFarmN2O; }
    }

    /// <summary>
    /// Gets the N20 urine emission factor.
    /// </summary>
    /// <value>The N20 urine.</value>
    public double N20Urine
    {
      get
      {
        // Emission factors are fractions of the nitrogen applied, so with the default 0.01 an
        // input of 100 kg N gives 1 kg N emitted.
        return _emissionFactors.EmissionFactorN2OUrine <= 0.0
                 ? 0.01
                 : _emissionFactors.EmissionFactorN2OUrine;
      }
    }

    /// <summary>
    /// Gets the N20 dung emission factor.
    /// </summary>
    /// <value>The N20 dung.</value>
    public double N20Dung
    {
      get
      {
        return _emissionFactors.EmissionFactorN2ODung <= 0.0
                 ? 0.0025
                 : _emissionFactors.EmissionFactorN2ODung;
      }
    }

    /// <summary>
    /// Gets the N20 direct fertilisr.
    /// </summary>
    /// <value>The N20 direct fertilisr.</value>
    public double N20DirectFertilisr
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OFert <= 0.0
                 ? 0.01
                 : _emissionFactors.EmissionFactorN2OFert;
      }
    }

    /// <summary>
    /// Gets the N20 effluent spray.
    /// </summary>
    /// <value>The N20 effluent spray.</value>
    public double N20EffluentSpray
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OEffluentSpray <= 0.0
                 ? 0.01
                 : _emissionFactors.EmissionFactorN2OEffluentSpray;
      }
    }

    /// <summary>
    /// Gets the N20 effluent pond.
    /// </summary>
    /// <value>The N20 effluent pond.</value>
    public double N20EffluentPond
    {
      get
      {
        // The pond default is ten times lower than the spray default of 0.01, so moving effluent
        // between these two paths changes the emission a lot.
        return _emissionFactors.EmissionFactorN2OEffluent2pond <= 0.0
                 ? 0.001
                 : _emissionFactors.EmissionFactorN2OEffluent2pond;
      }
    }

    /// <summary>
    /// Gets the N20 effluent other.
    /// </summary>
    /// <value>The N20 effluent other.</value>
    public double N20EffluentOther
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OEffluentOther <= 0.0
                 ? 0.02
                 : _emissionFactors.EmissionFactorN2OEffluentOther;
      }
    }

    /// <summary>
    /// Gets the N20 indirect excreta leaching.
    /// </summary>
    /// <value>The N20 indirect excreta leaching.</value>
    public double N20IndirectExcretaLeaching
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OIndirectExcretionLeach <= 0.0
                 ? 0.025
                 : _emissionFactors.EmissionFactorN2OIndirectExcretionLeach;
      }
    }

    /// <summary>
    /// Gets the N20 indirect excreta volatisation.
    /// </summary>
    /// <value>The N20 indirect excreta volatisation.</value>
    public double N20IndirectExcretaVolatisation
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OIndirectExcretionVolatisation <= 0.0
                 ? 0.01
                 : _emissionFactors.EmissionFactorN2OIndirectExcretionVolatisation;
      }
    }

    /// <summary>
    /// Gets the N20 indirect fertiliser leaching.
    /// </summary>
    /// <value>The N20 indirect fertiliser leaching.</value>
    public double N20IndirectFertiliserLeaching
    {
      get
      {
        // The fertiliser indirect factors read the "Background" fields of the factor set, not a
        // fertiliser-named field.
        return _emissionFactors.EmissionFactorN2OIndirectBackgroundLeach <= 0.0
                 ? 0.025
                 : _emissionFactors.EmissionFactorN2OIndirectBackgroundLeach;
      }
    }

    /// <summary>
    /// Gets the N20 indirect fertiliser volatisation.
    /// </summary>
    /// <value>The N20 indirect fertiliser volatisation.</value>
    public double N20IndirectFertiliserVolatisation
    {
      get
      {
        return _emissionFactors.EmissionFactorN2OIndirectBackgroundVolatisation <= 0.0
                 ? 0.01
                 : _emissionFactors.EmissionFactorN2OIndirectBackgroundVolatisation;
      }
    }
    #endregion N20 Emission Factors

    #region Fuel and Electricity
    private FuelAndElectricityEmissionFactorData _electricity;
    public FuelAndElectricityEmissionFactorData Electricity
    {
      get
      {
        // Built once and cached, so later changes to the factor set are not seen by this object
        // after the first read.
        if (_electricity == null)
        {
          // The emission and energy values fall back to their defaults separately, so overriding
          // one of them keeps the default for the other.
          double ef = _emissionFactors.EmissionFactorCO2Electricity <= 0.0
                      ? 0.271
                      : _emissionFactors.EmissionFactorCO2Electricity;
          double energy = _emissionFactors.EmissionFactorEnergyElectricity <= 0.0
                            ? 8.21
                            : _emissionFactors.EmissionFactorEnergyElectricity;
          _electricity = new FuelAndElectricityEmissionFactorData(ef, energy);
        }
        return _electricity;
      }
    }

    private FuelAndElectricityEmissionFactorData _diesel;
    public FuelAndElectricityEmissionFactorData Diesel
    {
      get
      {
        if (_diesel == null)
        {
          double ef = _emissionFactors.EmissionFactorCO2Diesel <= 0.0
                        ? 2.989
                        : _emissionFactors.EmissionFactorCO2Diesel;
          double energy = _emissionFactors.EmissionFactorEnergyDiesel <= 0.0
                              ? 42.24
                              : _emissionFactors.EmissionFactorEnergyDiesel;
          _diesel = new FuelAndElectricityEmissionFactorData(ef, energy);
        }
        return _diesel;
      }
    }

    private FuelAndElectricityEmissionFactorData _petrol;
    public FuelAndElectricityEmissionFactorData Petrol
    {
      get
      {

        if (_petrol == null)
        {
          double ef = _emissionFactors.EmissionFactorCO2Petrol <= 0.0
                        ? 2.773
                        : _emissionFactors.EmissionFactorCO2Petrol;
          double energy = _emissionFactors.EmissionFactorEnergyPetrol <= 0.0
                              ? 42.40
                              : _emissionFactors.EmissionFactorEnergyPetrol;
          _petrol = new FuelAndElectricityEmissionFactorData(ef, energy);
        }
        return _petrol;
      }
    }

    #endregion
    private GreenHouseGasEmissionFactorsType _emissionFactors;
    /// <summary>
    /// The factor set is read on every access except the cached fuel and electricity values, so it
    /// must not be null.
    /// </summary>
    public GreenHouseGasData(GreenHouseGasEmissionFactorsType emissionFactors)
    {
      _emissionFactors = emissionFactors;
    }

    
    #region Fert Dissolution (CO2)
    public double CO2DissolutionUrea
    {
      get { return 0.733; }
    }

    public double CO2DissolutionLime
    {
      get { return 0.44; }
    }

    public double CO2DissolutionDolomite
    {
      get { return 0.477; }
    }

    /// <summary>
    /// A new dictionary is built on every read, so callers may change the result without affecting
    /// other callers; looking up a type that is not listed throws.
    /// </summary>
    public Dictionary<NutrientNTypeEnum, double> CO2FertN
    {
      get
      {
        // All three effluent types share one factor; Ag_Chem_Fert is deliberately 0.
        return new Dictionary<NutrientNTypeEnum, double>
          {
            {NutrientNTypeEnum.None, 0.00},
            {NutrientNTypeEnum.Urea, 2.30},
            {NutrientNTypeEnum.Ag_Chem_Fert, 0.00},
            {NutrientNTypeEnum.Dairy_Pond_Effluent, 7.15},
            {NutrientNTypeEnum.Othe_Effluent, 7.15},
            {NutrientNTypeEnum.Pig_Effluent, 7.15},
          };
      }
    }

    public Dictionary<NutrientPTypeEnum, double> CO2FertP
    {
      get
      {
        return new Dictionary<NutrientPTypeEnum, double>
          {
            {NutrientPTypeEnum.None, 0.00},
            {NutrientPTypeEnum.SinglePhosphate, 2.37 },
            {NutrientPTypeEnum.DiAmmonPhosphate, 5.57 },
            {NutrientPTypeEnum.Effluent, 2.52},
            {NutrientPTypeEnum.Other, 5.57},
          };
      }
    }

    public Dictionary<NutrientSTypeEnum, double> CO2FertS
    {
      get
      {
        return new Dictionary<NutrientSTypeEnum, double>
          {
            {NutrientSTypeEnum.None, 0.00},
            {NutrientSTypeEnum.Effluent, 0.00},
            {NutrientSTypeEnum.SingleSuper, 2.33}
          };
      }
    }


    /// <summary>
    /// Effluent and None carry no CO2 here, while Other has the highest factor of this group.
    /// </summary>
    public Dictionary<NutrientMgTypeEnum, double> CO2FertMg
    {
      get
      {
        return new Dictionary<NutrientMgTypeEnum, double>
          {
            {NutrientMgTypeEnum.None, 0.00},
            {NutrientMgTypeEnum.Dolomite, 0.11 },
            {NutrientMgTypeEnum.SuperMag, 3.08},
            {NutrientMgTypeEnum.Effluent, 0.00},
            {NutrientMgTypeEnum.Other, 6.05},
          };
      }
    }

    public double CO2FertK{
      get { return 1.16; }
    }

    public double CO2FertCa
    {
      get { return 0.0; }
    }

    public double CO2FertNa
    {
      get { return 0.02; }
    }

    #endregion CO2

    #region Energy (MJ)
    public double EnergyFertK
    {
      get { return 17.80; }
    }
    public double EnergyFertCa
    {
      get { return 0.0; }
    }

    public double EnergyFertNa
    {
      get { return 0.5; }
    }

    public Dictionary<NutrientNTypeEnum, double> EnergyFertN
    {
      get
      {
        return new Dictionary<NutrientNTypeEnum, double>
          {
            {NutrientNTypeEnum.None, 0},
            {NutrientNTypeEnum.Urea, 64.10},
            {NutrientNTypeEnum.Ag_Chem_Fert, 0.00},
            {NutrientNTypeEnum.Dairy_Pond_Effluent, 54.70},
            {NutrientNTypeEnum.Othe_Effluent, 54.70},
            {NutrientNTypeEnum.Pig_Effluent, 54.70},
          };
      }
    }

    public Dictionary<NutrientPTypeEnum, double> EnergyFertP
    {
      get
      {
        return new Dictionary<NutrientPTypeEnum, double>
          {
            {NutrientPTypeEnum.None, 0.00},
            {NutrientPTypeEnum.SinglePhosphate, 28.40},
            {NutrientPTypeEnum.DiAmmonPhosphate, 82.10},
            {NutrientPTypeEnum.Effluent, 31.90},
            {NutrientPTypeEnum.Other,82.10 },
          };
      }
    }

    public Dictionary<NutrientSTypeEnum, double> EnergyFertS
    {
      get
      {
        return new Dictionary<NutrientSTypeEnum, double>
          {
            {NutrientSTypeEnum.None, 0.00},
            {NutrientSTypeEnum.Effluent, 0.00},
            {NutrientSTypeEnum.SingleSuper, 3.24},
          };
      }
    }


    public Dictionary<NutrientMgTypeEnum, double> EnergyFertMg
    {
      get
      {
        // Unlike the other tables, None has a non-zero value here, equal to the Dolomite value.
        return new Dictionary<NutrientMgTypeEnum, double>
          {
            {NutrientMgTypeEnum.None, 1.70},
            {NutrientMgTypeEnum.Dolomite, 1.70},
            {NutrientMgTypeEnum.SuperMag, 14.50},
            {NutrientMgTypeEnum.Effluent, 0.00},
            {NutrientMgTypeEnum.Other,25.50},
          };
      }
    }
    #endregion
    #region CO2 General
    public double CO2DairyElectricity
    {
      // This is far larger than the non-dairy value, so it is not on the same per-unit scale as
      // CO2NonDairyElectricity.
      get { return 163; }
    }

    public double CO2NonDairyElectricity
    {
      get { return 1.14; }
    }

    /// <summary>
    /// Gets the CO2 crop default electricity.
    /// </summary>
    /// <value>The CO2 crop default electricity.</value>
    public double CO2CropDefaultElectricity
    {
      get { return 10.0; }
    }

    /// <summary>
    /// Gets the CO2 fruit default electricity.
    /// </summary>
    /// <value>The CO2 fruit default electricity.</value>
    public double CO2FruitDefaultElectricity
    {
      get { return 10; }
    }

    /// <summary>
    /// Gets the CO2 cut carry default electricity.
    /// </summary>
    /// <value>The CO2 cut carry default electricity.</value>
    public double CO2CutCarryDefaultElectricity
    {
      get { return 10; }
    }

    #region Irrigation Systems
    /// <summary>
    /// Gets the CO2 irrigation centre pivot system.
    /// </summary>
    /// <value>The CO2 irrigation centre.</value>
    public double CO2IrrigationCentre
    {
      get { return 0.202; }
    }

    /// <summary>
    /// Gets the CO2 irrigation rotorainer system.
    /// </summary>
    /// <value>The CO2 irrigation rotorainer.</value>
    public double CO2IrrigationRotorainer
    {
      get { return 0.444; }
    }

    /// <summary>
    /// Gets the CO2 irrigation K-line system.
    /// </summary>
    /// <value>The CO2 irrigation kline.</value>
    public double CO2IrrigationKline
    {
      get { return 0.166; }
    }

    #endregion

    #region Spray

    /// <summary>
    /// Gets the CO2 for dairy spray.
    /// </summary>
    /// <value>The spray dairy CO2.</value>
    public double SprayDairyCO2
    {
      get { return 1.9; }
    }

    /// <summary>
    /// Gets the CO2 for non-dairy spray.
    /// </summary>
    /// <value>The spray non dairy CO2.</value>
    public double SprayNonDairyCO2
    {
      get { return 0.5; }
    }
    #endregion
    
    #region Fuel
    /// <summary>
    /// Gets the CO2 for oil.
    /// </summary>
    /// <value>The oil CO2.</value>
    public double OilCO2
    {
      get { return 0.79; }
    }

    /// <summary>
    /// Gets the CO2 for aviation.
    /// </summary>
    /// <value>The aviation CO2.</value>
    public double AviationCO2
    {
      get { return 2.608; }
    }
    #endregion Fuel
    #endregion CO2 General


    #region Energy General
    /// <summary>
    /// Gets the energy for oil.
    /// </summary>
    /// <value>The oil energy.</value>
    public double OilEnergy
    {
      get { return 68.23; }
    }

    /// <summary>
    /// Gets the energy for aviation.
    /// </summary>
    /// <value>The aviation energy.</value>
    public double AviationEnergy
    {
      get { return 35.28; }
    }

    #region Transport
    /// <summary>
    /// Gets the CO2 km t.
    /// </summary>
    /// <value>The km t_ CO2.</value>
    public double kmT_CO2
    {
      // Per-kilometre-tonne factors; for example 50 km with 10 t gives 500 km·t, or 46.5 kg CO2 at
      // 0.093.
      get { return 0.093; }
    }

    /// <summary>
    /// Gets the energy km t.
    /// </summary>
    /// <value>The km t_ energy.</value>
    public double kmT_Energy
    {
      get { return 1.315; }
    }


    /// <summary>
    /// Gets the CO2 medium truck km t.
    /// </summary>
    /// <value>The medium truck km t_ CO2.</value>
    public double MediumTruck_kmT_CO2
    {
      get { return 0.137; }
    }

    /// <summary>
    /// Gets the energy medium truck km t.
    /// </summary>
    /// <value>The medium truck km t_ energy.</value>
    public double MediumTruck_kmT_Energy
    {
      get { return 1.966; }
    }


    /// <summary>
    /// Gets the medium/small CO2 truck km t.
    /// </summary>
    /// <value>The medium small truck km t_ CO2.</value>
    public double MediumSmallTruck_kmT_CO2
    {
      get { return 0.291; }
    }

    /// <summary>
    /// Gets the medium/small truck energy km t.
    /// </summary>
    /// <value>The medium small truck km t_ energy.</value>
    public double MediumSmallTruck_kmT_Energy
    {
      get { return 4.718; }
    }


    /// <summary>
    /// Gets the can carries CO2 per kilometre tonne.
    /// </summary>
    /// <value>The small truck km t_ CO2.</value>
    public double SmallTruck_kmT_CO2
    {
      get { return 0.551; }
    }

    /// <summary>
    /// Gets the small truck energy per kilometre tonne.
    /// </summary>
    /// <value>The small truck km t_ energy.</value>
    public double SmallTruck_kmT_Energy
    {
      get { return 7.887; }
    }
    #endregion Transport
    

    /// <summary>
    /// Gets the CO2 lime production
    /// </summary>
    /// <value>The lime CO2.</value>
    public double LimeCO2
    {
      get { return 0.004; }
    }
    /// <summary>
    /// Gets the energy lime.
    /// </summary>
    /// <value>The lime energy.</value>
    public double LimeEnergy
    {
      get { return 0.091; }
    }

    #region Animal
    #region Parasites
    /// <summary>
    /// Only these species are present, so a lookup for any other SpeciesEnum value throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<SpeciesEnum, double> ParasiteCO2
    {
      get
      {
        return new Dictionary<SpeciesEnum, double>
          {
            {SpeciesEnum.Cow, 0.005604},
            {SpeciesEnum.Sheep, 0.010001},
            {SpeciesEnum.Deer, 0.005604},
            {SpeciesEnum.Pig, 0.000075},
            {SpeciesEnum.Goat, 0.000160},
            {SpeciesEnum.Llama, 0.000075}
          };
      }
    }

    public Dictionary<SpeciesEnum, double> ParasiteEnergy
    {
      get
      {
        return new Dictionary<SpeciesEnum, double>
          {
            {SpeciesEnum.Cow, 0.155033},
            {SpeciesEnum.Sheep, 0.276667},
            {SpeciesEnum.Deer, 0.155033},
            {SpeciesEnum.Pig, 0.002079},
            {SpeciesEnum.Goat, 0.004421},
            {SpeciesEnum.Llama, 0.002079}
          };
      }

    }
    #endregion
    #region Supplement
    public double SupplementImportedDefaultCO2
    {
      get { return 0.1394; }
    }

    public double SupplementImportedDefaultEnergy
    {
      get { return 2.34; }
    }
    #endregion
    #region Refrigeration
    public double RegrigerationLossCO2
    {
      get { return 0.002371; }
    }

    public double RegrigerationLossEnergy
    {
      get { return 0.000128; }
    }

    #endregion Refrigeration
    #region Plastic
    public double PlasticDairyCO2
    {
      get { return 1.26; }
    }

    public double PlasticDairyEnergy
    {
      get { return 27.11; }
    }

    #endregion
    public double WinterOffCO2
    {
      get { return 0.088; }
    }
    public double WinterOffEnergy
    {
      get { return 0.308; }
    }

    public double ReplacementCO2
    {
      get { return 0.0574; }
    }
    public double ReplacementEnergy
    {
      get { return 0.536; }
    }
    #endregion Animal
    
    #endregion Energy General
  }
}
