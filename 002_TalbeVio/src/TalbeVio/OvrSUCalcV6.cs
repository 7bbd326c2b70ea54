/*
 * Holds decoded animal-number inputs: scalar breeding figures for sheep, beef and deer, three
 * calculated SU totals, and six strings. Each string encodes a 6 × 30 grid, with animal systems as
 * rows and trade-list entries as columns. GetSUVec splits and parses one such string into an array
 * supplied by the caller, and GetValue wraps it to read a single cell as an integer. HasData uses
 * GetValue to look for data in the grids, but only when every scalar figure is unset. The Dairy to
 * Other constants give the row index for each animal system.
 */
using System;
using System.Collections.Generic;

namespace TalbeVio
{
    //Form_AnimalNumbers_DecodeParameters
    internal class OvrSUCalcV6
    {
        /// <summary>
        /// Grid dimensions shared by GetSUVec, GetValue and HasData: six animal-system rows by
        /// thirty trade-list columns, 180 cells in all.
        /// </summary>
        public static readonly int AnimalSystems = 6;
        public static readonly int TradeList = 30;
        public const int Dairy = 0;
        public const int Sheep = 1;
        public const int Beef = 2;
        public const int Deer = 3;
        public const int DairyGoats = 4;
        public const int Other = 5;

        /// <summary>
        /// Each of these six strings encodes a full grid, read cell by cell through GetValue.
        /// </summary>
        public string SSUNumber { get; set; }
        public string SSUsttype { get; set; }
        public string SSUweight1 { get; set; }
        public string SSUweight2 { get; set; }
        public string SSUaction1 { get; set; }
        public string SSUaction2 { get; set; }

        public int SUewenumber { get; set; }
        public int SUeweweight { get; set; }
        public int SUsheeplambingmonth { get; set; }
        public int SUsheepweaningmonth { get; set; }
        public int SUlambsweaned { get; set; }
        public int SUweaningwt { get; set; }
        public int SUhoggetreplacement { get; set; }
        public bool SUhoggetlambed { get; set; }
        public int SUrams { get; set; }

        public int SUcownumber { get; set; }
        public int SUcowweight { get; set; }
        public int SUcowweaningmonth { get; set; }
        public int SUR1heifers { get; set; }
        public int SUR2Heifers { get; set; }
        public bool SUheifercalved { get; set; }
        public int SUbulls { get; set; }

        public int SUdeernumber { get; set; }
        public int SUdeerweight { get; set; }
        public int SUdeerweaningmonth { get; set; }
        public int SUR1hinds { get; set; }
        public int SUR2hinds { get; set; }
        public int SUstags { get; set; }

        public int SUsheepbreed { get; set; }
        public int SUbeefbreed { get; set; }
        public int SUdeerbreed { get; set; }

        /// <summary>
        /// Not read by HasData or by the Has...Numbers checks.
        /// </summary>
        public double SUCalcSheep { get; set; }
        public double SUCalcBeef { get; set; }
        public double SUCalcDeer { get; set; }

