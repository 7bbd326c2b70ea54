/*
 * Holds one set of wintering-off and pad or bunker effluent settings as integer codes, flags and
 * two delimited strings of monthly values. HasValues decides whether anything has been entered. It
 * checks the grazing settings first, then the storage and effluent settings. Only if all of those
 * are unset does it parse the two monthly strings with GetPadmonProp and GetPadmonTime. Both
 * parsers write into a caller-supplied twelve-slot array and report whether the string split into
 * exactly twelve parts.
 */
using System.Collections.Generic;
using TalbeVio;

namespace TalbeVio
{
    internal class OvrWinterPadV6
    {
        public int animaltype { get; set; }
        public int GrazingMethod { get; set; }
        public int Prop { get; set; }
        public int Monthoff { get; set; }
        public int Monthreturn { get; set; }
        public double grazetime { get; set; }
        public bool AutumnHard { get; set; }
        public int PadConstruction { get; set; }
        public int ASBunkerLining { get; set; }
        public int ASUnlineCleaning { get; set; }
        public bool ASSolidSeparation { get; set; }
        public bool ASScrapedStack { get; set; }
        public int ASTimeBunker { get; set; }
        public bool ASLiquidDrained { get; set; }
        public int ASsoliddisposal { get; set; }
        public int ASsolidstorage { get; set; }
        public int ASTimeStorage { get; set; }
        public int ASTimeApron { get; set; }
        public int ASManureApron { get; set; }
        public bool ASSolidSepApron { get; set; }
        public bool ASStackApron { get; set; }
        public bool ASAddedFDE { get; set; }
        public int ASLiquidTreatment { get; set; }
        public int ASPondslurry { get; set; }
        public bool Lined { get; set; }
        public bool Scraped { get; set; }
        public int surface { get; set; }
        public int soliddisposal { get; set; }
        public int TimeStorage { get; set; }
        public int solidstorage { get; set; }
        public int manure { get; set; }
        public bool SolidSeparation { get; set; }
        public bool AddedFDE { get; set; }
        public bool ScrapedStack { get; set; }
        public int LiquidTreatment { get; set; }
        public int pondslurry { get; set; }
        public int Concrete { get; set; }

        /// <summary>
        /// HasValues passes these to GetPadmonProp and GetPadmonTime; a string that is null, empty
        /// or not twelve parts counts as all zeros.
        /// </summary>
        public string sPadmonProp { get; set; }
        public string sPadmonTime { get; set; }

        /// <summary>
        /// The array is zeroed before anything else, so on a false return the caller still gets
        /// twelve zeros rather than stale values; it must have at least twelve slots or the writes
        /// throw.
        /// </summary>
        public bool GetPadmonProp(ref int[] padMonProp, string inString)
        {
            for (int mi = 0; mi < 12; mi++)
            {
                padMonProp[mi] = 0;
            }
            if (!string.IsNullOrEmpty(inString))
            {
                int tempInt;
                List<string> mP = Utils.SpecialSplit30(inString);
                if (mP.Count == 12)
                {
                    for (int mi = 0; mi < 12; mi++)
                    {
                        // A part that fails to parse leaves tempInt at 0, so a bad entry becomes
                        // zero for that month while the method still returns true.
                        int.TryParse(mP[mi], out tempInt);
                        padMonProp[mi] = tempInt;
                    }
                    return true;
                }
            }
            return false;
        }

        public bool GetPadmonTime(ref double[] padMonTime, string inString)
        {
            for (int mi = 0; mi < 12; mi++)
            {
                padMonTime[mi] = 0;
            }
            if (!string.IsNullOrEmpty(inString))
            {
                double tempValue;
                List<string> mT = Utils.SpecialSplit30(inString);
                if (mT.Count == 12)
                {
                    for (int mi = 0; mi < 12; mi++)
                    {
                        // As in GetPadmonProp, an unparsable part becomes 0 without making the
                        // result false.
                        double.TryParse(mT[mi], out tempValue);
                        padMonTime[mi] = tempValue;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The three checks run in order, and each later one runs only while nothing has been
        /// found, so the string parsing is skipped whenever any scalar setting is set.
        /// </summary>
        public bool HasValues()
        {
            bool hasValue = false;
            hasValue = (GrazingMethod > 0 || AutumnHard == true || Prop > 0 || Monthoff > 0 || Monthreturn > 0 || grazetime > 0 ||
                        PadConstruction > 0);
            if (hasValue == false)
            {
                hasValue = (ASBunkerLining > 0 || ASUnlineCleaning > 0 || ASSolidSeparation == true || ASScrapedStack == true ||
                            ASTimeBunker > 0 || ASLiquidDrained == true || ASsoliddisposal > 0 || ASTimeStorage > 0 || ASsolidstorage > 0 ||
                            ASAddedFDE == true || ASLiquidTreatment > 0 || ASPondslurry > 0 || surface > 0 || Lined == true ||
                            Scraped == true || soliddisposal > 0 || TimeStorage > 0 || solidstorage > 0 || manure > 0 || SolidSeparation == true ||
                            ASTimeApron > 0 || ASManureApron > 0 || ASSolidSepApron == true || ASStackApron == true || AddedFDE == true ||
                            ScrapedStack == true || LiquidTreatment > 0 || pondslurry > 0 || Concrete > 0);
            }

            if (hasValue == false)
            {
                int[] padMonProp = new int[12];
                double[] padMonTime = new double[12];
                GetPadmonProp(ref padMonProp, sPadmonProp);
                GetPadmonTime(ref padMonTime, sPadmonTime);
                for (int mi = 0; mi < 12; mi++)
                {
                    // A month counts only when both its proportion and its time are positive, e.g.
                    // proportion 50 with time 0 does not; the break keeps the first true so later
                    // months cannot reset it.
                    hasValue = ((padMonProp[mi] > 0 && padMonTime[mi] > 0));

                    if (hasValue)
                        break;
                }
            }
            return hasValue;
        }
    }
}
