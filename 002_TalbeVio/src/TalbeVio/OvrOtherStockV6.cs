/*
 * Stores head counts for four groups of other livestock, ten numbered slots each, plus names and
 * SUothers values for the ten slots of the last group. GetNumbers turns a group index (0 goats, 1
 * horses, 2 camelids, 3 others) and a slot index 0–9 into the matching property. GetNameOthers and
 * GetSUOthers do the same for the last group. HasData uses these accessors to tell whether any
 * slot in any group holds data. Adding a slot therefore means extending the properties, every
 * switch and the loop bounds together.
 */
using System;

namespace TalbeVio
{
    //Form_OtherStock_DecodeParameters
    internal class OvrOtherStockV6
    {
        public int goat1 { get; set; }
        public int goat2 { get; set; }
        public int goat3 { get; set; }
        public int goat4 { get; set; }
        public int goat5 { get; set; }
        public int goat6 { get; set; }
        public int goat7 { get; set; }
        public int goat8 { get; set; }
        public int goat9 { get; set; }
        public int goat10 { get; set; }

        public int horses1 { get; set; }
        public int horses2 { get; set; }
        public int horses3 { get; set; }
        public int horses4 { get; set; }
        public int horses5 { get; set; }
        public int horses6 { get; set; }
        public int horses7 { get; set; }
        public int horses8 { get; set; }
        public int horses9 { get; set; }
        public int horses10 { get; set; }

        public int camelids1 { get; set; }
        public int camelids2 { get; set; }
        public int camelids3 { get; set; }
        public int camelids4 { get; set; }
        public int camelids5 { get; set; }
        public int camelids6 { get; set; }
        public int camelids7 { get; set; }
        public int camelids8 { get; set; }
        public int camelids9 { get; set; }
        public int camelids10 { get; set; }

        public int others1 { get; set; }
        public int others2 { get; set; }
        public int others3 { get; set; }
        public int others4 { get; set; }
        public int others5 { get; set; }
        public int others6 { get; set; }
        public int others7 { get; set; }
        public int others8 { get; set; }
        public int others9 { get; set; }
        public int others10 { get; set; }

        /// <summary>
        /// Only the others group has these per-slot doubles and the names below; goats, horses and
        /// camelids have counts alone.
        /// </summary>
        public double SUothers1 { get; set; }
        public double SUothers2 { get; set; }
        public double SUothers3 { get; set; }
        public double SUothers4 { get; set; }
        public double SUothers5 { get; set; }
        public double SUothers6 { get; set; }
        public double SUothers7 { get; set; }
        public double SUothers8 { get; set; }
        public double SUothers9 { get; set; }
        public double SUothers10 { get; set; }

        public string NameOthers1 { get; set; }
        public string NameOthers2 { get; set; }
        public string NameOthers3 { get; set; }
        public string NameOthers4 { get; set; }
        public string NameOthers5 { get; set; }
        public string NameOthers6 { get; set; }
        public string NameOthers7 { get; set; }
        public string NameOthers8 { get; set; }
        public string NameOthers9 { get; set; }
        public string NameOthers10 { get; set; }

        /// <summary>
        /// Indices are zero-based, so property slot 1 is idx2 0: GetNumbers(1, 4) returns horses5.
        /// A group outside 0–3 hits default and gives 0. A slot outside 0–9 leaves the inner switch
        /// and falls through to the final return 0. Either way, a bad index reads as no animals
        /// rather than failing.
        /// </summary>
        public int GetNumbers(int idx1, int idx2)
        {
            switch (idx1)
            {
                case 0:
                    switch (idx2)
                    {
                        case 0: return goat1;
                        case 1: return goat2;
                        case 2: return goat3;
                        case 3: return goat4;
                        case 4: return goat5;
                        case 5: return goat6;
                        case 6: return goat7;
                        case 7: return goat8;
                        case 8: return goat9;
                        case 9: return goat10;
                    }
                    break;

                case 1:
                    switch (idx2)
                    {
                        case 0: return horses1;
                        case 1: return horses2;
                        case 2: return horses3;
                        case 3: return horses4;
                        case 4: return horses5;
                        case 5: return horses6;
                        case 6: return horses7;
                        case 7: return horses8;
                        case 8: return horses9;
                        case 9: return horses10;
                    }
                    break;

                case 2:
                    switch (idx2)
                    {
                        case 0: return camelids1;
                        case 1: return camelids2;
                        case 2: return camelids3;
                        case 3: return camelids4;
                        case 4: return camelids5;
                        case 5: return camelids6;
                        case 6: return camelids7;
                        case 7: return camelids8;
                        case 8: return camelids9;
                        case 9: return camelids10;
                    }
                    break;

                case 3:
                    switch (idx2)
                    {
                        case 0: return others1;
                        case 1: return others2;
                        case 2: return others3;
                        case 3: return others4;
                        case 4: return others5;
                        case 5: return others6;
                        case 6: return others7;
                        case 7: return others8;
                        case 8: return others9;
                        case 9: return others10;
                    }
                    break;

                default:
                    return 0;
            }

            // Reached when an inner switch finds no matching slot.
            return 0;
        }

        /// <summary>
        /// Slot lookup for the others group only. An index outside 0–9 returns null, which HasData
        /// treats the same as an empty name.
        /// </summary>
        public string GetNameOthers(int idx2)
        {
            switch (idx2)
            {
                case 0: return NameOthers1;
                case 1: return NameOthers2;
                case 2: return NameOthers3;
                case 3: return NameOthers4;
                case 4: return NameOthers5;
                case 5: return NameOthers6;
                case 6: return NameOthers7;
                case 7: return NameOthers8;
                case 8: return NameOthers9;
                case 9: return NameOthers10;
                default: return null;
            }
        }

        /// <summary>
        /// Uses the same slot mapping as GetNameOthers; an index outside 0–9 yields 0.
        /// </summary>
        public double GetSUOthers(int idx2)
        {
            switch (idx2)
            {
                case 0: return SUothers1;
                case 1: return SUothers2;
                case 2: return SUothers3;
                case 3: return SUothers4;
                case 4: return SUothers5;
                case 5: return SUothers6;
                case 6: return SUothers7;
                case 7: return SUothers8;
                case 8: return SUothers9;
                case 9: return SUothers10;
                default: return 0;
            }
        }

        /// <summary>
        /// Tries the four groups in order and stops at the first one with data. The bound 4 must
        /// match the group cases in GetNumbers.
        /// </summary>
        public bool HasData()
        {
            bool haveData = false;
            for (int idx1 = 0; idx1 < 4; idx1++)
            {
                haveData = HasData(idx1);
                if (haveData)
                {
                    break;
                }
            }
            return haveData;
        }

        /// <summary>
        /// For each slot, a positive count is checked first; for group 3 only, a non-empty name or
        /// a positive SUothers value also counts. For example, with others2 = 0 and NameOthers2
        /// set, HasData(3) returns true at idx2 1, while HasData(0) still only looks at goat
        /// counts. An idx1 outside 0–3 returns false, because each count then reads as 0.
        /// </summary>
        public bool HasData(int idx1)
        {
            bool haveData = false;
            for (int idx2 = 0; idx2 < 10; idx2++)
            {
                haveData = GetNumbers(idx1, idx2) > 0;
                if (haveData)
                {
                    break;
                }

                if (idx1 == 3)
                {
                    haveData = !String.IsNullOrEmpty(GetNameOthers(idx2)) || GetSUOthers(idx2) > 0;
                    if (haveData)
                    {
                        break;
                    }
                }
            }
            return haveData;
        }
    }
}
