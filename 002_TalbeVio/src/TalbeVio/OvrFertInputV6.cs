/*
 * Holds decoded fertiliser inputs: manual soluble nutrients, fertiliser list entries, supplement
 * calculation items, and a per-month bundle. That bundle groups other inputs, a fertiliser object,
 * specific forms, lime and soluble fertiliser. Most classes answer HasValues by testing whether
 * any amount is positive or a required text is filled, and the composite classes combine those
 * answers. OvrMonthFertInputV6 asks its five parts, while OvrFertListV6 and OvrFertV6 loop over
 * their lists and stop at the first item with data. Fields that are never tested, such as units,
 * months or nutrient fields like FertN, never make an object count as filled.
 */
using System;
using System.Collections.Generic;

namespace TalbeVio
{
    //Fert Input
    //Form_ManualApplication_DecodeParameters
    internal class OvrSolubleFertV6
    {
        /// <summary>
        /// One positive nutrient is enough; zero or negative values all count as empty.
        /// </summary>
        public bool HasValues()
        {
            return (this.N > 0 || this.P > 0 || this.K > 0 || this.S > 0 ||
                    this.Ca > 0 || this.Mg > 0 || this.Na > 0);
        }

        public int N { get; set; }
        public int P { get; set; }
        public int K { get; set; }
        public int S { get; set; }
        public int Ca { get; set; }
        public int Mg { get; set; }
        public int Na { get; set; }
    }

    internal class OvrFertListItemV6
    {
        /// <summary>
        /// All three conditions must hold. An item with a category and name but Amount 0 reports no
        /// values, and so does an item with an amount but an empty name.
        /// </summary>
        public bool HasValues()
        {
            return (!String.IsNullOrEmpty(Category) && 
                    !String.IsNullOrEmpty(FertName) && 
                     Amount > 0);
        }

        public string Category { get; set; }
        public string FertName { get; set; }
        public int Amount { get; set; }
        public int Month { get; set; }
        public int Units { get; set; }

        public int CatIndex { get; set; }
        public int FertIndex { get; set; }

        public double FertN { get; set; }
        public double FertP { get; set; }
        public double FertK { get; set; }
        public double FertS { get; set; }
        public double FertCa { get; set; }
        public double FertMg { get; set; }
        public double FertNa { get; set; }

        public int FertNtype { get; set; }
        public int FertPtype { get; set; }
        public int FertElemS { get; set; }
        public int FertMgtype { get; set; }
    }

    //Form_FertList_DecodeParameters
    internal class OvrFertListV6
    {
        /// <summary>
        /// Returns true as soon as one list item passes its own check. An empty FertListItems gives
        /// false, and WinterN, HighRiskP and ImportData are ignored.
        /// </summary>
        public bool HasValues()
        {
            bool r = false;
            foreach (OvrFertListItemV6 item in FertListItems)
            {
                r = item.HasValues();
                if (r) { break; }
            }  
            return r;
        }

        public int WinterN { get; set; }
        public int HighRiskP { get; set; }

        public bool ImportData { get; set; }

        /// <summary>
        /// Starts empty so HasValues can iterate a new list without a null check.
        /// </summary>
        public List<OvrFertListItemV6> FertListItems = new List<OvrFertListItemV6>();
    }

    //Form_SuppCalc_DecodeParameters
    //Form_SaveTestResultsListItems_DecodeParameters
    internal class OvrSuppCalcItemV6
    {
        /// <summary>
        /// A plain carrier with no checks; each value is stored as given.
        /// </summary>
        public int PastureType { get; set; }
        public int SuppType { get; set; }
        public int EstimationMethod { get; set; }
        public int Wilted { get; set; }
        public bool SilageStack { get; set; }
        public bool StackContained { get; set; }
        public bool PlasticWrapped { get; set; }
        public int Weight { get; set; }
        public bool DryWeightBasis { get; set; }
        public int Volume { get; set; }
        public int Packaging { get; set; }
        public int Dimension1 { get; set; }
        public int Dimension2 { get; set; }
        public int Dimension3 { get; set; }
        public int Bales { get; set; }
        public double BaleEquivalents { get; set; }

        public int NumberCuts { get; set; }
        public int NumberCutsAut { get; set; }
        public double AreaCut { get; set; }
    }