        /// <summary>
        /// The target array must be at least 6 × 30 and is zeroed first. An empty string, or a
        /// split that does not give exactly 180 items, leaves all zeros rather than a partial grid.
        /// Items are laid out row by row, so Beef (row 2), column 5 comes from item 2 × 30 + 5 =
        /// 65. An item that fails to parse leaves its cell at 0, because TryParse writes 0 on
        /// failure.
        /// </summary>
        public void GetSUVec(string inString, ref double[,] sUVec)
        {
            int offset;
            double value = 0;

            for (int i = 0; i < OvrSUCalcV6.AnimalSystems; i++)
            {
                for (int j = 0; j < OvrSUCalcV6.TradeList; j++)
                {
                    sUVec[i, j] = 0;
                }
            }

            if (!String.IsNullOrEmpty(inString))
            {
                List<string> tmp = Utils.SpecialSplit30(inString);

                if (tmp.Count == (OvrSUCalcV6.AnimalSystems * OvrSUCalcV6.TradeList))
                {
                    for (int i = 0; i < OvrSUCalcV6.AnimalSystems; i++)
                    {
                        for (int j = 0; j < OvrSUCalcV6.TradeList; j++)
                        {
                            offset = ((i) * OvrSUCalcV6.TradeList) + j;
                            double.TryParse(tmp[offset], out value);
                            sUVec[i, j] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The scalar sheep, beef and deer fields are checked first, and the grids are scanned only
        /// if none of them is set. Only rows Sheep to Deer (1–3) are scanned, so data in the Dairy,
        /// DairyGoats or Other rows never counts. A cell in SSUsttype counts only at 2 or above,
        /// while the other five strings count any positive value. Each GetValue call splits and
        /// parses its whole string again, so a full scan that finds no data parses each string 90
        /// times.
        /// </summary>
        public bool HasData()
        {
            bool SUCalcHasData = ((this.SUsheepbreed > 0) || (this.SUewenumber > 0)
                           || (this.SUeweweight > 0) || (this.SUlambsweaned > 0)
                           || (this.SUweaningwt > 0) || (this.SUhoggetreplacement > 0)
                           || (this.SUrams > 0) || (this.SUsheeplambingmonth > 0)
                           || (this.SUsheepweaningmonth > 0) || (this.SUhoggetlambed)
                           || (this.SUbeefbreed > 0) || (this.SUcownumber > 0)
                           || (this.SUcowweight > 0) || (this.SUcowweaningmonth > 0)
                           || (this.SUR1heifers > 0) || (this.SUR2Heifers > 0)
                           || (this.SUbulls > 0) || (this.SUheifercalved)
                           || (this.SUdeerbreed > 0) || (this.SUdeernumber > 0)
                           || (this.SUdeerweight > 0) || (this.SUdeerweaningmonth > 0)
                           || (this.SUR1hinds > 0) || (this.SUR2hinds > 0) || (this.SUstags > 0));

            if (!SUCalcHasData)
            {
                for (int i = 0; i < OvrSUCalcV6.AnimalSystems; i++)
                {
                    if (i >= Sheep && i <= Deer)
                    {

                        for (int j = 0; j < OvrSUCalcV6.TradeList; j++)
                        {
                            SUCalcHasData = ((GetValue(this.SSUsttype, i, j) >= 2) ||
                                           (GetValue(this.SSUNumber, i, j) > 0) ||
                                           (GetValue(this.SSUweight1, i, j) > 0) ||
                                           (GetValue(this.SSUweight2, i, j) > 0) ||
                                           (GetValue(this.SSUaction1, i, j) > 0) ||
                                           (GetValue(this.SSUaction2, i, j) > 0));

                            if (SUCalcHasData)
                            {
                                break;
                            }
                        }
                    }

                    if (SUCalcHasData)
                    {
                        break;
                    }
                }
            }

            return SUCalcHasData;
        }

        /// <summary>
        /// Checks the same scalar sheep fields that HasData uses. The grid strings are not
        /// consulted, so sheep entered only through SSUNumber give false.
        /// </summary>
        public bool HasSheepNumbers()
        {
            return ((this.SUsheepbreed > 0) || (this.SUewenumber > 0)
                           || (this.SUeweweight > 0) || (this.SUlambsweaned > 0)
                           || (this.SUweaningwt > 0) || (this.SUhoggetreplacement > 0)
                           || (this.SUrams > 0) || (this.SUsheeplambingmonth > 0)
                           || (this.SUsheepweaningmonth > 0) || (this.SUhoggetlambed));
        }

        /// <summary>
        /// The same rule applies for beef: only the scalar fields count, never the grid strings.
        /// </summary>
        public bool HasBeefNumbers()
        {
            return ((this.SUbeefbreed > 0) || (this.SUcownumber > 0) ||
                         (this.SUcowweight > 0) || (this.SUcowweaningmonth > 0) ||
                         (this.SUR1heifers > 0) || (this.SUR2Heifers > 0) ||
                         (this.SUbulls > 0) || (this.SUheifercalved));
        }

        /// <summary>
        /// The same rule applies for deer: only the scalar fields count, never the grid strings.
        /// </summary>
        public bool HasDeerNumbers()
        {
            return ((this.SUdeerbreed > 0) || (this.SUdeernumber > 0) ||
                         (this.SUdeerweight > 0) || (this.SUdeerweaningmonth > 0) ||
                         (this.SUR1hinds > 0) || (this.SUR2hinds > 0) || (this.SUstags > 0));
        }

        /// <summary>
        /// Builds a fresh 6 × 30 array and parses the full string on every call. It then rounds the
        /// chosen cell with Convert.ToInt32, which rounds halves to even: 2.5 gives 2 and 3.5 gives
        /// 4. Indices outside 0–5 or 0–29 throw IndexOutOfRangeException.
        /// </summary>
        public int GetValue(string inString, int idx1, int idx2)
        {
            double[,] sUVec = new double[OvrSUCalcV6.AnimalSystems, OvrSUCalcV6.TradeList];

            GetSUVec(inString, ref sUVec);
            return Convert.ToInt32(sUVec[idx1, idx2]);
        }
    }
}
