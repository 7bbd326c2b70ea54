using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "overseer.org.nz")]
  public partial class NutrientProductTypeNutrientAnalysisMgAnalysis
  {
    private double serpentineField;

    private bool serpentineFieldSpecified;

    private double mgOxideField;

    private bool mgOxideFieldSpecified;

    private double otherField;

    private bool otherFieldSpecified;

    private double dolomiteField;

    private bool dolomiteFieldSpecified;
        
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Dolomite
    {
      get
      {
        return this.dolomiteField;
      }
      set
      {
        this.dolomiteField = value;
        this.dolomiteFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DolomiteSpecified
    {
      get
      {
        return this.dolomiteFieldSpecified;
      }
      set
      {
        this.dolomiteFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Serpentine
    {
      get
      {
        return this.serpentineField;
      }
      set
      {
        this.serpentineField = value;
        this.serpentineFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SerpentineSpecified
    {
      get
      {
        return this.serpentineFieldSpecified;
      }
      set
      {
        this.serpentineFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Oxide
    {
      get
      {
        return this.mgOxideField;
      }
      set
      {
        this.mgOxideField = value;
        this.mgOxideFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OxideSpecified
    {
      get
      {
        return this.mgOxideFieldSpecified;
      }
      set
      {
        this.mgOxideFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Other
    {
      get
      {
        return this.otherField;
      }
      set
      {
        this.otherField = value;
        this.otherFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OtherSpecified
    {
      get
      {
        return this.otherFieldSpecified;
      }
      set
      {
        this.otherFieldSpecified = value;
      }
    }
  }
}
