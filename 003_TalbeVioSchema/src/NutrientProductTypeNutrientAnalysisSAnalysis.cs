using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "overseer.org.nz")]
  public partial class NutrientProductTypeNutrientAnalysisSAnalysis
  {
    private double s_Sulphate_ConcField;

    private bool s_Sulphate_ConcFieldSpecified;

    private double s_Elemental_ConcField;

    private bool s_Elemental_ConcFieldSpecified;
        
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double S_Sulphate_Conc
    {
      get
      {
        return this.s_Sulphate_ConcField;
      }
      set
      {
        this.s_Sulphate_ConcField = value;
        this.s_Sulphate_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool S_Sulphate_ConcSpecified
    {
      get
      {
        return this.s_Sulphate_ConcFieldSpecified;
      }
      set
      {
        this.s_Sulphate_ConcFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double S_Elemental_Conc
    {
      get
      {
        return this.s_Elemental_ConcField;
      }
      set
      {
        this.s_Elemental_ConcField = value;
        this.s_Elemental_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool S_Elemental_ConcSpecified
    {
      get
      {
        return this.s_Elemental_ConcFieldSpecified;
      }
      set
      {
        this.s_Elemental_ConcFieldSpecified = value;
      }
    }
  }
}
