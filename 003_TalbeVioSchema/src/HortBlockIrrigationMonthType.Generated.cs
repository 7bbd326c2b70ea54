namespace TalbeVio.Schema
{
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public partial class HortBlockIrrigationMonthType : GenericBlockIrrigationMonthType {
		
		private HortIrrigationMethodEnum irrigationMethodField;
		
		private bool irrigationMethodFieldSpecified;
		
		private double averageFrost_degCField;
		
		private bool averageFrost_degCFieldSpecified;
		
		private int averageFrostDuration_hrsField;
		
		private bool averageFrostDuration_hrsFieldSpecified;
		
		private int numberOfDaysOfFrostField;
		
		private bool numberOfDaysOfFrostFieldSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public HortIrrigationMethodEnum IrrigationMethod {
			get {
				return this.irrigationMethodField;
			}
			set {
				this.irrigationMethodField = value;
				this.irrigationMethodFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IrrigationMethodSpecified {
			get {
				return this.irrigationMethodFieldSpecified;
			}
			set {
				this.irrigationMethodFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double AverageFrost_degC {
			get {
				return this.averageFrost_degCField;
			}
			set {
				this.averageFrost_degCField = value;
				this.averageFrost_degCFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AverageFrost_degCSpecified {
			get {
				return this.averageFrost_degCFieldSpecified;
			}
			set {
				this.averageFrost_degCFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int AverageFrostDuration_hrs {
			get {
				return this.averageFrostDuration_hrsField;
			}
			set {
				this.averageFrostDuration_hrsField = value;
				this.averageFrostDuration_hrsFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AverageFrostDuration_hrsSpecified {
			get {
				return this.averageFrostDuration_hrsFieldSpecified;
			}
			set {
				this.averageFrostDuration_hrsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int NumberOfDaysOfFrost {
			get {
				return this.numberOfDaysOfFrostField;
			}
			set {
				this.numberOfDaysOfFrostField = value;
				this.numberOfDaysOfFrostFieldSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfDaysOfFrostSpecified {
			get {
				return this.numberOfDaysOfFrostFieldSpecified;
			}
			set {
				this.numberOfDaysOfFrostFieldSpecified = value;
			}
		}
	}
}
