namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class AdvSoilType
	{
		
		private OMStatusEnum oMStatusField;
		
		private bool oMStatusFieldSpecified;
		
		private double rOCOfCField;
		
		private bool rOCOfCFieldSpecified;
		
		private double initialCContentField;
		
		private bool initialCContentFieldSpecified;
		
		private double finalCContentField;
		
		private bool finalCContentFieldSpecified;
		
		private int numYearsChangeField;
		
		private bool numYearsChangeFieldSpecified;
		
		private int bdField;
		
		private bool bdFieldSpecified;
		
		private double strucIntegField;
		
		private bool strucIntegFieldSpecified;
		
		private double percenCarbonField;
		
		private bool percenCarbonFieldSpecified;
		
		private int percenClayField;
		
		private bool percenClayFieldSpecified;
		
		private double qTpHField;
		
		private bool qTpHFieldSpecified;
		
		private CMeasurementMethodEnum cMeasurementMethodField;
		
		private bool cMeasurementMethodFieldSpecified;
		
		private int subsoilpercentField;
		
		private bool subsoilpercentFieldSpecified;
		
		private int wiltingPointField;
		
		private bool wiltingPointFieldSpecified;
		
		private int fieldCapacityField;
		
		private bool fieldCapacityFieldSpecified;
		
		private int saturationField;
		
		private bool saturationFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public OMStatusEnum OMStatus
		{
			get
			{
				return this.oMStatusField;
			}
			set
			{
				this.oMStatusField = value;
				this.oMStatusFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OMStatusSpecified
		{
			get
			{
				return this.oMStatusFieldSpecified;
			}
			set
			{
				this.oMStatusFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double ROCOfC
		{
			get
			{
				return this.rOCOfCField;
			}
			set
			{
				this.rOCOfCField = value;
				this.rOCOfCFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ROCOfCSpecified
		{
			get
			{
				return this.rOCOfCFieldSpecified;
			}
			set
			{
				this.rOCOfCFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double InitialCContent
		{
			get
			{
				return this.initialCContentField;
			}
			set
			{
				this.initialCContentField = value;
				this.initialCContentFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool InitialCContentSpecified
		{
			get
			{
				return this.initialCContentFieldSpecified;
			}
			set
			{
				this.initialCContentFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double FinalCContent
		{
			get
			{
				return this.finalCContentField;
			}
			set
			{
				this.finalCContentField = value;
				this.finalCContentFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FinalCContentSpecified
		{
			get
			{
				return this.finalCContentFieldSpecified;
			}
			set
			{
				this.finalCContentFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int NumYearsChange
		{
			get
			{
				return this.numYearsChangeField;
			}
			set
			{
				this.numYearsChangeField = value;
				this.numYearsChangeFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumYearsChangeSpecified
		{
			get
			{
				return this.numYearsChangeFieldSpecified;
			}
			set
			{
				this.numYearsChangeFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int BulkDensity
		{
			get
			{
				return this.bdField;
			}
			set
			{
				this.bdField = value;
				this.bdFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BulkDensitySpecified
		{
			get
			{
				return this.bdFieldSpecified;
			}
			set
			{
				this.bdFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double StrucInteg
		{
			get
			{
				return this.strucIntegField;
			}
			set
			{
				this.strucIntegField = value;
				this.strucIntegFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StrucIntegSpecified
		{
			get
			{
				return this.strucIntegFieldSpecified;
			}
			set
			{
				this.strucIntegFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double CarbonPercent
		{
			get
			{
				return this.percenCarbonField;
			}
			set
			{
				this.percenCarbonField = value;
				this.percenCarbonFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CarbonPercentSpecified
		{
			get
			{
				return this.percenCarbonFieldSpecified;
			}
			set
			{
				this.percenCarbonFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int ClayPercent
		{
			get
			{
				return this.percenClayField;
			}
			set
			{
				this.percenClayField = value;
				this.percenClayFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ClayPercentSpecified
		{
			get
			{
				return this.percenClayFieldSpecified;
			}
			set
			{
				this.percenClayFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double QTpH
		{
			get
			{
				return this.qTpHField;
			}
			set
			{
				this.qTpHField = value;
				this.qTpHFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool QTpHSpecified
		{
			get
			{
				return this.qTpHFieldSpecified;
			}
			set
			{
				this.qTpHFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public CMeasurementMethodEnum CMeasurementMethod
		{
			get
			{
				return this.cMeasurementMethodField;
			}
			set
			{
				this.cMeasurementMethodField = value;
				this.cMeasurementMethodFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CMeasurementMethodSpecified
		{
			get
			{
				return this.cMeasurementMethodFieldSpecified;
			}
			set
			{
				this.cMeasurementMethodFieldSpecified = value;
			}
		}

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SubSoilPercent
        {
            get
            {
                return this.subsoilpercentField;
            }
            set
            {
                this.subsoilpercentField = value;
                this.subsoilpercentFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubSoilPercentSpecified
        {
            get
            {
                return this.subsoilpercentFieldSpecified;
            }
            set
            {
                this.subsoilpercentFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int WiltingPoint
        {
            get
            {
                return this.wiltingPointField;
            }
            set
            {
                this.wiltingPointField = value;
                this.wiltingPointFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WiltingPointSpecified
        {
            get
            {
                return this.wiltingPointFieldSpecified;
            }
            set
            {
                this.wiltingPointFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldCapacity
        {
            get
            {
                return this.fieldCapacityField;
            }
            set
            {
                this.fieldCapacityField = value;
                this.fieldCapacityFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldCapacitySpecified
        {
            get
            {
                return this.fieldCapacityFieldSpecified;
            }
            set
            {
                this.fieldCapacityFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Saturation
        {
            get
            {
                return this.saturationField;
            }
            set
            {
                this.saturationField = value;
                this.saturationFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaturationSpecified
        {
            get
            {
                return this.saturationFieldSpecified;
            }
            set
            {
                this.saturationFieldSpecified = value;
            }
        }
	}
}
