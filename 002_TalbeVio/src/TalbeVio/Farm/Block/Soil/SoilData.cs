/*
 * Supplies per-block soil parameters to the nutrient, leaching and drainage calculations, drawing
 * on entered advanced values, soil type values, soil tests, fixed texture tables and built-in
 * per-group and per-order tables. Most numeric properties are computed on first read and cached in
 * a nullable field, so later changes to the inputs are not picked up. Table fallbacks go through
 * ReadSoilData, which takes the first usable source in a fixed precedence. The tables live in a
 * nested SoilDatabase, built once on first use and shared by every instance through a static
 * field. The constructor can fill in a missing soil group from the soil order, writing it into the
 * supplied description, before any property is read. The report methods turn the same inputs into
 * parameter report sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Reports;

namespace TalbeVio.Farm.Block.Soil
{
    class SoilData
    {
        #region Data
        public const int SOIL_LAYERS = 15;
        public const int QTK_Conv = 27;
        private static SoilDatabase _database = null;
        /// <summary>
        /// These four tables are keyed by the description's texture group and read by ThetaFC,
        /// ThetaWP, ThetaMax and ThetaGpClay. Only NotSet, Fine and Medium have entries.
        /// </summary>
        private static Dictionary<SoilTextureGroupEnum, double> _thetaFC = new Dictionary<SoilTextureGroupEnum, double>() { { SoilTextureGroupEnum.NotSet, 11 }, { SoilTextureGroupEnum.Fine, 31 }, { SoilTextureGroupEnum.Medium, 39 } };
        private static Dictionary<SoilTextureGroupEnum, double> _thetaWP = new Dictionary<SoilTextureGroupEnum, double>() { { SoilTextureGroupEnum.NotSet, 5 }, { SoilTextureGroupEnum.Fine, 15 }, { SoilTextureGroupEnum.Medium, 25 } };
        private static Dictionary<SoilTextureGroupEnum, double> _thetaMax = new Dictionary<SoilTextureGroupEnum, double>() { { SoilTextureGroupEnum.NotSet, 43 }, { SoilTextureGroupEnum.Fine, 50 }, { SoilTextureGroupEnum.Medium, 58 } };
        private static Dictionary<SoilTextureGroupEnum, double> _thetaGpClay = new Dictionary<SoilTextureGroupEnum, double>() { { SoilTextureGroupEnum.NotSet, 12 }, { SoilTextureGroupEnum.Fine, 25 }, { SoilTextureGroupEnum.Medium, 38 } };
        /// <summary>
        /// Looked up by GetOlsenPU. NotSet maps to 0, and a group not listed here throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<SoilGroupEnum, double> _olsenPU = new Dictionary<SoilGroupEnum, double>() { { SoilGroupEnum.NotSet, 0 }, { SoilGroupEnum.Sedimentary, 30 }, { SoilGroupEnum.Volcanic, 30 }, { SoilGroupEnum.Pumice, 45 }, { SoilGroupEnum.Podzol, 30 }, { SoilGroupEnum.Sand, 30 }, { SoilGroupEnum.Peat, 45 }, { SoilGroupEnum.RecentYGEBGE, 30 } };
        #endregion

        #region Properties

        /// <summary>
        /// Builds the shared tables on first access. Every later call from any SoilData instance
        /// reuses the same SoilDatabase and its dictionaries.
        /// </summary>
        private static SoilDatabase Database { get { if (_database == null) { _database = new SoilDatabase(); } return _database; } }

        /// <summary>
        /// Computed on first read and then cached. A positive anion storage capacity from the soil
        /// tests takes precedence, then a specified soil type value, then the order or group table
        /// through ReadSoilData. StructInteg reads this value, so reading StructInteg also computes
        /// and caches it.
        /// </summary>
        public double AnionStorageCapcity
        {
            get
            {
                if (!this._asc.HasValue)
                {
                    this._asc = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiASC, this, SoilType.ASCSpecified ? SoilType.ASC : -1, Tests.ASC, false));
                }
                return this._asc.Value;
            }
        }
        private double? _asc = null;

        /// <summary>
        /// C (from entered value, top soil texture or soil data)
        /// </summary>
        public double Carbon
        {
            // Cached after the first read. Precedence is a positive advanced carbon percent, then
            // a fixed value for a few top-soil textures, then ReadSoilData with an input of 0. In
            // that last case only a specified soil type value or the tables can supply the result.
            get
            {
                if (!this._carbon.HasValue)
                {
                    if(this.AdvancedSoilType.CarbonPercent > 0)
                    {
                        this._carbon = AdvancedSoilType.CarbonPercent;
                    }
                    else
                    {
                        // Only the listed textures have fixed carbon values. Every other texture,
                        // including NotSet, falls to the default branch.
                        switch (this.Description.TopSoilTexture)
                        {
                            case SoilTextureEnum.Loam_and_silt_loam_High_hydrophobicity_4:
                                this._carbon = 21;
                                break;
                            case SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_6:
                                this._carbon = 31.37;
                                break;
                            case SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_7:
                                this._carbon = 24.31;
                                break;
                            case SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_8:
                                this._carbon = 9.1;
                                break;
                            case SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_9:
                                this._carbon = 13.1;
                                break;
                            case SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_10:
                                this._carbon = 23.69;
                                break;
                            case SoilTextureEnum.Fine_sandy_loam_Very_low_hydrophobicity_20:
                                this._carbon = 20;
                                break;
                            default:
                                this._carbon = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiCarbon, this, SoilType.CarbonPercentSpecified ? SoilType.CarbonPercent : -1, 0, false));
                                break;
                        }
                    }
                }
                return this._carbon.Value;
            }
        }
        private double? _carbon = null;

        /// <summary>
        /// Cached on first read. The setter writes the cache directly, so a set value replaces any
        /// derived one and is never recomputed. GetProportionOfDrainage passes this value into the
        /// drainage spacing calculation.
        /// </summary>
        public double ClaySubSoil
        {
            get
            {
                if (!this._claySubSoil.HasValue)
                {
                    // A soil with no group gets a fixed 20 before the advanced sub-soil value is
                    // checked, so a positive advanced value is ignored in that case.
                    if (this.Description.SoilGroup == SoilGroupEnum.NotSet)
                    {
                        this._claySubSoil = 20;
                    }
                    else if (AdvancedSoilType.SubSoilPercent > 0)
                    {
                        this._claySubSoil = AdvancedSoilType.SubSoilPercent;
                    }
                    else
                    {
                        // For Ultic or Gley orders and Sedimentary or RecentYGEBGE groups with a
                        // texture group specified, the value comes from the texture group table
                        // rather than the soil tables. For example, Fine gives 25 and Medium gives
                        // 38. The description report uses the same order and group test to decide
                        // whether to list the sub-soil textural group.
                        if(
                            this.Description.TextureGroupSpecified &&
                            (
                                this.Description.SoilOrder == SoilOrderEnum.Ultic
                                || this.Description.SoilOrder == SoilOrderEnum.Gley
                                || this.Description.SoilGroup == SoilGroupEnum.Sedimentary
                                || this.Description.SoilGroup == SoilGroupEnum.RecentYGEBGE
                            )
                        )
                        {
                            this._claySubSoil = ThetaGpClay;
                        }
                        else
                        {
                            // Uses the same soiClay lookup and soil type clay percent that Clay
                            // uses as its last fallback.
                            this._claySubSoil = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiClay, this, SoilType.ClayPercentSpecified ? SoilType.ClayPercent: -1, 0, false));
                        }
                    }
                }
                return this._claySubSoil.Value;
            }
            set
            {
                this._claySubSoil = value;
            }
        }
        private double? _claySubSoil = null;

        /// <summary>
        /// Cached on first read. Precedence is a positive advanced clay percent, then the
        /// ClayContent table for a set top-soil texture, then ReadSoilData. A negative advanced
        /// clay percent fails both of the first two tests and falls through to ReadSoilData even
        /// when a texture is set.
        /// </summary>
        public double Clay
        {
            get
            {
                if (!this._clay.HasValue)
                {
                    if (this.AdvancedSoilType.ClayPercent > 0)
                    {
                        this._clay = AdvancedSoilType.ClayPercent;
                    }
                    else if (this.Description.TopSoilTexture != SoilTextureEnum.NotSet && AdvancedSoilType.ClayPercent == 0)
                    {
                        // A texture with no entry in ClayContent throws KeyNotFoundException. For
                        // example, Clay_Intermediate_hydrophobicity_2 gives 38.
                        this._clay = Database.ClayContent[Description.TopSoilTexture];
                    }
                    else
                    {
                        this._clay = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiClay, this, SoilType.ClayPercentSpecified ? SoilType.ClayPercent : -1, 0, false));
                    }
                }
                return this._clay.Value;
            }
        }
        private double? _clay = null;

        public double BulkDensity
        {
            get
            {
                if (!this._bulkdensity.HasValue)
                {
                    // A positive advanced bulk density wins over a specified soil type value
                    // because ReadSoilData tests the input value first. With neither present, the
                    // order or group table supplies it.
                    this._bulkdensity = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiBD, this, SoilType.BulkDensitySpecified ? SoilType.BulkDensity : -1, AdvancedSoilType.BulkDensity, false)); 
                }
                return this._bulkdensity.Value;
            }
        }
        private double? _bulkdensity = null;


        /// <summary>
        /// Cached on first read. When both Clay and Carbon are nonzero, the value is computed from
        /// ASC, clay and carbon and clamped to the range 0 to 1. Reading it therefore forces those
        /// three properties to be computed and cached too. Otherwise it falls back to a positive
        /// soil type value, the advanced value or the tables.
        /// </summary>
        public double StructInteg
        {
            get
            {
                if (!this._structInteg.HasValue)
                {
                    if (this.Clay != 0 && this.Carbon != 0)
                    {
                        // Example: ASC 41, clay 28 and carbon 6.6 give 0.41 + 5.29/5 + 2.57/8.5 −
                        // 0.7 ≈ 1.07. Dividing by 2.3 gives about 0.465, so the result is about
                        // 0.535. Larger ASC, clay or carbon lowers the result, and the clamps
                        // below keep it within 0 to 1.
                        double calc = 1 -( ((this.AnionStorageCapcity / 100) + (Math.Sqrt(this.Clay) / 5) + (Math.Sqrt(this.Carbon) / 8.5) - 0.7) / 2.3);
                        if (calc > 1)
                        {
                            this._structInteg = 1;
                        }
                        else if (calc < 0)
                        {
                            this._structInteg = 0;
                        }
                        else
                        {
                            this._structInteg = calc;
                        }
                    }
                    else
                    {
                        // This fallback takes the group and order from the description directly. A
                        // soil type value of zero or less is passed as -1, so ReadSoilData skips
                        // it instead of using zero.
                        this._structInteg = ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiStructinteg, this.Description.SoilGroup, this.Description.SoilOrder, SoilType.StructIntegSpecified && SoilType.StructInteg > 0 ? SoilType.StructInteg: -1, AdvancedSoilType.StrucInteg, false));
                    }
                }
                return this._structInteg.Value;
            }
        }
        private double? _structInteg = null;

        /// <summary>
        /// ThetaFC and the three Theta properties below are not cached; each reads its static
        /// texture group table on every call. A TextureGroup with no entry throws
        /// KeyNotFoundException. For example, Fine gives field capacity 31, wilting point 15 and
        /// maximum 50.
        /// </summary>
        public double ThetaFC
        {
            get
            {
                return _thetaFC[this.Description.TextureGroup];
            }
        }

        public double ThetaWP
        {
            get
            {
                return _thetaWP[this.Description.TextureGroup];
            }
        }

        public double ThetaMax
        {
            get
            {
                return _thetaMax[this.Description.TextureGroup];
            }
        }

        public double ThetaGpClay
        {
            get
            {
                return _thetaGpClay[this.Description.TextureGroup];
            }
        }

        /// <summary>
        /// Description, Tests, Settings and SoilType read straight through to the wrapped soil
        /// object on every call. They therefore reflect later changes to it, unlike the cached
        /// numeric properties.
        /// </summary>
        public SoilDescriptionType Description
        {
            get
            {
                return _soil.SoilDescription;
            }
        }

        public SoilTestsType Tests
        {
            get
            {
                return _soil.SoilTests;
            }
        }

        public SoilSettingsType Settings
        {
            get
            {
                return _soil.SoilSettings;
            }
        }

        public SoilTypeType SoilType
        {
            get
            {
                return _soil.SoilType;
            }
        }

        /// <summary>
        /// Set only by the constructor. The shorter constructors supply a newly constructed
        /// AdvSoilType.
        /// </summary>
        public AdvSoilType AdvancedSoilType { get; private set; }

        /// <summary>
        /// Creates a drainage object on first read if the constructor received null, so callers
        /// never get null back.
        /// </summary>
        public SoilDrainage Drainage
        {
            get
            {
                if (this._drainage == null)
                {
                    this._drainage = new SoilDrainage(new SoilDrainageType());
                }
                return this._drainage;
            }
        }
        /// <summary>
        /// Held by reference. The constructor may write a derived soil group into this object's
        /// description.
        /// </summary>
        private BlockTypeSoil _soil;
        private SoilDrainage _drainage;
        #endregion

        #region Constuctors

        /// <summary>
        /// Stores the given objects without copying them. The soil group step has to run here,
        /// before any cached property is read, because ClaySubSoil, GetDrainageClass, GetPESo and
        /// other members branch on whether SoilGroup is NotSet.
        /// </summary>
        public SoilData(BlockTypeSoil soil, SoilDrainage drainage, AdvSoilType advSoil)
        {
            this.AdvancedSoilType = advSoil;
            this._soil = soil;
            this._drainage = drainage;
            
            //check change of Soil Group
            // only check against the Soil Description
            // soil group needs to be lower most level of overall soil description
            // if the corresponding soil group is reqired, it can be retrieve later on
            if (this._soil.SoilDescription.SoilOrder != SoilOrderEnum.NotSet
                && this._soil.SoilDescription.SoilGroup == SoilGroupEnum.NotSet)
            {
                // When the args carry the order, the soiGroup lookup reaches the order table's
                // soiGroup row. That row holds each order's related group as a number, built by
                // GetSoilGroupForOrder. The number is converted back to the enum and written into
                // the caller's description.
                int valueGroup = (int)this.ReadSoilData(SoilDataEnum.soiGroup);
                this._soil.SoilDescription.SoilGroup = Utils.GetEnum<SoilGroupEnum>(valueGroup);
            }
        }

        /// <summary>
        /// Chains to the main constructor with a new AdvSoilType.
        /// </summary>
        public SoilData(BlockTypeSoil soil, SoilDrainage drainage)
            : this(soil, drainage, new AdvSoilType())
        {
        }

        /// <summary>
        /// Chains with a SoilDrainage from its parameterless constructor and, through the next
        /// constructor, a new AdvSoilType.
        /// </summary>
        public SoilData(BlockTypeSoil soil)
            : this(soil, new SoilDrainage())
        {
        }

        #endregion

        #region Parameter Report

        /// <summary>
        /// The labels distinguish entered values from defaults. With a named soil type, both order
        /// and group are marked as defaults. With only an order, just the group is marked as
        /// default. Otherwise the group alone is listed.
        /// </summary>
        public ParametersSectionReportType CreateSoilDescriptionParameterReport()
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            builder.NewSection("Soil description");

            if (!String.IsNullOrEmpty(SoilType.Name))
            {
                builder.CreateItem("Soil type", SoilType.Name);
                builder.CreateItem("Soil order (default)", builder.GetXmlEnumAttributeValue(this.Description.SoilOrder));
                builder.CreateItem("Soil group (default)", builder.GetXmlEnumAttributeValue(this.Description.SoilGroup));
            }
            else if (Description.SoilOrder != SoilOrderEnum.NotSet)
            {
                builder.CreateItem("Soil order", builder.GetXmlEnumAttributeValue(this.Description.SoilOrder));
                builder.CreateItem("Soil group (default)", builder.GetXmlEnumAttributeValue(this.Description.SoilGroup));
            }
            else
            {
                builder.CreateItem("Soil group", builder.GetXmlEnumAttributeValue(this.Description.SoilGroup));
            }


            var soilDescr = builder.NewSubSection("Top soil texture");

            soilDescr.CreateItem("Stony top soil", this.Description.IsStony);
            soilDescr.CreateItem("Compacted top soil", this.Description.IsCompacted);

            // This is the same order and group test that lets ClaySubSoil use the texture group
            // value, so the textural group is listed only when it can affect that calculation.
            if (this.Description.SoilOrder == SoilOrderEnum.Ultic
                || this.Description.SoilOrder == SoilOrderEnum.Gley
                || this.Description.SoilGroup == SoilGroupEnum.Sedimentary
                || this.Description.SoilGroup == SoilGroupEnum.RecentYGEBGE)
            {
                soilDescr.CreateItem("Sub-soil textural group", builder.GetXmlEnumAttributeValue(this.Description.TextureGroup));
            }

            // The depth item is shown only with a parent material set, matching AdjustLeaching,
            // which uses the two together.
            if (this.Description.ParentMaterial != ParentMaterialEnum.Undefined)
            {
                soilDescr.CreateItem("Non-standard soil layer", builder.GetXmlEnumAttributeValue(this.Description.ParentMaterial));
                soilDescr.CreateItem("Depth to non-standard layer", builder.GetXmlEnumAttributeValue(this.Description.DepthToStones));
            }

            return builder.CurrentSection;
        }

        /// <summary>
        /// A K leaching potential of zero is reported as not set. Any other value, including a
        /// negative one, is mapped to a band label by GetKLeachingDescription.
        /// </summary>
        public ParametersSectionReportType CreateSoilSettingsParameterReport()
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType result = builder.NewSection("Soil settings");

            if (this.Settings.KLeachingPotential != 0)
            {
                builder.CreateItem("K leaching (%s)", GetKLeachingDescription());
            }
            else
            {
                builder.CreateNamedItem("K leaching potential not set");
            }

            return result;
        }

        /// <summary>
        /// When addTestValues is false, the nutrient test list is left out, but the sulphur, ASC
        /// and reserve K items are still added. Sulphur tests appear only when positive. ASC and
        /// TBK reserve K always appear and show Not entered when zero or less.
        /// </summary>
        public ParametersSectionReportType CreateSoilTestsParameterReport(bool addTestValues=true)
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType result = builder.NewSection("Soil tests");

            if(addTestValues)
            {
                ParametersSectionNutrientListReportType nutrientsInTest = new ParametersSectionNutrientListReportType();
                nutrientsInTest.Add("Olsen P", this.Tests.OlsenP);
                nutrientsInTest.Add("QT K", this.Tests.QTK);
                nutrientsInTest.Add("QT Ca", this.Tests.QTCa);
                nutrientsInTest.Add("QT Mg", this.Tests.QTMg);
                nutrientsInTest.Add("QT Na", this.Tests.QTNa);

                ParametersSectionNutrientListsReportType nutrientListSection = new ParametersSectionNutrientListsReportType();
                nutrientListSection.Add(nutrientsInTest);

                result.Add(nutrientListSection);
            }

            // Organic S, total S and QT SO4 are the sulphur sources that GetPESo tries, in that
            // order.
            if (this.Tests.OrganicS > 0)
            {
                builder.CreateItem("Organic S", String.Empty, this.Tests.OrganicS);
            }

            if (this.Tests.TotalS > 0)
            {
                builder.CreateItem("Total S", "mg/kg", this.Tests.TotalS);
            }

            if (this.Tests.QTSO4 > 0)
            {
                builder.CreateItem("QT SO4", String.Empty, this.Tests.QTSO4);
            }

            if (this.Tests.ASC > 0)
            {
                builder.CreateItem("Anion storage capacity or phosphate retention", this.Tests.ASC);
            }
            else
            {
                builder.CreateItem("Anion storage capacity or phosphate retention", "Not entered");
            }

            if (this.Tests.TBKReserveK > 0)
            {
                builder.CreateItem("TBK reserve K test", this.Tests.TBKReserveK);
            }
            else
            {
                builder.CreateItem("TBK reserve K test", "Not entered");
                // The K reserve status choice is reported only when no TBK reserve K test has been
                // entered.
                if (this.Tests.KReserveStatusOption == KReserveStatusEnum.Usedefault)
                {
                    builder.CreateItem("K reserve status", "Use default");
                }
                else
                {
                    builder.CreateItem("K reserve status", this.Tests.KReserveStatusOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Create the information section for advanced soil parameters 
        /// </summary>
        /// <returns>to be added to the report</returns>
        public ParametersSectionReportType CreateAdvancedSoilParameterReport()
        {
            // The change-in-mineralisation items go into the section first, followed by each
            // advanced value formatted through ZeroOrMore.
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType section = builder.NewSection("Avanced soil settings");

            // Adds its items directly to the section passed in, so their position depends on this
            // call coming before the items below.
            this.AddChangeInMineralisationParamterReport(section);

            // Wraps the builder's ZeroOrMore so every item below formats its value the same way.
            Func<Object, Object> getZeroOrMore = (value) => builder.ZeroOrMore(value);

            // General Soil parameters

            section.Add(builder.CreateItem("Bulk density", "kg/m³", AdvancedSoilType.BulkDensity, getZeroOrMore));
            section.Add(builder.CreateItem("Structural integrity", String.Empty, AdvancedSoilType.StrucInteg, getZeroOrMore));

            section.Add(builder.CreateItem("Carbon", "%", AdvancedSoilType.CarbonPercent, getZeroOrMore));
            section.Add(builder.CreateItem("Clay", "%", AdvancedSoilType.ClayPercent, getZeroOrMore));
            section.Add(builder.CreateItem("pH", String.Empty, AdvancedSoilType.QTpH, getZeroOrMore));
            section.Add(builder.CreateItem("Sub soil clay", "%", AdvancedSoilType.SubSoilPercent, getZeroOrMore));

            section.Add(builder.CreateItem("Soil moisture at wilting point", "mm/1000 mm soil", AdvancedSoilType.WiltingPoint, getZeroOrMore));
            section.Add(builder.CreateItem("Soil moisture at field capacity", "mm/1000 mm soil", AdvancedSoilType.FieldCapacity, getZeroOrMore));
            section.Add(builder.CreateItem("Soil moisture at saturation", "mm/1000 mm soil", AdvancedSoilType.Saturation, getZeroOrMore));

            return section;
        }

        /// <summary>
        /// Method returns the drainage proportion of the soil. <br/>
        /// For a Moled soil (Method of drainage = Mole) the proportion drained is multiplied by 0.8.
        /// </summary>
        /// <param name="stockUnits">Stock Units, used for the drainage spacing</param>
        /// <returns>0.0 or the drained proportion multiplied by 0.8</returns>
        public double GetProportionOfDrainage(double stockUnits)
        {
            // A moled soil skips the spacing calculation and is not capped. For example, 50
            // percent drained gives 0.5 × 0.8 = 0.4.
            if (IsMoled())
            {
                return (this.Drainage.ProportionDrained / 100) * 0.8;
            }

            if (this.Drainage.DrainageMethod != DrainageMethodEnum.None)
            {
                // The spacing value depends on sub-soil clay, the drain depth converted to metres
                // by GetSoilDepth, and the stock units. A drain depth that GetSoilDepth does not
                // list converts to 0.
                double drainageSpacing = this.Drainage.GetDrainageSpacing(this.ClaySubSoil, GetSoilDepth(this.Drainage.DepthToDrain), stockUnits);
                double drainagePendVal = (this.Drainage.ProportionDrained / 100) * drainageSpacing;

                // Caps the drained share at 1 before scaling. For example, 60 percent with a
                // spacing value of 2 gives 1.2, which is capped to 1, so the result is 0.8. With
                // no drainage method the result is 0.
                if (drainagePendVal > 1)
                {
                    drainagePendVal = 1;
                }
                return drainagePendVal * 0.8;
            }
            return 0;
        }

        /// <summary>
        /// Create report items for the 'Change in Mineralisation' section. 
        /// </summary>
        /// <param name="parent">The section where to add the report items to</param>
        private void AddChangeInMineralisationParamterReport(ParametersSectionReportType parent)
        {
            // True when any of these mineralisation values is not None or is positive. A zero or
            // negative number counts as not entered, and the measurement method alone does not
            // count.
            Boolean exists = (this.AdvancedSoilType.OMStatus != OMStatusEnum.None) 
                || (this.AdvancedSoilType.ROCOfC > 0) 
                || (this.AdvancedSoilType.NumYearsChange > 0) 
                || (this.AdvancedSoilType.InitialCContent > 0) 
                || (this.AdvancedSoilType.FinalCContent > 0);

            ParameterReportBuilder builder = new ParameterReportBuilder();

            // With nothing entered, a single use-default item is added and the method returns.
            if(!exists)
            {
                parent.Add(builder.CreateItem("Use default rate of change", String.Empty));
                return;
            }

            if (this.AdvancedSoilType.OMStatus != OMStatusEnum.None)
            {
                parent.Add(builder.CreateItem("Organic matter status", this.AdvancedSoilType.OMStatus));
            }

            if(this.AdvancedSoilType.ROCOfC > 0)
            {
                parent.Add(builder.CreateItem("Rate of change of C", "lg C/ha/yr", this.AdvancedSoilType.ROCOfC));
            }

            // Initial content, final content and years are reported together whenever any one of
            // the three is positive, so zero values can appear alongside a set one.
            exists = (this.AdvancedSoilType.NumYearsChange > 0) 
                || (this.AdvancedSoilType.InitialCContent > 0) 
                || (this.AdvancedSoilType.FinalCContent > 0);

            if (exists)
            {
                if (this.AdvancedSoilType.CMeasurementMethod != CMeasurementMethodEnum.None)
                {
                    parent.Add(builder.CreateItem("C measurement method", String.Empty, this.AdvancedSoilType.CMeasurementMethod));
                }
                parent.Add(builder.CreateItem("Initial carbon content", String.Empty, this.AdvancedSoilType.InitialCContent));
                parent.Add(builder.CreateItem("Final carbon content", String.Empty, this.AdvancedSoilType.FinalCContent));
                parent.Add(builder.CreateItem("Number of years change occured over", String.Empty, this.AdvancedSoilType.NumYearsChange));
            }
        }

        #endregion

        /// <summary>
        /// Returns a leaching multiplier that starts at 1 and changes only when DepthToStones is
        /// nonzero and a parent material is defined. A layer shallower than 0.6 m raises it by the
        /// shortfall times the parent material factor, and a border dyke multiplies it by a second
        /// factor. Example: Item0204m gives 0.3 m; with Sandy that is 1 + 0.3 × 1.4 = 1.42, and
        /// with a border dyke 1.42 × 1.25 = 1.775.
        /// </summary>
        public double AdjustLeaching(bool hasBorderDyke)
        {
            double result = 1;
            // An enum value of zero skips the adjustment, so the multiplier stays 1 even when a
            // parent material is set.
            if ((Int32)this.Description.DepthToStones != 0)
            {
                double depth = this.GetSoilDepth();
                if (this.Description.ParentMaterial != ParentMaterialEnum.Undefined)
                {
                    // At 0.6 m or deeper, only the border dyke factor can apply. A parent material
                    // other than Stony, Sandy or StonyMatrix makes both factor methods throw
                    // NotSupportedException.
                    if (depth < 0.6)
                    {
                        result = 1 + ((0.6 - depth) * this.GetParentMaterialLeachingFactor());
                    }
                    if (hasBorderDyke)
                    {
                        result *= this.GetParentMaterialBorderLeachingFactor();
                    }
                }
            }
            return result;
        }

        #region Get Methods

        /// <summary>
        /// Uses the first available sulphur source in a fixed order. A positive organic S test is
        /// used directly, then total S converted with a group-specific line, then QT SO4, then a
        /// group default from SoilModel. If no group is set, the result is 10.
        /// </summary>
        public Int32 GetPESo(SoilTestsType soilTest)
        {
            Int32 result = 0;
            if (soilTest.OrganicS > 0)
            {
                result = soilTest.OrganicS.Round();
            }
            else if (soilTest.TotalS > 0)
            {
                Double increment = 0;
                // TotalS is divided by 10000 before each group's slope and intercept are applied.
                // Example for the default branch: TotalS 500 gives 4.84 + 104.6 × 0.05 = 10.07,
                // which rounds to 10.
                switch (this.Description.SoilGroup)
                {
                    case SoilGroupEnum.Pumice:
                        increment = 2.61 + (99.2 * (soilTest.TotalS / 10000));
                        break;
                    case SoilGroupEnum.Peat:
                        increment = 9.2 + (36.3 * (soilTest.TotalS / 10000));
                        break;
                    case SoilGroupEnum.Volcanic:
                        increment = 5.21 + (97.5 * (soilTest.TotalS / 10000));
                        break;
                    default:
                        increment = 4.84 + (104.6 * (soilTest.TotalS / 10000));
                        break;

                }
                // Results from total S are capped at 25. For example, TotalS 2500 in the default
                // branch gives 4.84 + 26.15 = 30.99, so 25 is returned.
                result = Math.Min(25, increment.Round());
            }
            else if (soilTest.QTSO4 > 0)
            {
                // QT SO4 is capped at 20 before conversion. For example, 10 gives (10 + 0.012) /
                // 0.884 ≈ 11.3 before rounding, and any value above 20 gives about 22.6 before
                // rounding.
                result = ((Math.Min(20, soilTest.QTSO4) + 0.012) / 0.884).Round();


            }
            else if (this.Description.SoilGroup != SoilGroupEnum.NotSet)
            {
                // Reached only when no test value is positive and a group is set.
                result = SoilModel.GetSoilTestForSulphate(this.Description.SoilGroup);
            }
            else
            {
                result = 10;
            }
            return result;
        }

        /// <summary>
        /// Uses this soil's own tests.
        /// </summary>
        public Int32 GetPESo()
        {
            return GetPESo(this.Tests);
        }

        /// <summary>
        /// Returns the advanced pH when it is nonzero. Otherwise the default is 5.7, except 5.8 for
        /// a non-peat soil on a dairy farm.
        /// </summary>
        public Double GetSoilpH(bool isDairyOnFarm)
        {
            if (this.AdvancedSoilType.QTpH == 0)
            {
                if (isDairyOnFarm)
                {
                    if (this.Description.SoilGroup == SoilGroupEnum.Peat)
                    {
                        return 5.7d;
                    }
                    return 5.8d;
                }
                return 5.7d;
            }
            return this.AdvancedSoilType.QTpH;
        }

        /// <summary>
        /// Delegates to SoilModel and uses none of this instance's fields.
        /// </summary>
        public double CalculateRunOffPropensity(BaseBlock block, double proportionDrained)
        {
            return SoilModel.CalculateRunOffPropensity(block, proportionDrained);
        }


        /// <summary>
        /// Resolves one soil parameter from the first usable source and also stores it in
        /// args.Value. The order is: a positive input value; a soil type value of zero or more, so
        /// -1 means absent; the Sand group row when IsSand is set; the order table; the group
        /// table. A key missing from the chosen table throws KeyNotFoundException.
        /// </summary>
        public double ReadSoilData(SoilDataEventArgs args)
        {
            if (args.InputValue > 0)
            {
                args.Value = args.InputValue;
            }
            else if (args.SoilTypeValue > -1)
            {
                args.Value = args.SoilTypeValue;
            }
            else if (args.IsSand)
            {
                args.Value = Database.SoilGroupData[args.SoilData][SoilGroupEnum.Sand];
            }
            else if (args.SoilOrder != SoilOrderEnum.NotSet)
            {
                // Whenever an order is set, the order table takes precedence over the group table,
                // even when a group is also set. The soiGroup key exists only in the order table,
                // which is how the constructor derives a group from an order.
                args.Value = Database.SoilOrderData[args.SoilData][args.SoilOrder];
            }
            else if (args.SoilData == SoilDataEnum.soiGroup)
            {
                // With no order, a soiGroup request returns the current group's numeric value as
                // it stands, without a table lookup.
                args.Value = (double)args.SoilGroup;
            }
            else if (args.SoilGroup != SoilGroupEnum.NotSet)
            {
                args.Value = Database.SoilGroupData[args.SoilData][args.SoilGroup];
            }
            else
            {
                // With no usable source the result is 0. StructInteg treats a zero clay or carbon
                // result as a reason to skip its formula.
                args.Value = 0;
            }
            return args.Value;

        }

        /// <summary>
        /// Builds args from this instance with only the data key given. The constructor uses this
        /// overload for the soiGroup lookup.
        /// </summary>
        public double ReadSoilData(SoilDataEnum data)
        {
            return this.ReadSoilData(new SoilDataEventArgs(data, this));
        }

        /// <summary>
        /// True for the two shallowest depth bands, which GetSoilDepth converts to 0.15 m and 0.3
        /// m.
        /// </summary>
        public Boolean IsShallow()
        {
            return this.Description.DepthToStones == DepthLayersEnum.Item0102m || this.Description.DepthToStones == DepthLayersEnum.Item0204m;
        }

        /// <summary>
        /// GetProportionOfDrainage uses this to choose its uncapped moled path.
        /// </summary>
        public Boolean IsMoled()
        {
            return this.Drainage.DrainageMethod == DrainageMethodEnum.Moletilesystem;
        }

        #region Parent Material Methods

        /// <summary>
        /// AdjustLeaching multiplies this factor by the shortfall in metres below 0.6 m. Any parent
        /// material without a listed factor, such as Undefined, throws.
        /// </summary>
        public Double GetParentMaterialLeachingFactor()
        {
            switch (this.Description.ParentMaterial)
            {
                case ParentMaterialEnum.Stony:
                    return 1.26;
                case ParentMaterialEnum.Sandy:
                    return 1.4;
                case ParentMaterialEnum.StonyMatrix:
                    return 0.7;
                default:
                    throw new NotSupportedException(String.Format("No Leaching factor for ParentMaterial [{0}]", this.Description.ParentMaterial));
            }
        }

        /// <summary>
        /// The multiplier AdjustLeaching applies when the block has a border dyke. It supports the
        /// same three parent materials as the leaching factor.
        /// </summary>
        public Double GetParentMaterialBorderLeachingFactor()
        {
            switch (this.Description.ParentMaterial)
            {
                case ParentMaterialEnum.Stony:
                    return 1.13;
                case ParentMaterialEnum.Sandy:
                    return 1.25;
                case ParentMaterialEnum.StonyMatrix:
                    return 1.05;
                default:
                    throw new NotSupportedException(String.Format("No Leaching border factor for ParentMaterial [{0}]", this.Description.ParentMaterial));
            }
        }
        #endregion

        /// <summary>
        /// Converts a depth band to a fixed depth in metres. Any value not listed returns 0.0.
        /// </summary>
        public Double GetSoilDepth(DepthLayersEnum depth)
        {
            switch (depth)
            {
                case DepthLayersEnum.Item0102m:
                    return 0.15;
                case DepthLayersEnum.Item0204m:
                    return 0.3;
                case DepthLayersEnum.Item0406m:
                    return 0.5;
                case DepthLayersEnum.Item0608m:
                    return 0.7;
                case DepthLayersEnum.Item0810m:
                    return 0.9;
                case DepthLayersEnum.Item1013m:
                    return 1.15;
                case DepthLayersEnum.Item13m:
                    return 1.5;
                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Converts this soil's DepthToStones band, shown in reports as the depth to the
        /// non-standard layer.
        /// </summary>
        public Double GetSoilDepth()
        {
            return GetSoilDepth(this.Description.DepthToStones);
        }

        /// <summary>
        /// RunOffPropensityPropPen holds 1 to 5, so the factor equals group for groups 1 to 5, and
        /// any other group throws IndexOutOfRangeException. Example: Poor drainage at 0.08 with
        /// group 3 gives 0.24.
        /// </summary>
        public static Double GetRunOffPropensity(DrainageClassEnum drainage, Int32 group)
        {
            return Database.RunOffPropensity[drainage] * Database.RunOffPropensityPropPen[group - 1];
        }

        /// <summary>
        /// Static lookup into the _olsenPU table; it does not depend on any instance.
        /// </summary>
        public static double GetOlsenPU(SoilGroupEnum group)
        {
            return _olsenPU[group];
        }

        /// <summary>
        /// Passes ts as a delegate, so the drainage object can look up drainage class values
        /// through this soil's ReadSoilData.
        /// </summary>
        public Int32 GetCurrentProfileDrainageClass(Double proportionDrained)
        {
            return this.Drainage.GetCurrentProfileDrainageClass(proportionDrained, ts);
        }

        // Get the drainage class for this soil.
        // It is possible to override this value using the Soil Drainage option of Profile Drainage Class.
        public DrainageClassEnum GetDrainageClass()
        {
            // The profile drainage class is passed as the input value, so a positive class number
            // is returned ahead of the soil type and table values. The double result is converted
            // to an int and then to the enum. A soil with no group returns Moderatelywell without
            // consulting the tables.
            if (this.Description.SoilGroup != SoilGroupEnum.NotSet)
            {
                return Utils.GetEnum<DrainageClassEnum>(Convert.ToInt32((
                    this.ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiDrainageclass, this, -1, (Int32)Drainage.ProfileDrainageClass))
                    )));
            }
            else
            {
                return DrainageClassEnum.Moderatelywell;
            }
            
        }

        /// <summary>
        /// Usedefault and Never share one value. Any other unlisted condition throws
        /// NotSupportedException.
        /// </summary>
        public Double GetHydroGamma()
        {
            switch (this.Drainage.HydrophobicCondition)
            {
                case HydrophobicityEnum.Usedefault:
                    return 0.0484;
                case HydrophobicityEnum.Never:
                    return 0.0484;
                case HydrophobicityEnum.Occasionally:
                    return 0.2644;
                case HydrophobicityEnum.Frequently:
                    return 0.6077;
                default:
                    throw new NotSupportedException("GetHydroGamma(): The Hydrophobicity value of [" + this.Drainage.HydrophobicCondition.ToString() + "] is not supported.");
            }
        }

        /// <summary>
        /// Values fall as drainage improves, from 0.508 for VeryPoor to 0.038 for Well. Any other
        /// class throws NotSupportedException.
        /// </summary>
        public double GetPotassiumDrainageSaturation(DrainageClassEnum drainage)
        {
            switch (drainage)
            {
                case DrainageClassEnum.VeryPoor:
                    return 0.50806805;
                case DrainageClassEnum.Poor:
                    return 0.260980057;
                case DrainageClassEnum.Imperfect:
                    return 0.170196597;
                case DrainageClassEnum.Moderatelywell:
                    return 0.103336453;
                case DrainageClassEnum.Well:
                    return 0.037898076;
                default:
                    throw new NotSupportedException("GetDrainageClassK(): The DrainageClass for K value of [" + this.Drainage.HydrophobicCondition.ToString() + "] is not supported.");
            }
        }

        /// <summary>
        /// HydrophoticityValues has no NotSet entry, so an unset or unlisted texture throws
        /// KeyNotFoundException.
        /// </summary>
        public double GetHydrophoticityValues(SoilTextureEnum texture)
        {
            return Database.HydrophoticityValues[texture];
        }

        /// <summary>
        /// Uses this soil's own order and group.
        /// </summary>
        public List<ChangeInSoilTest> GetChangeInSoilTests(double samplingDepth, CompositeNutrient change)
        {
            return GetChangeInSoilTests(this.Description.SoilOrder, this.Description.SoilGroup, samplingDepth, change);
        }

        /// <summary>
        /// Converts nutrient changes into soil test changes for P, K, S and H, in that order. An
        /// unset group returns an empty list even when an order is set. P, K and S are divided by a
        /// per-nutrient factor scaled by the sampling depth.
        /// </summary>
        public List<ChangeInSoilTest> GetChangeInSoilTests(SoilOrderEnum order, SoilGroupEnum group, double samplingDepth, CompositeNutrient change)
        {
            List<ChangeInSoilTest> cits = new List<ChangeInSoilTest>();
            // Depths up to 7.5 use a scale of 1, and deeper samples scale linearly, so a depth of
            // 15 gives 2.
            double defaultDepth = samplingDepth > 7.5 ? samplingDepth / 7.5 : 1;
            if (group != SoilGroupEnum.NotSet)
            {
                // The P and K divisors come from the order table when an order is set, otherwise
                // from the group table. Example: a P change of 20 with a divisor of 5 at sampling
                // depth 15 gives 20 / (5 × 2) = 2.
                double P = change[NutrientEnum.P].Value /
                    (ReadSoilData(new SoilDataEventArgs() { SoilData = SoilDataEnum.soiPchange, SoilOrder = order, SoilGroup = group, SoilTypeValue = -1, InputValue = 0, IsSand = false }) * defaultDepth);
                double K = change[NutrientEnum.K].Value /
                    (ReadSoilData(new SoilDataEventArgs() { SoilData = SoilDataEnum.soiKchange, SoilOrder = order, SoilGroup = group, SoilTypeValue = -1, InputValue = 0, IsSand = false }) * defaultDepth);

                // S uses a fixed divisor of 9 for every soil. For example, a change of 18 at depth
                // 7.5 gives 2.
                double S = change[NutrientEnum.S].Value / (9 * defaultDepth);

                cits.Add(new ChangeInSoilTest(NutrientEnum.P, P));
                cits.Add(new ChangeInSoilTest(NutrientEnum.K, K));

                cits.Add(new ChangeInSoilTest(NutrientEnum.S, S));

                // H is passed through unchanged, without the depth scale.
                cits.Add(new ChangeInSoilTest(NutrientEnum.H, change[NutrientEnum.H].Value));
            }
            return cits;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps the K leaching potential to a band label. Each band's upper bound is exclusive, so
        /// 1.5 is Medium, 1.9 is High, and anything 4.1 or above is Extremely high. Values below
        /// 0.1, including negatives, are Nil.
        /// </summary>
        private string GetKLeachingDescription()
        {
            if (this.Settings.KLeachingPotential < 0.1)
            {
                return "Nil";
            }
            else if (this.Settings.KLeachingPotential < 0.6)
            {
                return "Very low";
            }
            else if (this.Settings.KLeachingPotential < 1.2)
            {
                return "Low";
            }
            else if (this.Settings.KLeachingPotential < 1.9)
            {
                return "Medium";
            }
            else if (this.Settings.KLeachingPotential < 2.6)
            {
                return "High";
            }
            else if (this.Settings.KLeachingPotential < 4.1)
            {
                return "Very high";
            }
            else
            {
                return "Extremely high";
            }
        }

        /// <summary>
        /// Looks up this soil's drainage class table value as an int. The given class goes in as
        /// the input value, so a positive class number comes back as is, and only a zero class
        /// reaches the soil type or tables.
        /// </summary>
        private int ts(DrainageClassEnum cls)
        {
            return (int)ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiDrainageclass, this, -1, (Int32)cls, false));
        }
        #endregion
        /// <summary>
        /// Holds the built-in parameter tables. The group and order tables are keyed first by the
        /// parameter and then by group or order, and are filled once in the constructor.
        /// </summary>
        internal class SoilDatabase
        {
            /// <summary>
            /// Returns a new array on every access. It holds 1 to 5, so GetRunOffPropensity indexes
            /// it with group − 1.
            /// </summary>
            public Int32[] RunOffPropensityPropPen { get { return new int[] { 1, 2, 3, 4, 5 }; } }

            /// <summary>
            /// Lookups here are the group-table fallback of ReadSoilData, including the Sand row
            /// used when IsSand is set.
            /// </summary>
            public Dictionary<SoilDataEnum, Dictionary<SoilGroupEnum, double>> SoilGroupData = new Dictionary<SoilDataEnum, Dictionary<SoilGroupEnum, double>>();

            public Dictionary<SoilDataEnum, Dictionary<SoilOrderEnum, double>> SoilOrderData = new Dictionary<SoilDataEnum, Dictionary<SoilOrderEnum, double>>();

            /// <summary>
            /// Base run-off value per drainage class, rising from 0.04 for VeryPoor to 0.20 for
            /// Well. GetRunOffPropensity multiplies it by the group factor.
            /// </summary>
            public Dictionary<DrainageClassEnum, double> RunOffPropensity = new Dictionary<DrainageClassEnum, double>() { { DrainageClassEnum.VeryPoor, 0.04 }, { DrainageClassEnum.Poor, 0.08 }, { DrainageClassEnum.Imperfect, 0.12 }, { DrainageClassEnum.Moderatelywell, 0.16 }, { DrainageClassEnum.Well, 0.20 } };

            /// <summary>
            /// Keyed by top-soil texture and read by GetHydrophoticityValues. Neither this table
            /// nor ClayContent has a NotSet entry.
            /// </summary>
            public Dictionary<SoilTextureEnum, double> HydrophoticityValues = new Dictionary<SoilTextureEnum, double>() { { SoilTextureEnum.Alluvium_Old_river_silt_and_clay_Intermediate_hydrophobicity_1, 1 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_2, 0.8 }, { SoilTextureEnum.Loam_and_silt_loam_Intermediate_hydrophobicity_3, 0.4 }, { SoilTextureEnum.Loam_and_silt_loam_High_hydrophobicity_4, 0.4 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_5, 0.2 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_6, 0.6 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_7, 0.6 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_8, 0.6 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_9, 0.6 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_10, 0.6 }, { SoilTextureEnum.Silty_loam_Low_hydrophobicity_11, 0.2 }, { SoilTextureEnum.Organic_Soil_12, 0.8 }, { SoilTextureEnum.Sandy_loam_Intermediate_hydrophobicity_13, 0.6 }, { SoilTextureEnum.Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_14, 0.4 }, { SoilTextureEnum.Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_15, 0.4 }, { SoilTextureEnum.Sandy_clay_loam_Low_hydrophobicity_16, 0.4 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_17, 0.6 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_18, 1 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_19, 0.8 }, { SoilTextureEnum.Fine_sandy_loam_Very_low_hydrophobicity_20, 0.4 }, { SoilTextureEnum.Fine_sandy_loam_Very_low_hydrophobicity_21, 0.4 } };

            /// <summary>
            /// Read by Clay when a top-soil texture is set. For example, Organic_Soil_12 gives 40.
            /// </summary>
            public Dictionary<SoilTextureEnum, double> ClayContent = new Dictionary<SoilTextureEnum, double>() { { SoilTextureEnum.Alluvium_Old_river_silt_and_clay_Intermediate_hydrophobicity_1, 51 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_2, 38 }, { SoilTextureEnum.Loam_and_silt_loam_Intermediate_hydrophobicity_3, 22 }, { SoilTextureEnum.Loam_and_silt_loam_High_hydrophobicity_4, 20 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_5, 16 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_6, 5 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_7, 8 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_8, 6 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_9, 8 }, { SoilTextureEnum.Loam_and_silt_loam_Low_hydrophobicity_10, 9 }, { SoilTextureEnum.Silty_loam_Low_hydrophobicity_11, 11 }, { SoilTextureEnum.Organic_Soil_12, 40 }, { SoilTextureEnum.Sandy_loam_Intermediate_hydrophobicity_13, 30 }, { SoilTextureEnum.Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_14, 14 }, { SoilTextureEnum.Sandy_loam_and_sandy_clay_loam_Low_hydrophobicity_15, 20 }, { SoilTextureEnum.Sandy_clay_loam_Low_hydrophobicity_16, 20 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_17, 25 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_18, 50 }, { SoilTextureEnum.Clay_Intermediate_hydrophobicity_19, 46 }, { SoilTextureEnum.Fine_sandy_loam_Very_low_hydrophobicity_20, 15 }, { SoilTextureEnum.Fine_sandy_loam_Very_low_hydrophobicity_21, 5 } };

            /// <summary>
            /// The order table is filled after the group table. Its last row asks
            /// SoilDescriptionType for each order's related group.
            /// </summary>
            public SoilDatabase()
            {
                ReadSoilGroupData();
                ReadSoilOrderData();

            }

            /// <summary>
            /// Each row gives seven values, one per non-NotSet group, in the order
            /// SoilGroupElements assigns them. Seven is the number of non-NotSet groups listed in
            /// _olsenPU.
            /// </summary>
            private void ReadSoilGroupData()
            {
                SoilGroupData.Add(SoilDataEnum.soiSlowP, this.SoilGroupElements(new double[] { 3, 3, 3, 3, 3, 3, 3 }));
                SoilGroupData.Add(SoilDataEnum.soiPloss, this.SoilGroupElements(new double[] { 0.04, 0.05, 0.07, 0.1, 0.1, 0.04, 0.04 }));
                SoilGroupData.Add(SoilDataEnum.soiKcurvature, this.SoilGroupElements(new double[] { 0.00183, 0.00231, 0.00186, 0.00116, 0.00167, 0.00167, 0.00167 }));
                SoilGroupData.Add(SoilDataEnum.soiKmaxlevel, this.SoilGroupElements(new double[] { 1.5, 2, 2.6, 4, 3, 3, 3 }));
                SoilGroupData.Add(SoilDataEnum.soiOlsenf, this.SoilGroupElements(new double[] { 25, 19, 14, 21, 21, 25, 25 }));
                SoilGroupData.Add(SoilDataEnum.soiOlSeng, this.SoilGroupElements(new double[] { 1.7, 1.2, 1.3, 1.3, 1.3, 1.7, 1.7 }));
                SoilGroupData.Add(SoilDataEnum.soiPchange, this.SoilGroupElements(new double[] { 5, 11, 7, 5, 7, 7, 7 }));
                SoilGroupData.Add(SoilDataEnum.soiKchange, this.SoilGroupElements(new double[] { 60, 60, 45, 60, 45, 45, 45 }));
                SoilGroupData.Add(SoilDataEnum.soiBD, this.SoilGroupElements(new double[] { 943, 815, 865, 884, 1073, 428, 1224 }));
                SoilGroupData.Add(SoilDataEnum.soiCaW, this.SoilGroupElements(new double[] { 0.111, 0.068, 0.024, 0.024, 0.024, 0.024, 0.111 }));
                SoilGroupData.Add(SoilDataEnum.soiMgW, this.SoilGroupElements(new double[] { 0.174, 0.048, 0.006, 0.006, 0.006, 0.006, 0.174 }));
                SoilGroupData.Add(SoilDataEnum.soiNaW, this.SoilGroupElements(new double[] { 0.105, 0.124, 0.043, 0.043, 0.043, 0.043, 0.105 }));
                SoilGroupData.Add(SoilDataEnum.soiDep, this.SoilGroupElements(new double[] { 0.2384, 0.1857, 0.0473, 0.0473, 0.0473, 0.0473, 0.2384 }));
                SoilGroupData.Add(SoilDataEnum.soiMC, this.SoilGroupElements(new double[] { 0.1635, 0.1281, 0.0326, 0.0326, 0.0326, 0.0326, 0.1635 }));
                SoilGroupData.Add(SoilDataEnum.soiTemp, this.SoilGroupElements(new double[] { 0.1666, 0.1306, 0.0339, 0.0339, 0.0339, 0.0339, 0.1666 }));
                SoilGroupData.Add(SoilDataEnum.soiOrigBC, this.SoilGroupElements(new double[] { 0.393, 0.314, 0.077, 0.077, 0.077, 0.077, 0.393 }));
                SoilGroupData.Add(SoilDataEnum.soiAdjCa, this.SoilGroupElements(new double[] { 35.2, 0, 42.6, 42.6, 42.6, 42.6, 35.2 }));
                SoilGroupData.Add(SoilDataEnum.soiAdjMg, this.SoilGroupElements(new double[] { 22, 0, 26.8, 26.8, 26.8, 26.8, 22 }));
                SoilGroupData.Add(SoilDataEnum.soiAdjNa, this.SoilGroupElements(new double[] { 30.3, 0, 10, 10, 10, 10, 30.3 }));
                SoilGroupData.Add(SoilDataEnum.soiQTCaconv, this.SoilGroupElements(new double[] { 140, 198, 180, 190, 220, 80, 140 }));
                SoilGroupData.Add(SoilDataEnum.soiQTMgconv, this.SoilGroupElements(new double[] { 5.6, 7.9, 7.2, 7.6, 8.8, 3.2, 5.6 }));
                SoilGroupData.Add(SoilDataEnum.soiQTNaconv, this.SoilGroupElements(new double[] { 6.7, 9.5, 8.6, 9.1, 10.6, 3.8, 6.7 }));
                SoilGroupData.Add(SoilDataEnum.soiASC, this.SoilGroupElements(new double[] { 41, 73, 49, 31, 29, 57, 21 }));
                SoilGroupData.Add(SoilDataEnum.soiCarbon, this.SoilGroupElements(new double[] { 6.6, 8.7, 6.5, 10.9, 4.3, 28.7, 3.4 }));
                SoilGroupData.Add(SoilDataEnum.soiClay, this.SoilGroupElements(new double[] { 28, 30, 19, 12, 10, 24, 21 }));
                SoilGroupData.Add(SoilDataEnum.soiSand, this.SoilGroupElements(new double[] { 33, 39, 66, 49, 80, 31, 25 }));
                SoilGroupData.Add(SoilDataEnum.soiStructinteg, this.SoilGroupElements(new double[] { 0.65, 0.47, 0.66, 0.78, 0.85, 0.51, 0.83 }));
                SoilGroupData.Add(SoilDataEnum.soiKc, this.SoilGroupElements(new double[] { 0.32, 0.13, 0.12, 0.13, 0.17, 0.1, 0.5 }));
                SoilGroupData.Add(SoilDataEnum.soiHydroclass, this.SoilGroupElements(new double[] { 0.6, 0.58, 0.31, 0.47, 0.33, 0.58, 0.52 }));
                SoilGroupData.Add(SoilDataEnum.soiDispindex, this.SoilGroupElements(new double[] { 0.2, 0.2, 0.4, 1, 0.6, 1, 0.6 }));
                SoilGroupData.Add(SoilDataEnum.soiDrainageclass, this.SoilGroupElements(new double[] { 2, 2, 1, 3, 1, 4, 3 }));
                SoilGroupData.Add(SoilDataEnum.soiRunOffPropen, this.SoilGroupElements(new double[] { 1, 1, 5, 5, 3, 4, 3 }));
                // A row built from new double[7] holds zero for every group. The same applies to
                // the run-off Cl row.
                SoilGroupData.Add(SoilDataEnum.soiPorosity, this.SoilGroupElements(new double[7]));
                SoilGroupData.Add(SoilDataEnum.soiMacroporosity, this.SoilGroupElements(new double[] { 12.2, 13.4, 24.5, 12.9, 15, 16.3, 12 }));
                SoilGroupData.Add(SoilDataEnum.soiSMfc, this.SoilGroupElements(new double[] { 35.3, 40.2, 29, 36.3, 13.3, 48.5, 25.8 }));
                SoilGroupData.Add(SoilDataEnum.soiSMwp, this.SoilGroupElements(new double[] { 18, 22, 8.7, 13.8, 5, 15.2, 11 }));
                SoilGroupData.Add(SoilDataEnum.soiSMmax, this.SoilGroupElements(new double[] { 48.3, 57.5, 54.2, 50.8, 43.3, 68.3, 40.3 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffN, this.SoilGroupElements(new double[] { 0.188, 0.315, 0.178, 0.206, 0.065, 0.832, 0.108 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffP, this.SoilGroupElements(new double[] { 0.073, 0.087, 0.022, 0.043, 0.056, 0.104, 0.062 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffK, this.SoilGroupElements(new double[] { 0.905, 1.277, 1.828, 1.229, 1.423, 0.917, 1.683 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffS, this.SoilGroupElements(new double[] { 0.104, 0.104, 0.043, 0.037, 0.055, 0.068, 0.023 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffCa, this.SoilGroupElements(new double[] { 0.623, 1.455, 1.714, 0.751, 1.564, 1.268, 1.045 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffMg, this.SoilGroupElements(new double[] { 0.448, 0.493, 0.444, 0.368, 0.778, 0.465, 0.7 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffNa, this.SoilGroupElements(new double[] { 1.182, 1.406, 2.71, 1.249, 1.809, 1.101, 2.074 }));
                SoilGroupData.Add(SoilDataEnum.soiRunoffCl, this.SoilGroupElements(new double[7]));
            }
            /// <summary>
            /// Each row gives thirteen values, one per non-NotSet order, in the order
            /// SoilOrderElements assigns them.
            /// </summary>
            private void ReadSoilOrderData()
            {
                SoilOrderData.Add(SoilDataEnum.soiSlowP, this.SoilOrderElements(new double[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 }));
                SoilOrderData.Add(SoilDataEnum.soiPloss, this.SoilOrderElements(new double[] { 0.05, 0.04, 0.04, 0.05, 0.04, 0.04, 0.05, 0.04, 0.1, 0.07, 0.04, 0.04, 0.04 }));
                SoilOrderData.Add(SoilDataEnum.soiKcurvature, this.SoilOrderElements(new double[] { 0.00231, 0.00183, 0.00183, 0.00231, 0.00183, 0.00167, 0.00231, 0.00183, 0.00116, 0.00186, 0.00183, 0.00183, 0.00231 }));
                SoilOrderData.Add(SoilDataEnum.soiKmaxlevel, this.SoilOrderElements(new double[] { 2, 1.5, 1.5, 2, 1.5, 3, 2, 1.5, 4, 2.6, 1.5, 1.5, 2 }));
                SoilOrderData.Add(SoilDataEnum.soiOlsenf, this.SoilOrderElements(new double[] { 19, 25, 25, 19, 25, 25, 19, 25, 21, 14, 25, 25, 25 }));
                SoilOrderData.Add(SoilDataEnum.soiOlSeng, this.SoilOrderElements(new double[] { 1.2, 1.7, 1.7, 1.2, 1.7, 1.7, 1.2, 1.7, 1.3, 1.3, 1.7, 1.7, 1.7 }));
                SoilOrderData.Add(SoilDataEnum.soiPchange, this.SoilOrderElements(new double[] { 11, 5, 5, 11, 5, 7, 11, 5, 5, 7, 5, 5, 5 }));
                SoilOrderData.Add(SoilDataEnum.soiKchange, this.SoilOrderElements(new double[] { 60, 60, 60, 60, 60, 45, 60, 60, 60, 45, 60, 60, 60 }));
                SoilOrderData.Add(SoilDataEnum.soiBD, this.SoilOrderElements(new double[] { 764, 1004, 859, 1010, 984, 428, 961, 1236, 875, 866, 1110, 1373, 1064 }));
                SoilOrderData.Add(SoilDataEnum.soiCaW, this.SoilOrderElements(new double[] { 0.068, 0.111, 0.111, 0.068, 0.111, 0.024, 0.068, 0.111, 0.024, 0.024, 0.333, 0.111, 0.111 }));
                SoilOrderData.Add(SoilDataEnum.soiMgW, this.SoilOrderElements(new double[] { 0.048, 0.174, 0.174, 0.048, 0.174, 0.006, 0.048, 0.174, 0.006, 0.006, 0.522, 0.174, 0.174 }));
                SoilOrderData.Add(SoilDataEnum.soiNaW, this.SoilOrderElements(new double[] { 0.124, 0.105, 0.105, 0.124, 0.105, 0.043, 0.124, 0.105, 0.043, 0.043, 0.315, 0.105, 0.105 }));
                SoilOrderData.Add(SoilDataEnum.soiDep, this.SoilOrderElements(new double[] { 0.1857, 0.2384, 0.2384, 0.1857, 0.2384, 0.0473, 0.1857, 0.2384, 0.0473, 0.0473, 0.2384, 0.2384, 0.2384 }));
                SoilOrderData.Add(SoilDataEnum.soiMC, this.SoilOrderElements(new double[] { 0.1281, 0.1635, 0.1635, 0.1281, 0.1635, 0.0326, 0.1281, 0.1635, 0.0326, 0.0326, 0.1635, 0.1635, 0.1635 }));
                SoilOrderData.Add(SoilDataEnum.soiTemp, this.SoilOrderElements(new double[] { 0.1306, 0.1666, 0.1666, 0.1306, 0.1666, 0.0339, 0.1306, 0.1666, 0.0339, 0.0339, 0.1666, 0.1666, 0.1666 }));
                SoilOrderData.Add(SoilDataEnum.soiOrigBC, this.SoilOrderElements(new double[] { 0.314, 0.393, 0.393, 0.314, 0.393, 0.077, 0.314, 0.393, 0.077, 0.077, 0.393, 0.393, 0.393 }));
                SoilOrderData.Add(SoilDataEnum.soiAdjCa, this.SoilOrderElements(new double[] { 0, 35.2, 35.2, 0, 35.2, 42.6, 0, 35.2, 42.6, 42.6, 35.2, 35.2, 35.2 }));
                SoilOrderData.Add(SoilDataEnum.soiAdjMg, this.SoilOrderElements(new double[] { 0, 22, 22, 0, 22, 26.8, 0, 22, 26.8, 26.8, 22, 22, 22 }));
                SoilOrderData.Add(SoilDataEnum.soiAdjNa, this.SoilOrderElements(new double[] { 0, 30.3, 30.3, 0, 30.3, 10, 0, 30.3, 10, 10, 30.3, 30.3, 30.3 }));
                SoilOrderData.Add(SoilDataEnum.soiQTCaconv, this.SoilOrderElements(new double[] { 140, 198, 180, 190, 220, 80, 196, 244, 171, 156, 228, 271, 215 }));
                SoilOrderData.Add(SoilDataEnum.soiQTMgconv, this.SoilOrderElements(new double[] { 5.6, 7.9, 7.2, 7.6, 8.8, 3.2, 7.8, 9.7, 6.8, 6.2, 9.1, 10.8, 8.6 }));
                SoilOrderData.Add(SoilDataEnum.soiQTNaconv, this.SoilOrderElements(new double[] { 6.7, 9.5, 8.6, 9.1, 10.6, 3.8, 9.4, 11.7, 8.2, 7.5, 11, 13.1, 10.3 }));
                SoilOrderData.Add(SoilDataEnum.soiASC, this.SoilOrderElements(new double[] { 83, 43, 43, 49, 32, 57, 59, 21, 32, 49, 23, 9, 26 }));
                SoilOrderData.Add(SoilDataEnum.soiCarbon, this.SoilOrderElements(new double[] { 9.4, 6.1, 8.8, 9.5, 5.5, 28.7, 6, 3.5, 11.1, 6.6, 4.1, 2, 3.8 }));
                SoilOrderData.Add(SoilDataEnum.soiClay, this.SoilOrderElements(new double[] { 23, 24, 33, 44, 36, 24, 48, 23, 12, 19, 19, 17, 27 }));
                SoilOrderData.Add(SoilDataEnum.soiSand, this.SoilOrderElements(new double[] { 39, 33, 19, 11, 19, 31, 8, 24, 46, 65, 40, 48, 9 }));
                SoilOrderData.Add(SoilDataEnum.soiStructinteg, this.SoilOrderElements(new double[] { 0.44, 0.66, 0.61, 0.59, 0.68, 0.51, 0.47, 0.81, 0.77, 0.66, 0.84, 0.94, 0.76 }));
                SoilOrderData.Add(SoilDataEnum.soiKc, this.SoilOrderElements(new double[] { 0.13, 0.31, 0.32, 0.16, 0.49, 0.1, 0.05, 0.45, 0.13, 0.12, 0.43, 0.54, 0.18 }));
                SoilOrderData.Add(SoilDataEnum.soiHydroclass, this.SoilOrderElements(new double[] { 0.51, 0.56, 0.64, 0.74, 0.62, 0.58, 0.75, 0.56, 0.47, 0.31, 0.49, 0.45, 0.63 }));
                SoilOrderData.Add(SoilDataEnum.soiDispindex, this.SoilOrderElements(new double[] { 0.2, 0.2, 0.4, 0.4, 0.2, 1, 0.2, 0.6, 1, 0.4, 0.6, 0.8, 0.8 }));
                SoilOrderData.Add(SoilDataEnum.soiDrainageclass, this.SoilOrderElements(new double[] { 2, 2, 4, 2, 2, 4, 2, 3, 3, 1, 1, 2, 3 }));
                SoilOrderData.Add(SoilDataEnum.soiRunOffPropen, this.SoilOrderElements(new double[] { 1, 1, 2, 2, 1, 4, 1, 3, 5, 5, 3, 4, 4 }));
                // Built from new double[13], so every order maps to zero. The same pattern is used
                // for porosity in the group table.
                SoilOrderData.Add(SoilDataEnum.soiPorosity, this.SoilOrderElements(new double[13]));
                SoilOrderData.Add(SoilDataEnum.soiMacroporosity, this.SoilOrderElements(new double[] { 13.4, 12.2, 8.6, 6.3, 8.4, 16.3, 11.3, 9.5, 12.9, 24.5, 14.8, 10.4, 5.6 }));
                SoilOrderData.Add(SoilDataEnum.soiSMfc, this.SoilOrderElements(new double[] { 40.2, 35.3, 39.7, 34, 34.3, 48.5, 36, 28.5, 36.3, 29, 25, 24, 35.2 }));
                SoilOrderData.Add(SoilDataEnum.soiSMwp, this.SoilOrderElements(new double[] { 22, 18, 18.8, 23.3, 19.5, 15.2, 24.8, 14.2, 13.8, 8.7, 9.7, 9.2, 19.3 }));
                SoilOrderData.Add(SoilDataEnum.soiSMmax, this.SoilOrderElements(new double[] { 57.5, 48.3, 50.8, 48.3, 45, 68.3, 50.8, 40, 50.8, 54.2, 45, 35.8, 42.5 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffN, this.SoilOrderElements(new double[] { 0.315, 0.204, 0.235, 0.187, 0.213, 0.832, 0.184, 0.113, 0.206, 0.178, 0.143, 0.067, 0.103 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffP, this.SoilOrderElements(new double[] { 0.087, 0.088, 0.081, 0.044, 0.116, 0.104, 0.078, 0.058, 0.043, 0.022, 0.074, 0.055, 0.032 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffK, this.SoilOrderElements(new double[] { 1.277, 1.293, 1.582, 0.529, 1.526, 0.917, 0.056, 1.611, 1.229, 1.828, 1.826, 1.611, 0.443 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffS, this.SoilOrderElements(new double[] { 0.104, 0.044, 0.436, 0.061, 0.067, 0.068, 0, 0.019, 0.037, 0.043, 0.036, 0.014, 0.015 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffCa, this.SoilOrderElements(new double[] { 1.455, 0.934, 1.042, 0.396, 1.153, 1.268, 0.133, 0.961, 0.751, 1.714, 1.213, 0.961, 0.077 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffMg, this.SoilOrderElements(new double[] { 0.493, 0.738, 0.657, 0.174, 0.728, 0.465, 0.167, 0.606, 0.368, 0.444, 0.888, 0.606, 0.225 }));
                SoilOrderData.Add(SoilDataEnum.soiRunoffNa, this.SoilOrderElements(new double[] { 1.406, 1.668, 1.682, 0.903, 1.919, 1.101, 0.436, 2.05, 1.249, 2.71, 2.123, 2.05, 0.486 }));
                // Unlike the other rows, this one holds group numbers rather than measurements.
                // The constructor reads them back through ReadSoilData.
                SoilOrderData.Add(SoilDataEnum.soiGroup, GetSoilGroupForOrder());
            }
            /// <summary>
            /// Calls GetRelatedSoilGroup on a fresh SoilDescriptionType for every non-NotSet order.
            /// The group is stored as a double so it fits the numeric table.
            /// </summary>
            private Dictionary<SoilOrderEnum, double> GetSoilGroupForOrder()
            {
                Dictionary<SoilOrderEnum, double> soilGroupForOrder = new Dictionary<SoilOrderEnum, double>();
                SoilDescriptionType description = new SoilDescriptionType();

                foreach (SoilOrderEnum order in Enum.GetValues(typeof(SoilOrderEnum)))
                {
                    if (order != SoilOrderEnum.NotSet)
                    {
                        soilGroupForOrder.Add(order, (int)description.GetRelatedSoilGroup(order));
                    }
                }
                return soilGroupForOrder;
            }

            /// <summary>
            /// Pairs array entries with group values in the order Enum.GetValues returns them,
            /// sorted by value and skipping NotSet. A shorter array throws
            /// IndexOutOfRangeException, and extra entries are ignored.
            /// </summary>
            private Dictionary<SoilGroupEnum, double> SoilGroupElements(double[] data)
            {
                Dictionary<SoilGroupEnum, double> valueBySoilGroup = new Dictionary<SoilGroupEnum, double>();
                int count = 0;

                foreach (SoilGroupEnum group in Enum.GetValues(typeof(SoilGroupEnum)))
                {
                    if (group != SoilGroupEnum.NotSet)
                    {
                        valueBySoilGroup.Add(group, data[count++]);
                    }
                }
                return valueBySoilGroup;
            }

            /// <summary>
            /// Pairs entries with soil orders the same way. Reordering or inserting SoilOrderEnum
            /// members shifts the mapping of every order row.
            /// </summary>
            private Dictionary<SoilOrderEnum, double> SoilOrderElements(double[] data)
            {
                Dictionary<SoilOrderEnum, double> result = new Dictionary<SoilOrderEnum, double>();
                int count = 0;

                foreach (SoilOrderEnum order in Enum.GetValues(typeof(SoilOrderEnum)))
                {
                    if (order != SoilOrderEnum.NotSet)
                    {
                        result.Add(order, data[count++]);
                    }
                }
                return result;
            }
        }
    }
}
