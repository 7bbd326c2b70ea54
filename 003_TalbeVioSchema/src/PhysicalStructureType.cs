namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlInclude(typeof(BlockType))]
    [XmlInclude(typeof(RiparianBlockType))]
    [XmlInclude(typeof(ArableCropBlockType))]
    [XmlInclude(typeof(FruitCropBlockType))]
    [XmlInclude(typeof(FodderCropBlockType))]
    [XmlInclude(typeof(TreeBlockType))]
    [XmlInclude(typeof(CutAndCarryBlockType))]
    [XmlInclude(typeof(HouseBlockType))]
    [XmlInclude(typeof(RiparianStripFeatureType   ))]
    [XmlInclude(typeof(StructureType    ))]
    [XmlInclude(typeof(WetlandsBlockType    ))]
    [XmlInclude(typeof(InShedFeedingSystemType    ))]
    [XmlInclude(typeof(FeedPadStructureType    ))]
    [XmlInclude(typeof(PastoralBlockType    ))]
    [XmlInclude(typeof(WinterStandoffStructureType    ))]
    [XmlInclude(typeof(WinteringPadStructureType    ))]
    [XmlInclude(typeof(SubBlockFeatureType    ))]
    [XmlInclude(typeof(BaseRiparianStripFeatureType    ))]
    [XmlInclude(typeof(GrassFilterStripType    ))]
    [XmlTypeAttribute(Namespace = "farm-engine.example")]
    public class PhysicalStructureType : OverseerObjectIDType {

        private PointType pointLocationField;
        private ShapeType shapeField;
        private double area_haField;
        private bool area_haFieldSpecified;
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PointType PointLocation {
            get {
                if (this.pointLocationField == null) {
                    this.pointLocationField = new PointType();
                }
                return this.pointLocationField;
            }
            set {
                this.pointLocationField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ShapeType Shape {
            get {
                if (this.shapeField == null) {
                    this.shapeField = new ShapeType();
                }
                return this.shapeField;
            }
            set {
                this.shapeField = value;
            }
        }

        [XmlAttribute]
        public double Area_ha {
            get {
                return this.area_haField;
            }
            set {
                this.area_haField = value;
                this.area_haFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool Area_haSpecified {
            get {
                return this.area_haFieldSpecified;
            }
            set {
                this.area_haFieldSpecified = value;
            }
        }
    }
}
