using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
  public partial class OrganicFertiliserType : NutrientProductType
  {
    private OtherFertEnum otherTypeField;

    private bool otherTypeFieldSpecified;

    private bool pigSolidpondField;

    private bool pigSolidpondFieldSpecified;

    private bool pigSolidseparationField;

    private bool pigSolidseparationFieldSpecified;

    private bool dairyImpSolidField;

    private bool dairyImpSolidFieldSpecified;

    private FactoryEffluentEnum sourceField;

    private bool sourceFieldSpecified;

    private EffluentFormEnum effFormField;

    private bool effFormFieldSpecified;

    private int dMContentField;

    private bool dMContentFieldSpecified;

    private int inorganicNField;

    private bool inorganicNFieldSpecified;

    private int rateField;

    private bool rateFieldSpecified;

    private string descriptionField;
                
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public OtherFertEnum OtherType
    {
      get
      {
        return this.otherTypeField;
      }
      set
      {
        this.otherTypeField = value;
        this.otherTypeFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OtherTypeSpecified
    {
      get
      {
        return this.otherTypeFieldSpecified;
      }
      set
      {
        this.otherTypeFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool PigSolidpond
    {
      get
      {
        return this.pigSolidpondField;
      }
      set
      {
        this.pigSolidpondField = value;
        this.pigSolidpondFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PigSolidpondSpecified
    {
      get
      {
        return this.pigSolidpondFieldSpecified;
      }
      set
      {
        this.pigSolidpondFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool PigSolidseparation
    {
      get
      {
        return this.pigSolidseparationField;
      }
      set
      {
        this.pigSolidseparationField = value;
        this.pigSolidseparationFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PigSolidseparationSpecified
    {
      get
      {
        return this.pigSolidseparationFieldSpecified;
      }
      set
      {
        this.pigSolidseparationFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool DairyImpSolid
    {
      get
      {
        return this.dairyImpSolidField;
      }
      set
      {
        this.dairyImpSolidField = value;
        this.dairyImpSolidFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DairyImpSolidSpecified
    {
      get
      {
        return this.dairyImpSolidFieldSpecified;
      }
      set
      {
        this.dairyImpSolidFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public FactoryEffluentEnum Source
    {
      get
      {
        return this.sourceField;
      }
      set
      {
        this.sourceField = value;
        this.sourceFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SourceSpecified
    {
      get
      {
        return this.sourceFieldSpecified;
      }
      set
      {
        this.sourceFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public EffluentFormEnum EffForm
    {
      get
      {
        return this.effFormField;
      }
      set
      {
        this.effFormField = value;
        this.effFormFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EffFormSpecified
    {
      get
      {
        return this.effFormFieldSpecified;
      }
      set
      {
        this.effFormFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int DMContent
    {
      get
      {
        return this.dMContentField;
      }
      set
      {
        this.dMContentField = value;
        this.dMContentFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DMContentSpecified
    {
      get
      {
        return this.dMContentFieldSpecified;
      }
      set
      {
        this.dMContentFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int InorganicN
    {
      get
      {
        return this.inorganicNField;
      }
      set
      {
        this.inorganicNField = value;
        this.inorganicNFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool InorganicNSpecified
    {
      get
      {
        return this.inorganicNFieldSpecified;
      }
      set
      {
        this.inorganicNFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Rate
    {
      get
      {
        return this.rateField;
      }
      set
      {
        this.rateField = value;
        this.rateFieldSpecified = true;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RateSpecified
    {
      get
      {
        return this.rateFieldSpecified;
      }
      set
      {
        this.rateFieldSpecified = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Description
    {
      get
      {
        return this.descriptionField;
      }
      set
      {
        this.descriptionField = value;
      }
    }
  }
}
