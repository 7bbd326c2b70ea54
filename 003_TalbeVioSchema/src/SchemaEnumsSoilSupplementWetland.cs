namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SoilGroupEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Sedimentary,
        
        /// <remarks/>
        Volcanic,
        
        /// <remarks/>
        Pumice,
        
        /// <remarks/>
        Podzol,
        
        /// <remarks/>
        Sand,
        
        /// <remarks/>
        Peat,
        
        /// <remarks/>
        RecentYGEBGE,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SoilOrderEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Allophanic,
        
        /// <remarks/>
        Brown,
        
        /// <remarks/>
        Gley,
        
        /// <remarks/>
        Granular,
        
        /// <remarks/>
        Melanic,
        
        /// <remarks/>
        Organic,
        
        /// <remarks/>
        Oxidic,
        
        /// <remarks/>
        Pallic,
        
        /// <remarks/>
        Podzol,
        
        /// <remarks/>
        Pumice,
        
        /// <remarks/>
        Recent,
        
        /// <remarks/>
        Semiarid,
        
        /// <remarks/>
        Ultic,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SoilTextureEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Alluvium_Old_river_silt_and_clay_Intermediate_hydrophobicity_1,
        
        /// <remarks/>
        Clay_Intermediate_hydrophobicity_2,
        
        /// <remarks/>
        Loam_and_silt_loam_Intermediate_hydrophobicity_3,
        
        /// <remarks/>
        Loam_and_silt_loam_High_hydrophobicity_4,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_5,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_6,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_7,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_8,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_9,
        
        /// <remarks/>
        Loam_and_silt_loam_Low_hydrophobicity_10,
        
        /// <remarks/>
        Silty_loam_Low_hydrophobicity_11,
        
        /// <remarks/>
        Organic_Soil_12,
        
        /// <remarks/>
        Sandy_loam_Intermediate_hydrophobicity_13,
        
        /// <remarks/>
        Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_14,
        
        /// <remarks/>
        Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_15,
        
        /// <remarks/>
        Sandy_clay_loam_Low_hydrophobicity_16,
        
        /// <remarks/>
        Clay_Intermediate_hydrophobicity_17,
        
        /// <remarks/>
        Clay_Intermediate_hydrophobicity_18,
        
        /// <remarks/>
        Clay_Intermediate_hydrophobicity_19,
        
        /// <remarks/>
        Fine_sandy_loam_Very_low_hydrophobicity_20,
        
        /// <remarks/>
        Fine_sandy_loam_Very_low_hydrophobicity_21,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SoilTextureGroupEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Fine,
        
        /// <remarks/>
        Medium,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SpeciesEnum {
        
        /// <remarks/>
        Dairy,
        
        /// <remarks/>
        Beef,
        
        /// <remarks/>
        Sheep,
        
        /// <remarks/>
        Deer,
        
        /// <remarks/>
        DairyGoat,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SpecificationMethodEnum {
        
        /// <remarks/>
        MonthlyStockRec,
        
        /// <remarks/>
        RSU,
        
        /// <remarks/>
        DairyPeakCowNumbers,
        
        /// <remarks/>
        UserSupplied,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SupplementCategoryEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Hay,
        
        /// <remarks/>
        Silage,
        
        /// <remarks/>
        Baleage,
        
        /// <remarks/>
        DirectFeeding,
        
        /// <remarks/>
        GrainsPulses,
        
        /// <remarks/>
        Straws,
        
        /// <remarks/>
        Greenfeeds,
        
        /// <remarks/>
        Processbyproducts,
        
        /// <remarks/>
        Vegeshortproducts,
        
        /// <remarks/>
        Nutritional,
        
        /// <remarks/>
        Userdefined,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SupplementGeneralTypeEnum {
        
        /// <remarks/>
        HaySilage,
        
        /// <remarks/>
        Maizecerealsilage,
        
        /// <remarks/>
        Wholegrain,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        Baleage,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SupplementTypeDryMatterCalculationEnum {
        
        /// <remarks/>
        Hay,
        
        /// <remarks/>
        Silage,
        
        /// <remarks/>
        Baleage,
        
        /// <remarks/>
        DirectFeeding,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SuppUtilBinEnum {
        
        /// <remarks/>
        RoughManger,
        
        /// <remarks/>
        WireFeeder,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SuppUtilPaddockEnum {
        
        /// <remarks/>
        RoughManger,
        
        /// <remarks/>
        WireFeeder,
        
        /// <remarks/>
        WireHopper,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SuppStorageConditionsEnum {
        
        /// <remarks/>
        GoodShelteredCover,
        
        /// <remarks/>
        StackedInTheOpen,
        
        /// <remarks/>
        OpenPit,
        
        /// <remarks/>
        OpenPitDry,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SuppBlockCategoryEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        AllPastoral,
        
        /// <remarks/>
        SpecificBlocks,
        
        /// <remarks/>
        Animals,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SolidDisposalMethodEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Spreadonselectedblocks,
        
        /// <remarks/>
        Exported,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum SolidEffluentSourceEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Pondsolidssludge,
        
        /// <remarks/>
        Holdingpondseparatedsolids,
        
        /// <remarks/>
        Pondsolidssludgewinteringpad,
        
        /// <remarks/>
        Solidsfromwinteringpad,
        
        /// <remarks/>
        Solidsfromfeedpad,
        
        /// <remarks/>
        Solidsfromloafingpad,
        
        /// <remarks/>
        Importeddairyeffluent,
        
        /// <remarks/>
        ImportedpiggeryeffluentScreened,
        
        /// <remarks/>
        ImportedpiggeryeffluentPond,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum StackStorageMethodEnum {
        
        /// <remarks/>
        NotSpecified,
        
        /// <remarks/>
        NoStorage,
        
        /// <remarks/>
        Open,
        
        /// <remarks/>
        Covered,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum StandOffSurfaceEnum {
        
        /// <remarks/>
        NotSpecified,
        
        /// <remarks/>
        Carbonrichsawdustbarkwoodchips,
        
        /// <remarks/>
        StrawAndGrass,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum TillagesEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Pasture,
        
        /// <remarks/>
        Ploughed,
        
        /// <remarks/>
        Rotavated,
        
        /// <remarks/>
        Topsoiled,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum UnderStoreyEnum {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Mixed,
        
        /// <remarks/>
        Fullpasture,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WetlandAquitardEnum {
        
        /// <remarks/>
        NotSpecified,
        
        /// <remarks/>
        Zero,
        
        /// <remarks/>
        OneMetre,
        
        /// <remarks/>
        TwoMetres,
        
        /// <remarks/>
        ThreeMetres,
        
        /// <remarks/>
        FourMetres,
        
        /// <remarks/>
        FiveMetres,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WetlandConditionTypeEnum {
        
        /// <remarks/>
        Excellent,
        
        /// <remarks/>
        Good,
        
        /// <remarks/>
        Moderate,
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        VeryLow,
        
        /// <remarks/>
        Artificial,
        
        /// <remarks/>
        ArtificialWithLowPerformance,
        
        /// <remarks/>
        ArtificialWithHighPerformance,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WetlandConvergenceEnum {
        
        /// <remarks/>
        LessThan10Pc,
        
        /// <remarks/>
        Between10TO20pc,
        
        /// <remarks/>
        Between20TO50pc,
        
        /// <remarks/>
        Between50TO100pC,
        
        /// <remarks/>
        GreaterThan100pC,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WetlandOffFarmTypeEnum {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        FarmArea,
        
        /// <remarks/>
        MCIArea,
        
        /// <remarks/>
        WaterArea,
        
        /// <remarks/>
        Lifestyle,
        
        /// <remarks/>
        Urban,
        
        /// <remarks/>
        PassThrough,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WetlandTypeEnum {
        
        /// <remarks/>
        NotSpecified,
        
        /// <remarks/>
        Pond,
        
        /// <remarks/>
        Reed,
        
        /// <remarks/>
        Wet,
        
        /// <remarks/>
        Bog,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WinPadBunkerLiningEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Noliningmaterial,
        
        /// <remarks/>
        Carbonrichsawdustbarkwoodchips,
        
        /// <remarks/>
        Soil,
        
        /// <remarks/>
        MatsConcreteOrLowDensityPolyethylene,
        
        /// <remarks/>
        StrawSolidCow,
        
        /// <remarks/>
        StrawSolidDeer,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WinPadConstructionEnum {
        
        /// <remarks/>
        Uncovered,
        
        /// <remarks/>
        Coveredwinteringpadoranimalshelter,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WinPadEffTreatEnum {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        Sprayfromsump,
        
        /// <remarks/>
        HoldingpondSprayinginfrequently,
        
        /// <remarks/>
        HoldingpondSprayregularly,
        
        /// <remarks/>
        HoldingpondStirsprayregularly,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2 pond + discharge")]
        Item2ponddischarge,
        
        /// <remarks/>
        Allexported,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WinPadFeedingRegimeEnum {
        
        /// <remarks/>
        Winteringpadgrazing,
        
        /// <remarks/>
        SupplementedOnPadsOnly,
    }
}