    //Form_MonthlyFertApplication_DecodeParameters
    internal class OvrMonthFertInputV6
    {
        /// <summary>
        /// Asks each of the five parts in turn and stops at the first that reports data;
        /// Incorporated and Month do not count.
        /// </summary>
        public bool HasValues()
        {
            return (this.OtherFert.HasValues() || this.FertiliserObject.HasValues() ||
                    this.FertForm.HasValues() || this.Lime.HasValues() ||
                    this.SolubleFert.HasValues());
        }

        public int Incorporated { get; set; }
        public int Month { get; set; }

        /// <summary>
        /// The five parts are created with the object so HasValues can call into each one directly.
        /// They must stay non-null for HasValues to run.
        /// </summary>
        public OvrOtherFertV6 OtherFert = new OvrOtherFertV6();
        public OvrFertV6 FertiliserObject = new OvrFertV6();
        public OvrFertFormV6 FertForm = new OvrFertFormV6();
        public OvrLimeV6 Lime = new OvrLimeV6();
        public OvrSolubleFertV6 SolubleFert = new OvrSolubleFertV6();
    }

    // Form_SpecificFertiliserApplication_DecodeParameters
    internal class OvrFertFormV6
    {
        /// <summary>
        /// Each of the seventeen amount fields is tested, so any positive form amount marks the
        /// application as present.
        /// </summary>
        public bool HasValues()
        {
            return (this.Nurea > 0 || this.NDAP > 0 || this.NotherNH4 > 0 ||
                    this.NNO3 > 0 || this.PSuper > 0 || this.PDAP > 0 ||
                    this.Prock > 0 || this.Pother > 0 || this.Ssulphate > 0 ||
                    this.Selemental > 0 || this.K > 0 || this.Ca > 0 ||
                    this.Mg > 0 || this.MgSerp > 0 || this.MgOther > 0 ||
                    this.MgOxide > 0 || this.Na > 0);
        }

        public int Nurea { get; set; }
        public int NDAP { get; set; }
        public int NotherNH4 { get; set; }
        public int NNO3 { get; set; }

        public int PSuper { get; set; }
        public int PDAP { get; set; }
        public int Prock { get; set; }
        public int Pother { get; set; }

        public int Ssulphate { get; set; }
        public int Selemental { get; set; }

        public int MgSerp { get; set; }
        public int MgOxide { get; set; }
        public int MgOther { get; set; }

        public int K { get; set; }
        public int Ca { get; set; }
        public int Mg { get; set; }
        public int Na { get; set; }
    }

    // Form_NewFertiliserApplication_DecodeParameter
    internal class OvrFertV6
    {
        /// <summary>
        /// Loops over FertItems and stops at the first item that reports values. An empty list
        /// gives false, whatever Units holds.
        /// </summary>
        public bool HasValues()
        {
            bool r = false;
            foreach (OvrFertItemV6 item in FertItems)
            {
                r = item.HasValues();
                if (r) { break; }
            }
            return r;
        }

        public int Units { get; set; }
        public List<OvrFertItemV6> FertItems = new List<OvrFertItemV6>();
    }

    // Form_OtherFertInput-DecodeParameters
    internal class OvrOtherFertV6
    {
        /// <summary>
        /// A non-empty Description or a positive othertype is enough. Rate, source and the nutrient
        /// fields never mark the input as present on their own, so rate 100 with othertype 0 and no
        /// description reports false.
        /// </summary>
        public bool HasValues()
        {
            return (!String.IsNullOrEmpty(this.Description) ||
                    this.othertype > 0);
        }

        public string Description { get; set; }
        public int othertype { get; set; }
        public int rate { get; set; }
        public int source { get; set; }
        public int DMcontent { get; set; }
        public double Neffluent { get; set; }
        public double Peffluent { get; set; }
        public double Seffluent { get; set; }
        public double Keffluent { get; set; }
        public double Caeffluent { get; set; }
        public double Mgeffluent { get; set; }
        public double Naeffluent { get; set; }

        public double N { get; set; }
        public double P { get; set; }
        public double S { get; set; }
        public double K { get; set; }
        public double Ca { get; set; }
        public double Mg { get; set; }
        public double Na { get; set; }

        public int EffForm { get; set; }
        public int InorganicN { get; set; }
        public bool PigSolidpond { get; set; }
        public bool PigSolidseparation { get; set; }
        public bool DairyImpSolid { get; set; }
    }
}
