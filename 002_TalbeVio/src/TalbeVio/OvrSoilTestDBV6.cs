/*
 * Holds decoded soil-test data as a tree: an OvrSoilTestDBV6 owns a list of blocks. Each
 * OvrBlockItemV6 carries a name, a soil group, flags, one set of test values prefixed L, one set
 * prefixed U, and its own list of yearly results.
 */
using System.Collections.Generic;

namespace TalbeVio
{
    //Form_SoilTestYears_DecodeParameters
    internal class OvrYearItemV6
    {
        /// <summary>
        /// One year's test values for a block; no range or duplicate-year checks are made.
        /// </summary>
        public int Year { get; set; }
        public double OlsenP { get; set; }
        public double QTK { get; set; }
        public double QTCa { get; set; }
        public double QTMg { get; set; }
        public double QTNa { get; set; }
        public double QTSO4 { get; set; }

        public double pH { get; set; }
        public double PESo { get; set; }
        public double Kc { get; set; }
    }

    internal class OvrBlockItemV6
    {
        public string BlockName { get; set; }
        public bool UseDefault { get; set; }
        public int SoilGroup { get; set; }
        public bool HighProducing { get; set; }

        public double LOlsenP { get; set; }
        public double LQTK { get; set; }
        public double LQTCa { get; set; }
        public double LQTMg { get; set; }
        public double LQTNa { get; set; }
        public double LQTSO4 { get; set; }
        public double LpH { get; set; }
        public double LPESo { get; set; }
        public double Lkc { get; set; }

        public double UOlsenP { get; set; }
        public double UQTK { get; set; }
        public double UQTCa { get; set; }
        public double UQTMg { get; set; }
        public double UQTNa { get; set; }
        public double UQTSO4 { get; set; }
        public double UpH { get; set; }
        public double UPESo { get; set; }
        public double Ukc { get; set; }

        /// <summary>
        /// Starts empty, as BlockItems does, so a new object can be filled with Add straight away.
        /// </summary>
        public List<OvrYearItemV6> YearItems = new List<OvrYearItemV6>();
    }

    internal class OvrSoilTestDBV6
    {
        public List<OvrBlockItemV6> BlockItems = new List<OvrBlockItemV6>();
    }
}
