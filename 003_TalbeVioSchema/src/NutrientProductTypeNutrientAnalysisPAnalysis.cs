using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "overseer.org.nz")]
  public partial class NutrientProductTypeNutrientAnalysisPAnalysis
  {
    private double p_Super_ConcField;

    private bool p_Super_ConcFieldSpecified;

    private double p_DAP_ConcField;

    private bool p_DAP_ConcFieldSpecified;

    private double p_Rock_ConcField;

    private bool p_Rock_ConcFieldSpecified;

    private double p_Other_ConcField;

    private bool p_Other_ConcFieldSpecified;
                
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double P_Super_Conc
    {
      get
      {
        return this.p_Super_ConcField;
      }
      set
      {
        this.p_Super_ConcField = value;
        this.p_Super_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool P_Super_ConcSpecified
    {
      get
      {
        return this.p_Super_ConcFieldSpecified;
      }
      set
      {
        this.p_Super_ConcFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double P_DAP_Conc
    {
      get
      {
        return this.p_DAP_ConcField;
      }
      set
      {
        this.p_DAP_ConcField = value;
        this.p_DAP_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool P_DAP_ConcSpecified
    {
      get
      {
        return this.p_DAP_ConcFieldSpecified;
      }
      set
      {
        this.p_DAP_ConcFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double P_Rock_Conc
    {
      get
      {
        return this.p_Rock_ConcField;
      }
      set
      {
        this.p_Rock_ConcField = value;
        this.p_Rock_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool P_Rock_ConcSpecified
    {
      get
      {
        return this.p_Rock_ConcFieldSpecified;
      }
      set
      {
        this.p_Rock_ConcFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double P_Other_Conc
    {
      get
      {
        return this.p_Other_ConcField;
      }
      set
      {
        this.p_Other_ConcField = value;
        this.p_Other_ConcFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool P_Other_ConcSpecified
    {
      get
      {
        return this.p_Other_ConcFieldSpecified;
      }
      set
      {
        this.p_Other_ConcFieldSpecified = value;
      }
    }
  }
}
