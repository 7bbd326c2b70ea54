namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum CropSeqNumEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Barley (spring)")]
        Barleyspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Maize (short)")]
        Maizeshort,
        
        [System.Xml.Serialization.XmlEnumAttribute("Maize (medium)")]
        Maizemedium,
        
        [System.Xml.Serialization.XmlEnumAttribute("Maize (long)")]
        Maizelong,
        
        [System.Xml.Serialization.XmlEnumAttribute("Oats (spring)")]
        Oatsspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Oats (autumn)")]
        Oatsautumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wheat (spring)")]
        Wheatspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wheat (autumn)")]
        Wheatautumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Broccoli (winter/spring)")]
        Broccoliwinterspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Broccoli (summer)")]
        Broccolisummer,
        
        [System.Xml.Serialization.XmlEnumAttribute("Brussel Sprouts")]
        BrusselSprouts,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cabbage (winter/spring)")]
        Cabbagewinterspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cabbage (summer)")]
        Cabbagesummer,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cauliflower (winter/spring)")]
        Cauliflowerwinterspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cauliflower(summer)")]
        Cauliflowersummer,
        
        Lettuce,
        
        Spinach,
        
        [System.Xml.Serialization.XmlEnumAttribute("Beans (green)")]
        Beansgreen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Beans (dried)")]
        Beansdried,
        
        Lentils,
        
        [System.Xml.Serialization.XmlEnumAttribute("Peas (green)")]
        Peasgreen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Peas (dried)")]
        Peasdried,
        
        Kumara,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato (short)")]
        Potatoshort,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato (medium)")]
        Potatomedium,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato (long)")]
        Potatolong,
        
        Beets,
        
        Carrots,
        
        Parsnips,
        
        [System.Xml.Serialization.XmlEnumAttribute("Clover seed")]
        Cloverseed,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ryegrass seed")]
        Ryegrassseed,
        
        Onions,
        
        Sweetcorn,
        
        Squash,
        
        Tomato,
        
        Brassica,
        
        Lupins,
        
        Mustard,
        
        [System.Xml.Serialization.XmlEnumAttribute("Oats and rye")]
        Oatsandrye,
        
        Phacelia,
        
        [System.Xml.Serialization.XmlEnumAttribute("Annual ryegrass")]
        Annualryegrass,
        
        [System.Xml.Serialization.XmlEnumAttribute("Forage barley (spring)")]
        Foragebarleyspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Forage oats (spring)")]
        Forageoatsspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Forage oats (autumn)")]
        Forageoatsautumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Maize silage")]
        Maizesilage,
        
        [System.Xml.Serialization.XmlEnumAttribute("Rye corn (spring)")]
        Ryecornspring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Rye corn (autumn)")]
        Ryecornautumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Triticale (spring)")]
        Triticalespring,
        
        [System.Xml.Serialization.XmlEnumAttribute("Triticale (autumn)")]
        Triticaleautumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cultivated fallow")]
        Cultivatedfallow,
        
        [System.Xml.Serialization.XmlEnumAttribute("Grazed pasture")]
        Grazedpasture,
        
        [System.Xml.Serialization.XmlEnumAttribute("Arable spring wheat")]
        Arablespringwheat,
        
        [System.Xml.Serialization.XmlEnumAttribute("Veges cabbage winter")]
        Vegescabbagewinter,
        
        [System.Xml.Serialization.XmlEnumAttribute("No crop uptake")]
        Nocropuptake,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bare ground")]
        Bareground,
        
        [System.Xml.Serialization.XmlEnumAttribute("Regrowth seed clover")]
        Regrowthseedclover,
        
        [System.Xml.Serialization.XmlEnumAttribute("Regrowth seed ryegrass")]
        Regrowthseedryegrass,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fodder beets")]
        FodderBeets,
        
        Kale,
        
        Rape,
        
        Swedes,
        
        [System.Xml.Serialization.XmlEnumAttribute("Turnips bulb")]
        TurnipsBulb,
        
        [System.Xml.Serialization.XmlEnumAttribute("Turnips leafy")]
        TurnipsLeafy,
        
        Grazed,
        
        Fallow,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cut and carry")]
        Cutandcarry,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DairyBreedEnum {
        
        Friesian,
        
        [System.Xml.Serialization.XmlEnumAttribute("F x J cross")]
        FxJcross,
        
        Jersey,
        
        Ayrshire,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DairyGoatBreedEnum {
        
        Alpine,
        
        Nubian,
        
        Saanen,
        
        Toggenburg,
        
        Other,
    }
    
    public enum DairyGoatStockClassEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Does milking")]
        DoesMilking,
        
        [System.Xml.Serialization.XmlEnumAttribute("Does milking all year")]
        DoesMilkingAllYear,
        
        [System.Xml.Serialization.XmlEnumAttribute("Replacements")]
        Replacements,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding bucks")]
        Bucks,
    }
    
    public enum DairyReplacementGrazingEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Off farm from weaning")]
        OffFarmFromWeaning,
        
        [System.Xml.Serialization.XmlEnumAttribute("Off farm from nine months")]
        OffFarmFromNineMonths,
        
        [System.Xml.Serialization.XmlEnumAttribute("On farm permanently")]
        OnFarmPermanently,
        
        [System.Xml.Serialization.XmlEnumAttribute("Not defined")]
        NotDefined,
    }
    
    public enum DairyReplacementStockClassEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Replacements")]
        HeiferReplacements,
        
        [System.Xml.Serialization.XmlEnumAttribute("Calves (to weaning from milk)")]
        CalvesWeanedMixedSex,
    }
    
    public enum DairyStockClassEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Milking herd")]
        MilkingHerd,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding bulls (mixed age)")]
        Bulls,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DeerBreedEnum {
        
        Fallow,
        
        Red,
        
        Hybrid,
        
        Elk,
    }
    
    public enum DeerStockClassEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding hinds (mixed age)")]
        BreedingHindsMixedAge,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding hinds")]
        BreedingHinds,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding replacements")]
        BreedingReplacements,
        
        [System.Xml.Serialization.XmlEnumAttribute("Breeding stags")]
        BreedingStags,
        
        [System.Xml.Serialization.XmlEnumAttribute("Weaners")]
        Weaners,
        
        [System.Xml.Serialization.XmlEnumAttribute("Hinds")]
        Hinds,
        
        [System.Xml.Serialization.XmlEnumAttribute("Stags (mixed age)")]
        StagsMixedAge,
        
        [System.Xml.Serialization.XmlEnumAttribute("Stags")]
        Stags,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DefoliationFateEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("In shed")]
        Inshed,
        
        [System.Xml.Serialization.XmlEnumAttribute("Feed pad")]
        Feedpad,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wintering pad/barn")]
        Winteringpadbarn,
        
        [System.Xml.Serialization.XmlEnumAttribute("On pastoral blocks")]
        Onpastoralblocks,
        
        Exported,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multiple")]
        Multiple,
        
        [System.Xml.Serialization.XmlEnumAttribute("Stored then fed")]
        StoredThenFedOut,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cut and Carry")]
        CutandCarry,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DefoliationMethodEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cut and Carry")]
        CutandCarry,
        
        [System.Xml.Serialization.XmlEnumAttribute("Grazed in-situ")]
        Grazedinsitu,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DepthLayersEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.1 - 0.2 m")]
        Item0102m,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.2 - 0.4 m")]
        Item0204m,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.4 - 0.6 m")]
        Item0406m,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.6 - 0.8 m")]
        Item0608m,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.8 - 1.0 m")]
        Item0810m,
        
        [System.Xml.Serialization.XmlEnumAttribute("1.0 - 1.3 m")]
        Item1013m,
        
        [System.Xml.Serialization.XmlEnumAttribute("> 1.3 m")]
        Item13m,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DistanceUnitEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("m")]
        Metres,
        
        [System.Xml.Serialization.XmlEnumAttribute("km")]
        Kilometres,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DrainageClassEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        Usedefault,
        
        Well,
        
        [System.Xml.Serialization.XmlEnumAttribute("Moderately well")]
        Moderatelywell,
        
        Imperfect,
        
        Poor,
        
        [System.Xml.Serialization.XmlEnumAttribute("Very Poor")]
        VeryPoor,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum DrainageMethodEnum {
        
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("Mole/tile system")]
        Moletilesystem,
        
        Other,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EffluentAppRatesEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Low application method")]
        Lowapplicationmethod,
        
        [System.Xml.Serialization.XmlEnumAttribute("< 12 mm")]
        Item12mm,
        
        [System.Xml.Serialization.XmlEnumAttribute("12-24 mm")]
        Item1224mm,
        
        [System.Xml.Serialization.XmlEnumAttribute("> 24 mm")]
        Item24mm,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EffluentDisposalEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("Spray from sump")]
        Sprayfromsump,
        
        [System.Xml.Serialization.XmlEnumAttribute("2 pond + discharge")]
        Item2ponddischarge,
        
        [System.Xml.Serialization.XmlEnumAttribute("Holding pond")]
        Holdingpond,
        
        [System.Xml.Serialization.XmlEnumAttribute("All exported")]
        Allexported,
        
        EffluentByPaddockFixedRate,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EffluentFormEnum {
        
        Untreated,
        
        Liquids,
        
        Solids,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EffluentStorageMethodEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("No storage")]
        NoStorage,
        
        Covered,
        
        Open,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum ElectricityTotalEnum {
        
        Farm,
        
        Total,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EnterpriseMobFateEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.ComponentModel.Description("Sold to store")]
        SoldStore,
        
        [System.ComponentModel.Description("Sold to works")]
        SoldWorks,
        
        [System.ComponentModel.Description("Remain on-farm")]
        RemainOnFarm,
        
        [System.ComponentModel.Description("Disease")]
        Disease,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EnterpriseMobSourceEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.ComponentModel.Description("Brought")]
        Purchased,
        
        [System.ComponentModel.Description("On-farm")]
        FromFarm,
        
        [System.ComponentModel.Description("Weaned")]
        WeanedFromFarm,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EntryConditionEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("On hillside")]
        Onhillside,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bottom of hill")]
        Bottomofhill,
        
        [System.Xml.Serialization.XmlEnumAttribute("Bottom of hill, flat entry")]
        Bottomofhillflatentry,
    }

    public enum ErrorTypeEnum {
        
        Warning,
        
        Error,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum EstimationMethodEnum {
        
        None,
        
        [System.ComponentModel.Description("Enter actual weight")]
        [System.Xml.Serialization.XmlEnumAttribute("Use dry weight")]
        Usedryweight,
        
        [System.Xml.Serialization.XmlEnumAttribute("Estimate weight from volume of material")]
        [System.ComponentModel.Description("Use volume of material")]
        Estimateweightfromvolumeofmaterial,
        
        [System.ComponentModel.Description("Use bale size")]
        [System.Xml.Serialization.XmlEnumAttribute("Estimate weight based on bale size")]
        Estimateweightbasedonbalesize,
        
        [System.Xml.Serialization.XmlEnumAttribute("Estimate weight from number of cuts")]
        [System.ComponentModel.Description("Use number of cuts")]
        Estimateweightfromnumberofcuts,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum FactoryEffluentEnum {
        
        [System.ComponentModel.Description("Enter nutrients added")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("Lactic acid whey")]
        Lacticacidwhey,
        
        [System.Xml.Serialization.XmlEnumAttribute("Sulphuric acid whey")]
        Sulphuricacidwhey,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cheese whey")]
        Cheesewhey,
        
        [System.Xml.Serialization.XmlEnumAttribute("User-defined")]
        [System.ComponentModel.Description("Custom effluent")]
        Userdefined,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum FarmTypeEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("All animals")]
        FullRange = 1,
        
        [System.Xml.Serialization.XmlEnumAttribute("No animals")]
        NoAnimals = 2,
        
        [System.Xml.Serialization.XmlEnumAttribute("Dairy")]
        DairyOnly = 4,
        
        [System.Xml.Serialization.XmlEnumAttribute("Non-Dairy")]
        NonDairyOnly = 8,
        
        [System.Xml.Serialization.XmlEnumAttribute("Fruit blocks only")]
        FruitCropBlockOnly = 512,
        
        [System.Xml.Serialization.XmlEnumAttribute("Crop blocks only")]
        CropBlockOnly = 1024,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum FarmTypeForBenchmarkingEnum {
        
        [System.ComponentModel.Description("Use default")]
        [System.Xml.Serialization.XmlEnumAttribute("")]
        UseDefault,
        
        [System.Xml.Serialization.XmlEnumAttribute("Typical dairy farm")]
        DairyFarm,
        
        [System.Xml.Serialization.XmlEnumAttribute("Typical sheep or beef farm")]
        SheepBeefFarm,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum FertiliserUnitsEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        tonnes,
        
        kg,
        
        [System.Xml.Serialization.XmlEnumAttribute("kg/ha")]
        kgha,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GHGElectricityUsageCoverageEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Farm only")]
        FarmOnly,
        
        [System.Xml.Serialization.XmlEnumAttribute("All")]
        All,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GHGEmissionReportUnitEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        [System.ComponentModel.Description("Use default")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("CO2 equivalents")]
        [System.ComponentModel.Description("CO2 equivalents (kg/ha)")]
        CO2Equivalents,
        
        [System.Xml.Serialization.XmlEnumAttribute("Petrol equivalents")]
        [System.ComponentModel.Description("Petrol equivalents (l/ha)")]
        PetrolEquivalents,
        
        [System.Xml.Serialization.XmlEnumAttribute("Percentage of total")]
        [System.ComponentModel.Description("% of total")]
        PercentOfTotal,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GHGFertiliserApplicationMethodEnum {
        
        [System.ComponentModel.Description("Use default")]
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        Ground,
        
        Aerial,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GHGFuelCropActivityEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Pea harvester")]
        PeaHarvester,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato planting")]
        PotatoPlanting,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato ridging")]
        PotatoRidging,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato harvesting")]
        PotatoHarvesting,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato field collection")]
        PotatoCollection,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato loading (field)")]
        PotatoFieldLoading,
        
        [System.Xml.Serialization.XmlEnumAttribute("Potato loading (shed)")]
        PotatoShedLoading,
        
        [System.Xml.Serialization.XmlEnumAttribute("Carrot planting")]
        CarrotPlanting,
        
        [System.Xml.Serialization.XmlEnumAttribute("Carrot topping")]
        CarrotTopping,
        
        [System.Xml.Serialization.XmlEnumAttribute("Carrot lifting")]
        CarrotLifting,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GHGFuelGeneralActivityEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Rotary hoe")]
        RotaryHoe,
        
        [System.Xml.Serialization.XmlEnumAttribute("Striptill")]
        StripTill,
        
        [System.Xml.Serialization.XmlEnumAttribute("Rotor spike")]
        RotorSpike,
        
        [System.Xml.Serialization.XmlEnumAttribute("Rolling")]
        Rolling,
        
        [System.Xml.Serialization.XmlEnumAttribute("Power")]
        Power,
        
        [System.Xml.Serialization.XmlEnumAttribute("Light")]
        Light,
        
        [System.Xml.Serialization.XmlEnumAttribute("Convention")]
        [System.ComponentModel.Description("Conventional drill")]
        Convention,
        
        [System.Xml.Serialization.XmlEnumAttribute("Direct drill")]
        DirectDrill,
        
        [System.Xml.Serialization.XmlEnumAttribute("Spraying")]
        Spraying,
        
        [System.Xml.Serialization.XmlEnumAttribute("Mulch")]
        Mulch,
        
        [System.Xml.Serialization.XmlEnumAttribute("Soil finisher")]
        SoilFinisher,
        
        [System.Xml.Serialization.XmlEnumAttribute("Planting")]
        Planting,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ploughing")]
        Ploughing,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cultivating")]
        Cultivating,
        
        [System.Xml.Serialization.XmlEnumAttribute("Discing")]
        Discing,
        
        [System.Xml.Serialization.XmlEnumAttribute("30 cm rip")]
        Rip30cm,
        
        [System.Xml.Serialization.XmlEnumAttribute("50 cm rip")]
        Rip50cm,
        
        [System.Xml.Serialization.XmlEnumAttribute("Disc ripper")]
        DiscRipper,
        
        [System.Xml.Serialization.XmlEnumAttribute("Striptilling")]
        StripTilling,
        
        [System.Xml.Serialization.XmlEnumAttribute("Minimum till")]
        MinimunTill,
        
        [System.Xml.Serialization.XmlEnumAttribute("Subsoil")]
        Subsoil,
        
        [System.Xml.Serialization.XmlEnumAttribute("Chisel")]
        Chisel,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum GlobalWarmingPotentialOptionEnum {
        
        IPCC,
        
        NZInventory,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum HortIrrigationMethodEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        Overhead,
        
        [System.Xml.Serialization.XmlEnumAttribute("Under canopy")]
        Undercanopy,
        
        [System.Xml.Serialization.XmlEnumAttribute("Drip irrigation")]
        Dripirrigation,
        
        [System.Xml.Serialization.XmlEnumAttribute("Frost protection")]
        Frostprotection,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum HortProductYieldEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        [System.Xml.Serialization.XmlEnumAttribute("trays sold/ha")]
        trayssold,
        
        [System.Xml.Serialization.XmlEnumAttribute("tonnes picked/ha")]
        tonnespicked,
        
        YieldKgDS,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum HortSystemEnum {
        
        Kiwifruit,
        
        Apples,
        
        Grapes,
        
        Avocados,
        
        Peaches,
        
        Nuts,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum HydrophobicityEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        Usedefault,
        
        [System.ComponentModel.Description("Rain always soaks in")]
        Never,
        
        [System.ComponentModel.Description("Generally soaks in, occasionally runs easily off slopes")]
        Occasionally,
        
        [System.ComponentModel.Description("Mostly runs off, unless there is a long period of gentle rain")]
        Frequently,
    }

    public  interface IErrorContainer {
        void AddKeyMapping(string key, string keyMapping, string defaultMessage);

        string GetDefaultMessage(string key);

        string GetKeyMapping(string key);

        void AddError(string key, string errorMessage, TalbeVio.Schema.ErrorTypeEnum type);

        bool IsValid {
            get;
        }
    }
    
    public interface IIrrigationConcentration {
        TalbeVio.Schema.IrrNutConcsType IrrNutConcs
        {
            get;
            set;
        }
    }

    public interface IObjectIDGeneration {
        void NewID();
    }
    
    public interface ISupplementDestinationRule {
        int SupplementID
        { 
            get;
            set;
        }
    }
    
    public interface ISupplementSourceRule {
        int SupplementID
        { 
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum InterAssessEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("No difference between blocks")]
        Nodifferencebetweenblocks,
        
        [System.Xml.Serialization.XmlEnumAttribute("Relative yield (from soil, fertiliser inputs)")]
        Relativeyieldfromsoilfertiliserinputs,
        
        [System.ComponentModel.Description("Relative pasture yield")]
        [System.Xml.Serialization.XmlEnumAttribute("Relative yield")]
        Relativeyield,
        
        [System.Xml.Serialization.XmlEnumAttribute("Grazing days")]
        Grazingdays,
        
        [System.Xml.Serialization.XmlEnumAttribute("Pasture assessment")]
        Pastureassessment,
        
        [System.Xml.Serialization.XmlEnumAttribute("Animal assessment")]
        Animalassessment,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum IrrSourceEnum {
        
        [System.ComponentModel.Description("")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("Overseer default (fixed)")]
        Overseerdefaultfixed,
        
        [System.Xml.Serialization.XmlEnumAttribute("Computer default")]
        [System.ComponentModel.Description("Custom irrigation database")]
        Computerdefault,
        
        [System.Xml.Serialization.XmlEnumAttribute("Block specific")]
        Blockspecific,
        
        [System.Xml.Serialization.XmlEnumAttribute("Border dyke outwash")]
        Borderdykeoutwash,
        
        [System.Xml.Serialization.XmlEnumAttribute("Recycled border dyke outwash")]
        Recycledborderdykeoutwash,
    }
}
