namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum IrrUnitsEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mg/l")]
        mgl,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("µg/ml")]
        [System.ComponentModel.Description("µg/ml")]
        µgml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("g/m3")]
        gm,
        
        /// <remarks/>
        ppm,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum IrrigationMethodEnum {
        
        /// <remarks/>
        [System.ComponentModel.Description("")]
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Big gun/rotorainer")]
        Biggunrotorainer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Centre pivot/lateral")]
        Centrepivotlateral,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Flood/border dyke")]
        Floodborderdyke,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Actively managed")]
        ActivelyManaged,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum KReserveStatusEnum {
        
        /// <remarks/>
        [System.ComponentModel.Description("")]
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        Usedefault,
        
        /// <remarks/>
        High,
        
        /// <remarks/>
        Medium,
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Very low")]
        Verylow,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Extremely low")]
        Extremelylow,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum LeftOverFateEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Added to effluent system")]
        AddedToEffluentSystem,
        
        /// <remarks/>
        Composted,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Fed to enterprises")]
        FedToEnterprises,
        
        /// <remarks/>
        Exported,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum LeftOverPlaceEnum {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Pastoral blocks")]
        PastoralBlocks,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wintering pad or barn")]
        WinteringPadOrBarn,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum LiquidEffluentDisposalMethodEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Spray regularly")]
        Sprayregularly,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Stir & spray regularly")]
        Stirsprayregularly,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Spray infrequently")]
        Sprayinfrequently,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Liquid exported")]
        Liquidexported,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ponds discharged")]
        Pondsdischarged,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ManureRemovalMethodEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Flushing with water")]
        Flushingwithwater,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Scraping (no water)")]
        Scrapingnowater,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum MgSourceEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Magnesium oxide")]
        Magnesiumoxide,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Epsom salts (Mg sulphate)")]
        EpsomsaltsMgsulphate,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Magnesium chloride")]
        Magnesiumchloride,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum MonthEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        January,
        
        /// <remarks/>
        February,
        
        /// <remarks/>
        March,
        
        /// <remarks/>
        April,
        
        /// <remarks/>
        May,
        
        /// <remarks/>
        June,
        
        /// <remarks/>
        July,
        
        /// <remarks/>
        August,
        
        /// <remarks/>
        September,
        
        /// <remarks/>
        October,
        
        /// <remarks/>
        November,
        
        /// <remarks/>
        December,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum MonthOffEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("End year (30 June)")]
        Endyear30June,
        
        /// <remarks/>
        January,
        
        /// <remarks/>
        February,
        
        /// <remarks/>
        March,
        
        /// <remarks/>
        April,
        
        /// <remarks/>
        May,
        
        /// <remarks/>
        June,
        
        /// <remarks/>
        July,
        
        /// <remarks/>
        August,
        
        /// <remarks/>
        September,
        
        /// <remarks/>
        October,
        
        /// <remarks/>
        November,
        
        /// <remarks/>
        December,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum MonthOnEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Start year (1 July)")]
        Startyear1July,
        
        /// <remarks/>
        January,
        
        /// <remarks/>
        February,
        
        /// <remarks/>
        March,
        
        /// <remarks/>
        April,
        
        /// <remarks/>
        May,
        
        /// <remarks/>
        June,
        
        /// <remarks/>
        July,
        
        /// <remarks/>
        August,
        
        /// <remarks/>
        September,
        
        /// <remarks/>
        October,
        
        /// <remarks/>
        November,
        
        /// <remarks/>
        December,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NImmobPotentialEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Higher,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NearestTownEnum {
        
        /// <remarks/>
        [NorthSouthIslandAtribute(NorthSouthIslandEnum.NoIsland)]
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [NorthIsland]
        Kaitaia,
        
        /// <remarks/>
        [NorthIsland]
        Whangarei,
        
        /// <remarks/>
        [NorthIsland]
        Auckland,
        
        /// <remarks/>
        [NorthIsland]
        Tauranga,
        
        /// <remarks/>
        [NorthIsland]
        Hamilton,
        
        /// <remarks/>
        [NorthIsland]
        Rotorua,
        
        /// <remarks/>
        [NorthIsland]
        Gisborne,
        
        /// <remarks/>
        [NorthIsland]
        Taupo,
        
        /// <remarks/>
        [NorthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("New Plymouth")]
        NewPlymouth,
        
        /// <remarks/>
        [NorthIsland]
        Napier,
        
        /// <remarks/>
        [NorthIsland]
        Whanganui,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Palmerston North")]
        [NorthIsland]
        PalmerstonNorth,
        
        /// <remarks/>
        [NorthIsland]
        Masterton,
        
        /// <remarks/>
        [NorthIsland]
        Wellington,
        
        /// <remarks/>
        [SouthIsland]
        Nelson,
        
        /// <remarks/>
        [SouthIsland]
        Blenheim,
        
        /// <remarks/>
        [SouthIsland]
        Westport,
        
        /// <remarks/>
        [SouthIsland]
        Kaikoura,
        
        /// <remarks/>
        [SouthIsland]
        Hokitika,
        
        /// <remarks/>
        [SouthIsland]
        Christchurch,
        
        /// <remarks/>
        [SouthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("Mount Cook")]
        MountCook,
        
        /// <remarks/>
        [SouthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("Lake Tekapo")]
        LakeTekapo,
        
        /// <remarks/>
        [SouthIsland]
        Timaru,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Te Anau")]
        [SouthIsland]
        TeAnau,
        
        /// <remarks/>
        [SouthIsland]
        Queenstown,
        
        /// <remarks/>
        [SouthIsland]
        Alexandra,
        
        /// <remarks/>
        [SouthIsland]
        Manapouri,
        
        /// <remarks/>
        [SouthIsland]
        Dunedin,
        
        /// <remarks/>
        [SouthIsland]
        Invercargill,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Chatham Island")]
        [SouthIsland]
        ChathamIsland,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NitrogenFertAppMethodEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Surface applied")]
        Surfaceapplied,
        
        /// <remarks/>
        Incorporated,
    }

    /// <remarks/>
    public enum NorthSouthIslandEnum
    {
        NoIsland,
        NorthIsland,
        SouthIsland
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NutrientEnum {
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        P,
        
        /// <remarks/>
        K,
        
        /// <remarks/>
        S,
        
        /// <remarks/>
        Ca,
        
        /// <remarks/>
        Mg,
        
        /// <remarks/>
        Na,
        
        /// <remarks/>
        H,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public enum NutrientMgTypeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Serpentine,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mg Oxide")]
        MgOxide,
        
        /// <remarks/>
        Dolomite,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NutrientNTypeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Urea,
        
        /// <remarks/>
        DAP,
        
        /// <remarks/>
        [System.ComponentModel.Description("Other NH4")]
        OtherNH4,
        
        /// <remarks/>
        NO3,
        
        /// <remarks/>
        Mixed,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NutrientPTypeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.ComponentModel.Description("Super/MAP")]
        Super,
        
        /// <remarks/>
        [System.ComponentModel.Description("DAP/DCP")]
        DAP,
        
        /// <remarks/>
        [System.ComponentModel.Description("RPR")]
        Rock,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum NutrientSTypeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Sulphate,
        
        /// <remarks/>
        Elemental,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum OMStatusEnum {
        
        /// <remarks/>
        [System.ComponentModel.Description("")]
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Large decrease")]
        Largedecrease,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Small decrease")]
        Smalldecrease,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("No change")]
        Nochange,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Small increase")]
        Smallincrease,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Large increase")]
        Largeincrease,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum OnceADayMilkingEnum {
        
        /// <remarks/>
        Never,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("All season")]
        Allseason,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("During calving")]
        Duringcalving,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("During drying off")]
        Duringdryingoff,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("During calving and drying off")]
        Duringcalvinganddryingoff,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Half of season")]
        Halfofseason,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum OtherFertEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compost/Mulches")]
        CompostMulches,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Dairy factory")]
        Dairyfactory,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Piggery effluent")]
        Piggeryeffluent,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Imported dairy effluent")]
        Importeddairyeffluent,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Other organic material")]
        Otherorganicmaterial,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PETEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        [System.ComponentModel.Description("")]
        Usedefault,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("< 500 mm/yr")]
        Item500mmyr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("500-650 mm/yr")]
        Item500650mmyr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("651-800 mm/yr")]
        Item651800mmyr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("801-950 mm/yr")]
        Item801950mmyr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("> 950 mm/yr")]
        Item950mmyr,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PETSeasonalityEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        Usedefault,
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        Moderate,
        
        /// <remarks/>
        High,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PackagingMethodEnum {
        
        /// <remarks/>
        [System.ComponentModel.Description("")]
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Square bales")]
        Squarebales,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Round bales")]
        Roundbales,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ParentMaterialEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Sandy")]
        Sandy,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Stony")]
        Stony,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Stony matrix")]
        StonyMatrix,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PastureBlockTypeEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Permanent pasture")]
        [System.ComponentModel.Description("No")]
        Permanentpasture,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Fodder crop/fallow area rotates through this block")]
        [System.ComponentModel.Description("Yes")]
        Foddercropfallowarearotatesthroughthisblock,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PastureTypeEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ryegrass/white clover")]
        Ryegrasswhiteclover,
        
        /// <remarks/>
        Browntop,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Unimproved/tussock grasslands")]
        Unimprovedtussockgrasslands,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summer C4 (paspalum) pastures")]
        SummerC4paspalumpastures,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("C4 (Kikuyu) pastures")]
        C4Kikuyupastures,
        
        /// <remarks/>
        Lucerne,
        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("Grass only")]
        GrassOnly
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PigTreatmentMethodEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("From sump")]
        Fromsump,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ponds (< 2 weeks)")]
        Ponds2weeks,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ponds (> 2 weeks)")]
        Ponds2weeks1,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PreCropManagementEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        Pasture,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Fallow (no crop growth)")]
        Fallownocropgrowth,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Grain crop")]
        Graincrop,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Vegetable crop")]
        Vegetablecrop,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("First year of seed crop")]
        Firstyearofseedcrop,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Second year of seed crop")]
        Secondyearofseedcrop,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PruningDisposalMethodEnum {
        
        /// <remarks/>
        Mulched,
        
        /// <remarks/>
        Removed,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum PugOccurenceEnum {
        
        /// <remarks/>
        Rare,
        
        /// <remarks/>
        Occasional,
        
        /// <remarks/>
        Winter,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Winter or rain")]
        Winterorrain,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RainSeasonalityEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Use default")]
        Usedefault,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("None to weak")]
        Nonetoweak,
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        Moderate,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Winter drier")]
        Winterdrier,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RegionEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        [NorthSouthIslandAtribute(NorthSouthIslandEnum.NoIsland)]
        Undefined,
        
        /// <remarks/>
        [NorthIsland]
        Northland,
        
        /// <remarks/>
        [NorthIsland]
        Auckland,
        
        /// <remarks/>
        [NorthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("Waikato/Coromandel")]
        WaikatoCoromandel,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Bay of Plenty")]
        [NorthIsland]
        BayofPlenty,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Central Plateau")]
        [NorthIsland]
        CentralPlateau,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("King Country/Taihape")]
        [NorthIsland]
        KingCountryTaihape,
        
        /// <remarks/>
        [NorthIsland]
        Taranaki,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Manawatu/Wanganui")]
        [NorthIsland]
        ManawatuWanganui,
        
        /// <remarks/>
        [NorthIsland]
        Wellington,
        
        /// <remarks/>
        [NorthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("East Coast North Island")]
        EastCoastNorthIsland,
        
        /// <remarks/>
        [SouthIsland]
        [System.Xml.Serialization.XmlEnumAttribute("West Coast South Island")]
        WestCoastSouthIsland,
        
        /// <remarks/>
        [SouthIsland]
        Nelson,
        
        /// <remarks/>
        [SouthIsland]
        Marlborough,
        
        /// <remarks/>
        [SouthIsland]
        Canterbury,
        
        /// <remarks/>
        [SouthIsland]
        Otago,
        
        /// <remarks/>
        [SouthIsland]
        Southland,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("High Country (> 300 m)")]
        [SouthIsland]
        HighCountry300m,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ReportUnitEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.ComponentModel.Description("ha")]
        Ha,
        
        /// <remarks/>
        [System.ComponentModel.Description("kg N/yr")]
        KgNYr,
        
        /// <remarks/>
        [System.ComponentModel.Description("kg P/yr")]
        KgPYr,
        
        /// <remarks/>
        [System.ComponentModel.Description("kg N/ha/yr")]
        KgNHaYr,
        
        /// <remarks/>
        [System.ComponentModel.Description("kg P/ha/yr")]
        KgPHaYr,
        
        /// <remarks/>
        [System.ComponentModel.Description("%")]
        Percent,
        
        /// <remarks/>
        [System.ComponentModel.Description("kg/yr")]
        KgYr,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ReproStatusEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Lactating,
        
        /// <remarks/>
        Pregnant,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RiparianConditionEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Dense, healthy grass")]
        Densehealthygrass,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Rank, fragile or clumpy grass")]
        Rankfragileorclumpygrass,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Trees/shrubs/flax")]
        Treesshrubsflax,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Grass then trees, shrubs, flax")]
        Grassthentreesshrubsflax,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RiparianDryChannelsEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Not used")]
        Notused,
        
        /// <remarks/>
        Yes,
        
        /// <remarks/>
        No,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RiparianRunoffEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("A bit")]
        Abit,
        
        /// <remarks/>
        Half,
        
        /// <remarks/>
        Most,
        
        /// <remarks/>
        All,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum RunOffStatusEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N/A")]
        NotApplicable,
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        Medium,
        
        /// <remarks/>
        High,
        
        /// <remarks/>
        Extreme,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SaltBlockTypeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit multimineral block")]
        Summitmultimineralblock,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit multimineral Littlix")]
        SummitmultimineralLittlix,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit multimineral bag")]
        Summitmultimineralbag,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit magnesium block")]
        Summitmagnesiumblock,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit magnesium bag")]
        Summitmagnesiumbag,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit copper")]
        Summitcopper,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit Amaize")]
        SummitAmaize,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit Ag Salt")]
        SummitAgSalt,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Summit liquimin")]
        Summitliquimin,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SeparatedSolidsDisposalMethodEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Spread on selected blocks")]
        Spreadonselectedblocks,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Other (exported)")]
        Otherexported,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SewageDisposalEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Conventional septic tank")]
        Conventionalseptictank,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Reticulation or compost")]
        Reticulationorcompost,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("On-site septic tank package")]
        Onsiteseptictankpackage,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SexEnum {
        
        /// <remarks/>
        Male,
        
        /// <remarks/>
        Female,
        
        /// <remarks/>
        Castrated,
        
        /// <remarks/>
        MixedSex,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SheepBreedEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Border Leicester")]
        BorderLeicester,
        
        /// <remarks/>
        Cheviot,
        
        /// <remarks/>
        Coopworth,
        
        /// <remarks/>
        Corriedale,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Dorset Down")]
        DorsetDown,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("East Friesian")]
        EastFriesian,
        
        /// <remarks/>
        Finn,
        
        /// <remarks/>
        Merino,
        
        /// <remarks/>
        Oxford,
        
        /// <remarks/>
        Perendale,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Poll Dorset")]
        PollDorset,
        
        /// <remarks/>
        Romney,
        
        /// <remarks/>
        Southdown,
        
        /// <remarks/>
        Suffolk,
        
        /// <remarks/>
        Texel,
    }

    public enum SheepStockClassEnum
    {
        [System.ComponentModel.Description("")]
        Undefined,
        [System.ComponentModel.Description("Breeding ewes (mixed age)")]
        BreedingEwesMixedAge,
        [System.ComponentModel.Description("Breeding ewes")]
        BreedingEwes,
        [System.ComponentModel.Description("Breeding replacements")]
        Hoggets,
        [System.ComponentModel.Description("Breeding rams (mixed age)")]
        BreedingRams, 
        [System.ComponentModel.Description("Lambs ")]
        Lambs, 
        [System.ComponentModel.Description("Ewes and hoggets")]
        EwesAndHoggets, 
        [System.ComponentModel.Description("Wethers")]
        Wethers, 
        [System.ComponentModel.Description("Rams")]
        Rams
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SilageCuttingMethodEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Undefined,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Direct cut")]
        DirectCut,
        
        /// <remarks/>
        Wilted,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SlopeEnum {
        
        /// <remarks/>
        Flat,
        
        /// <remarks/>
        Rolling,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Easy hill")]
        Easyhill,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Steep hill")]
        Steephill,
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SnowFallConditionEnum {
        
        /// <remarks/>
        Light,
        
        /// <remarks/>
        Average,
        
        /// <remarks/>
        Heavy,
    }
}
