/*
 * Holds the month-by-month settings decoded for blocks: crop blocks, horticultural blocks, plain
 * blocks and lime inputs, each as a bag of settable values with no validation. Only
 * OvrCropBlockMonthV6 and OvrLimeV6 can report whether they hold data. The crop check walks down
 * into its list of OvrMonthFertInputV6 months, and each month in turn asks its fertiliser, lime
 * and other input objects. In these checks, a value of zero or below counts as unset.
 */
using TalbeVio.Schema;
using System.Collections.Generic;

namespace TalbeVio
{
    //Form_FarmCalendar_DecodeParameters
    internal class OvrCropBlockMonthV6
    {
        /// <summary>
        /// True when crop management, sequence number or irrigation method is positive, or when any
        /// fertiliser month has data. Yield, soil-test, grazing and the other fields are not
        /// consulted, so a month holding only ProductYld = 5 reports false.
        /// </summary>
        public bool HasValues()
        {
            return (this.Cropmanagement > 0 || this.CropSeqNumber > 0 ||
                    this.IrrMethod > 0 || this.HasFert());
        }

        /// <summary>
        /// Scans FertInputMonths in order and stops at the first month that has values; an empty
        /// list gives false.
        /// </summary>
        public bool HasFert()
        {
            bool r = false;
            foreach (OvrMonthFertInputV6 item in FertInputMonths)
            {
                r = item.HasValues();
                if (r) { break; }
            }
            return r;
        }

        public int Cropmanagement { get; set; }
        public int CropSeqNumber { get; set; }

        public int IrrMethod { get; set; }
        public int IrrigationRate { get; set; }

        public double ProductYld { get; set; }

        public bool ChineseCut { get; set; }
        public int CultPractice { get; set; }
        public int ResidTreatment { get; set; }
        public int Defolmethod { get; set; }
        public int DefolDestin { get; set; }

        public bool FinalHarvest { get; set; }
        public int OlsenP { get; set; }
        public int QTK { get; set; }
        public int QTCa { get; set; }
        public int QTMg { get; set; }
        public int QTNa { get; set; }

        public int FCAnimalSource { get; set; }
        public int FCAnimalType { get; set; }
        public int FCSUdairy { get; set; }
        public int FCSUdairyrep { get; set; }
        public int FCSUsheep { get; set; }
        public int FCSUbeef { get; set; }
        public int FCSUdeer { get; set; }
        public int FCSUDairyGoats { get; set; }
        public int FCSUother { get; set; }
        public int FCGrazingTime { get; set; }
        public bool CropStored { get; set; }

        /// <summary>
        /// Starts as an empty list, so HasFert and HasValues work on a new object before any months
        /// are added.
        /// </summary>
        public List<OvrMonthFertInputV6> FertInputMonths = new List<OvrMonthFertInputV6>();
    }

    //Form_NewInput_DecodeParameters
    internal class OvrHortBlockMonthV6
    {
        /// <summary>
        /// Irrigation, frost and per-animal grazing flags for one horticultural block month. This
        /// class has no emptiness check of its own.
        /// </summary>
        public int IrrMethod { get; set; }
        public int IrrigationRate { get; set; }

        public double FrostDegree { get; set; }
        public int FrostHours { get; set; }
        public int FrostDays { get; set; }

        public bool Monthgrazed { get; set; }
        public bool MonthgrazedDairy { get; set; }
        public bool MonthgrazedSheep { get; set; }
        public bool MonthgrazedBeef { get; set; }
        public bool MonthgrazedDeer { get; set; }
        public bool MonthgrazedDairyRep { get; set; }
        public bool MonthgrazedDairyGoats { get; set; }
        public bool MonthgrazedOther { get; set; }
    }

    //Form_LimeInput_DecodeParameters
    internal class OvrLimeV6
    {
        /// <summary>
        /// Only the material choice decides: a month with limerate 500 but limematerial 0 reports
        /// no lime.
        /// </summary>
        public bool HasValues()
        {
            return (this.limematerial > 0);
        }

        public int limematerial { get; set; }
        public int limerate { get; set; }
        public int Units { get; set; }
        public bool DissolvesYear { get; set; }
        public int LimeCapitalYears { get; set; }

        public double limeN { get; set; }
        public double limeP { get; set; }
        public double limeS { get; set; }
        public double limeK { get; set; }
        public double limeCa { get; set; }
        public double limeMg { get; set; }
        public double limeNa { get; set; }
    }

    //Form_Monthly_DecodeParameters
    internal class OvrBlockMonthV6
    {
        /// <summary>
        /// Per-month settings for an ordinary block: snow, irrigation, pasture quality and grazing
        /// flags, again with no emptiness check.
        /// </summary>
        public int Snow { get; set; }
        public int SnowType { get; set; }

        public int IrrMethod { get; set; }
        public int IrrigationRate { get; set; }

        public int PastureDigest { get; set; }
        public double PastureME { get; set; }

        public bool Monthgrazed { get; set; }
        public bool MonthgrazedDairy { get; set; }
        public bool MonthgrazedSheep { get; set; }
        public bool MonthgrazedBeef { get; set; }
        public bool MonthgrazedDeer { get; set; }
        public bool MonthgrazedDairyRep { get; set; }
        public bool MonthgrazedDairyGoats { get; set; }
        public bool MonthgrazedOther { get; set; }
    }
}
