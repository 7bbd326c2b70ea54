/*
 * Declares data holders for supplement items, supplements tied to blocks, monthly supplement
 * entries, fertiliser items, scenario change settings and a stock reconciliation record. Where a
 * class holds nested objects or lists, field initialisers create them, so a new instance never has
 * those references null. Logic lives only in OvrFertItemV6 and OvrStockReconV6. The stock record
 * keeps each per-species attribute as one delimited string. A Has* check walks field selectors and
 * positions through a species Get*Numbers switch, which passes the chosen string to GetNumber;
 * GetNumber splits it with Utils.SpecialSplit30 and parses one entry as an int. No call order is
 * needed, because every method reads the current property values and caches nothing.
 */
using System;
using System.Collections.Generic;

namespace TalbeVio
{
    /// <summary>
    /// Wraps a list of supplement items. The list starts empty, so callers can add to it at once,
    /// and an instance with no supplements holds an empty list rather than null.
    /// </summary>
    class OvrFarmSuppV6
    {
        public List<OvrFarmSuppItemV6> FarmSuppItems = new List<OvrFarmSuppItemV6>();

    }

    /// <summary>
    /// Groups a supplement calculation item with the block it applies to and its block names, plus
    /// its list of months and integer codes for destination, category, animal and general type. The
    /// three nested objects and the month list exist as soon as an instance does.
    /// </summary>
    class OvrBlockSuppRemovedV6
    {
        public OvrSuppCalcItemV6 SuppCalcItem = new OvrSuppCalcItemV6();
        public OvrBlockAppliedV6 BlockApplied = new OvrBlockAppliedV6();
        public OvrBlockNamesV6 BlockNames = new OvrBlockNamesV6();
        public List<OvrSupplemenentMonthV6> SupplementMonths = new List<OvrSupplemenentMonthV6>();
        public int Destination { get; set; }
        public int BlockCategory { get; set; }
        public int AnimalType { get; set; }
        /// <summary>
        /// MonSupForBlock has the same name and type in OvrFarmSuppItemV6 and OvrSupStoredV6, so it
        /// can be copied directly between those records.
        /// </summary>
        public bool MonSupForBlock { get; set; }
        public int GeneralType { get; set; }
    }

    /// <summary>
    /// Pairs an integer month with an integer SolidEffType code. Both default to 0, so an entry
    /// that was never set cannot be told apart from one set to 0 in both fields.
    /// </summary>
    class OvrSolidEffAppV6
    {
        public int Month { get; set; }
        public int SolidEffType { get; set; }
    }

    /// <summary>
    /// Describes one supplement: its category and type, a display name, an amount, a set of
    /// per-nutrient doubles, the block it applies to, the block names and its month entries. Field
    /// initialisers build the nested objects and the month list.
    /// </summary>
    class OvrFarmSuppItemV6
    {
        public OvrBlockAppliedV6 BlockApplied = new OvrBlockAppliedV6();
        public OvrBlockNamesV6 BlockNames = new OvrBlockNamesV6();
        public OvrSuppCalcItemV6 SuppCalcItem = new OvrSuppCalcItemV6();


        public List<OvrSupplemenentMonthV6> SupplementMonths = new List<OvrSupplemenentMonthV6>();
        public int SuppCat { get; set; }
        public int SuppType { get; set; }
        /// <summary>
        /// The type is held both as the SuppType index and as SuppTypeName, and nothing in this
        /// class keeps the two in step, so whoever sets one must set the other.
        /// </summary>
        public string SuppTypeName { get; set; }
        public int BlockCategory { get; set; }
        public bool MonSupForBlock { get; set; }
        /// <summary>
        /// Amount is a double here, but OvrSupStoredV6.Amount is an int. Moving a value into that
        /// class needs an explicit cast, which truncates toward zero, so 12.7 becomes 12.
        /// </summary>
        public double Amount { get; set; }
        public bool DryWeight { get; set; }
        public int AnimalType { get; set; }
        /// <summary>
        /// This property carries its lowercase name, while OvrBlockSuppRemovedV6 and OvrSupStoredV6
        /// use a property named Destination, so any mapping between these classes has to pair the
        /// two names by hand.
        /// </summary>
        public int suppindestin { get; set; }
        /// <summary>
        /// The Sup* doubles default to 0.0, so a supplement with no nutrient values set reads as
        /// all zeros rather than as missing.
        /// </summary>
        public double SupDM { get; set; }
        public double SupME { get; set; }
        public double SupDigest { get; set; }
        public double SupN { get; set; }
        public double SupP { get; set; }
        public double SupK { get; set; }
        public double SupS { get; set; }
        public double SupCa { get; set; }
        public double SupMg { get; set; }
        public double SupNa { get; set; }
        public double SupCl { get; set; }
        public int GeneralType { get; set; }

    }

    /// <summary>
    /// One month entry for a supplement: a string month and an integer item number. The string
    /// stays null until it is set, so readers must allow for null.
    /// </summary>
    class OvrSupplemenentMonthV6
    {


        public string StSupplementMonth { get; set; }
        public int ItemNumber { get; set; }
    }


    /// <summary>
    /// Records a stored supplement with its block, block names and months. Here the block objects
    /// are named SuppBlockApplied and SuppBlockNames, and type, amount, destination and animal are
    /// all integers.
    /// </summary>
    class OvrSupStoredV6
    {
        public OvrBlockAppliedV6 SuppBlockApplied = new OvrBlockAppliedV6();
        public OvrBlockNamesV6 SuppBlockNames = new OvrBlockNamesV6();
        public List<OvrSupplemenentMonthV6> SupplementMonths = new List<OvrSupplemenentMonthV6>();

        public int SupType { get; set; }
        /// <summary>
        /// Holds whole numbers only, so a fractional amount copied in from OvrFarmSuppItemV6 loses
        /// its fraction.
        /// </summary>
        public int Amount { get; set; }
        public int Destination { get; set; }
        public int Animal { get; set; }
        public int BlockCategory { get; set; }

        public bool MonSupForBlock { get; set; }


    }





    /// <summary>
    /// One fertiliser entry: category and name as text with their list indexes, an integer amount,
    /// per-nutrient doubles and several integer type codes. HasValues is its only logic.
    /// </summary>
    class OvrFertItemV6
    {

        /// <summary>
        /// IsNullOrEmpty treats null and empty strings alike as missing text.
        /// </summary>
        public bool HasValues()
        {
            // Because && binds tighter than ||, this is (Category set && FertName set && Amount >
            // 0 && CatIndex > 0) || FertIndex > 0. A positive FertIndex alone gives true even with
            // empty text and Amount 0. Otherwise all four checks must pass: with FertIndex 0,
            // Category "X", FertName "Y", Amount 50 and CatIndex 2 give true, while the same
            // values with Amount 0 give false.
            return !string.IsNullOrEmpty(Category) && !string.IsNullOrEmpty(FertName) && Amount > 0 && CatIndex > 0 || FertIndex > 0;
        }
        public string Category { get; set; }
        public string FertName { get; set; }
        public int Amount { get; set; }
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
        public int FertMgtype { get; set; }
        public int FertElemS { get; set; }
    }

    /// <summary>
    /// Holds the settings for one scenario: a case type, integer change options, boolean switches,
    /// double response values, a supplement cost and a supplement to add. AddedSupplement starts as
    /// a blank OvrFarmSuppItemV6 with an empty month list.
    /// </summary>
    class OvrScenarioSettingsV6
    {
        public OvrFarmSuppItemV6 AddedSupplement = new OvrFarmSuppItemV6();
        public int CaseType { get; set; }
        public int changepetrol { get; set; }
        public int changediesel { get; set; }
        public int changeelectricity { get; set; }
        public int ChangeLime { get; set; }
        public int ChangeAnimal { get; set; }
        public int changeNfert { get; set; }
        public int changeNfertReduct { get; set; }
        public int DCDManOption { get; set; }
        public bool ChangeDrainage { get; set; }
        public bool ChangeEffBlocks { get; set; }
        /// <summary>
        /// A new instance has every integer option at 0, every switch false and every double at
        /// 0.0, so 0 is what an option that was never set reads as.
        /// </summary>
        public int NreplaceSup { get; set; }

        public double NResponseNfert { get; set; }
        public double NResponseSup { get; set; }
        public double NresponseSaved { get; set; }
        public int NumberMilkratio { get; set; }
        public double SupplementCost { get; set; }
        public int ChangeIncNOption { get; set; }
        public int ChangeIncNRateAdded { get; set; }
        public double NresponseIncreaseN { get; set; }
        public int ChangeIncNMonthAdded { get; set; }
    }


    /// <summary>
    /// Holds stock data for five species: dairy, goat, sheep, beef and deer. Each species attribute
    /// is one delimited string, and a few species-level scalars sit alongside them. The methods
    /// read single entries from those strings and test whether any species has a positive value.
    /// </summary>
    class OvrStockReconV6
    {
        /// <summary>
        /// This constant has two roles. GetNumber accepts a split only when it has exactly this
        /// many entries, and the Has* loops use it as the upper bound for the field selector passed
        /// as idx1, even though only selectors 0 to 22 map to a field.
        /// </summary>
        private const int MaxAnimalNumbers = 30;
        // class is stored by class, breed, month

        public int GetDairyNumbers(int idx1, int idx2)
        {
            // idx1 picks the dairy attribute string. Selectors 0 to 2 are class, breed and data
            // system, 3 to 14 are the monthly numbers from July through June, and 15 to 22 are the
            // weights, age, the two system strings and replacement. idx2 is the position within
            // that string and goes to GetNumber unchanged.
            int myNumber = 0;
            switch (idx1)
            {

                case 0: myNumber = GetNumber(stClass_dairy, idx2); break;
                case 1: myNumber = GetNumber(stBreed_dairy, idx2); break;
                case 2: myNumber = GetNumber(stDataSystem_dairy, idx2); break;
                case 3: myNumber = GetNumber(stNumberJuly_dairy, idx2); break;
                case 4: myNumber = GetNumber(stNumberAug_dairy, idx2); break;
                case 5: myNumber = GetNumber(stNumberSept_dairy, idx2); break;
                case 6: myNumber = GetNumber(stNumberOct_dairy, idx2); break;
                case 7: myNumber = GetNumber(stNumberNov_dairy, idx2); break;
                case 8: myNumber = GetNumber(stNumberDec_dairy, idx2); break;
                case 9: myNumber = GetNumber(stNumberJan_dairy, idx2); break;
                case 10: myNumber = GetNumber(stNumberFeb_dairy, idx2); break;
                case 11: myNumber = GetNumber(stNumberMarch_dairy, idx2); break;
                case 12: myNumber = GetNumber(stNumberApril_dairy, idx2); break;
                case 13: myNumber = GetNumber(stNumberMay_dairy, idx2); break;
                case 14: myNumber = GetNumber(stNumberJune_dairy, idx2); break;
                case 15: myNumber = GetNumber(stMatureWeight_dairy, idx2); break;
                case 16: myNumber = GetNumber(stLiveWeightStart_dairy, idx2); break;
                case 17: myNumber = GetNumber(stLiveWeightEnd_dairy, idx2); break;
                case 18: myNumber = GetNumber(stCarcassWeight_dairy, idx2); break;
                case 19: myNumber = GetNumber(stAgeStart_dairy, idx2); break;
                case 20: myNumber = GetNumber(stSystem_dairy, idx2); break;
                case 21: myNumber = GetNumber(stSystem2_dairy, idx2); break;
                case 22: myNumber = GetNumber(stReplacement_dairy, idx2); break;

                // An unknown selector yields 0 without reading anything. For example,
                // GetDairyNumbers(30, 5) returns 0, and the Has* checks read that as no data
                // rather than as an error.
                default: myNumber = 0; break;
            }
            return myNumber;
        }
        public int GetSheepNumbers(int idx1, int idx2)
        {
            // Uses the same selector layout as GetDairyNumbers, applied to the _sheep strings.
            // Keep the case numbers aligned across all five species methods, because HasData
            // passes the same (idx1, idx2) pair to each of them.
            int myNumber = 0;
            switch (idx1)
            {

                case 0: myNumber = GetNumber(stClass_sheep, idx2); break;
                case 1: myNumber = GetNumber(stBreed_sheep, idx2); break;
                case 2: myNumber = GetNumber(stDataSystem_sheep, idx2); break;
                case 3: myNumber = GetNumber(stNumberJuly_sheep, idx2); break;
                case 4: myNumber = GetNumber(stNumberAug_sheep, idx2); break;
                case 5: myNumber = GetNumber(stNumberSept_sheep, idx2); break;
                case 6: myNumber = GetNumber(stNumberOct_sheep, idx2); break;
                case 7: myNumber = GetNumber(stNumberNov_sheep, idx2); break;
                case 8: myNumber = GetNumber(stNumberDec_sheep, idx2); break;
                case 9: myNumber = GetNumber(stNumberJan_sheep, idx2); break;
                case 10: myNumber = GetNumber(stNumberFeb_sheep, idx2); break;
                case 11: myNumber = GetNumber(stNumberMarch_sheep, idx2); break;
                case 12: myNumber = GetNumber(stNumberApril_sheep, idx2); break;
                case 13: myNumber = GetNumber(stNumberMay_sheep, idx2); break;
                case 14: myNumber = GetNumber(stNumberJune_sheep, idx2); break;
                case 15: myNumber = GetNumber(stMatureWeight_sheep, idx2); break;
                case 16: myNumber = GetNumber(stLiveWeightStart_sheep, idx2); break;
                case 17: myNumber = GetNumber(stLiveWeightEnd_sheep, idx2); break;
                case 18: myNumber = GetNumber(stCarcassWeight_sheep, idx2); break;
                case 19: myNumber = GetNumber(stAgeStart_sheep, idx2); break;
                case 20: myNumber = GetNumber(stSystem_sheep, idx2); break;
                case 21: myNumber = GetNumber(stSystem2_sheep, idx2); break;
                case 22: myNumber = GetNumber(stReplacement_sheep, idx2); break;

                default: myNumber = 0; break;
            }
            return myNumber;
        }
        public int GetBeefNumbers(int idx1, int idx2)
        {
            // Beef uses the identical 0 to 22 order. For example, idx1 3 reads stNumberJuly_beef
            // and idx1 14 reads stNumberJune_beef.
            int myNumber = 0;
            switch (idx1)
            {

                case 0: myNumber = GetNumber(stClass_beef, idx2); break;
                case 1: myNumber = GetNumber(stBreed_beef, idx2); break;
                case 2: myNumber = GetNumber(stDataSystem_beef, idx2); break;
                case 3: myNumber = GetNumber(stNumberJuly_beef, idx2); break;
                case 4: myNumber = GetNumber(stNumberAug_beef, idx2); break;
                case 5: myNumber = GetNumber(stNumberSept_beef, idx2); break;
                case 6: myNumber = GetNumber(stNumberOct_beef, idx2); break;
                case 7: myNumber = GetNumber(stNumberNov_beef, idx2); break;
                case 8: myNumber = GetNumber(stNumberDec_beef, idx2); break;
                case 9: myNumber = GetNumber(stNumberJan_beef, idx2); break;
                case 10: myNumber = GetNumber(stNumberFeb_beef, idx2); break;
                case 11: myNumber = GetNumber(stNumberMarch_beef, idx2); break;
                case 12: myNumber = GetNumber(stNumberApril_beef, idx2); break;
                case 13: myNumber = GetNumber(stNumberMay_beef, idx2); break;
                case 14: myNumber = GetNumber(stNumberJune_beef, idx2); break;
                case 15: myNumber = GetNumber(stMatureWeight_beef, idx2); break;
                case 16: myNumber = GetNumber(stLiveWeightStart_beef, idx2); break;
                case 17: myNumber = GetNumber(stLiveWeightEnd_beef, idx2); break;
                case 18: myNumber = GetNumber(stCarcassWeight_beef, idx2); break;
                case 19: myNumber = GetNumber(stAgeStart_beef, idx2); break;
                case 20: myNumber = GetNumber(stSystem_beef, idx2); break;
                case 21: myNumber = GetNumber(stSystem2_beef, idx2); break;
                case 22: myNumber = GetNumber(stReplacement_beef, idx2); break;


                default: myNumber = 0; break;
            }
            return myNumber;
        }
        public int GetDeerNumbers(int idx1, int idx2)
        {
            // Deer mirrors the other species. A null or empty deer string at any selector gives 0
            // through GetNumber, so a species with no data simply reports no numbers.
            int myNumber = 0;
            switch (idx1)
            {

                case 0: myNumber = GetNumber(stClass_deer, idx2); break;
                case 1: myNumber = GetNumber(stBreed_deer, idx2); break;
                case 2: myNumber = GetNumber(stDataSystem_deer, idx2); break;
                case 3: myNumber = GetNumber(stNumberJuly_deer, idx2); break;
                case 4: myNumber = GetNumber(stNumberAug_deer, idx2); break;
                case 5: myNumber = GetNumber(stNumberSept_deer, idx2); break;
                case 6: myNumber = GetNumber(stNumberOct_deer, idx2); break;
                case 7: myNumber = GetNumber(stNumberNov_deer, idx2); break;
                case 8: myNumber = GetNumber(stNumberDec_deer, idx2); break;
                case 9: myNumber = GetNumber(stNumberJan_deer, idx2); break;
                case 10: myNumber = GetNumber(stNumberFeb_deer, idx2); break;
                case 11: myNumber = GetNumber(stNumberMarch_deer, idx2); break;
                case 12: myNumber = GetNumber(stNumberApril_deer, idx2); break;
                case 13: myNumber = GetNumber(stNumberMay_deer, idx2); break;
                case 14: myNumber = GetNumber(stNumberJune_deer, idx2); break;
                case 15: myNumber = GetNumber(stMatureWeight_deer, idx2); break;
                case 16: myNumber = GetNumber(stLiveWeightStart_deer, idx2); break;
                case 17: myNumber = GetNumber(stLiveWeightEnd_deer, idx2); break;
                case 18: myNumber = GetNumber(stCarcassWeight_deer, idx2); break;
                case 19: myNumber = GetNumber(stAgeStart_deer, idx2); break;
                case 20: myNumber = GetNumber(stSystem_deer, idx2); break;
                case 21: myNumber = GetNumber(stSystem2_deer, idx2); break;
                case 22: myNumber = GetNumber(stReplacement_deer, idx2); break;


                default: myNumber = 0; break;
            }
            return myNumber;
        }

        public int GetDairyGoatNumbers(int idx1, int idx2)
        {
            // Reads the _goat properties, with the same selector layout as the other species.
            int myNumber = 0;
            switch (idx1)
            {

                case 0: myNumber = GetNumber(stClass_goat, idx2); break;
                case 1: myNumber = GetNumber(stBreed_goat, idx2); break;
                case 2: myNumber = GetNumber(stDataSystem_goat, idx2); break;
                case 3: myNumber = GetNumber(stNumberJuly_goat, idx2); break;
                case 4: myNumber = GetNumber(stNumberAug_goat, idx2); break;
                case 5: myNumber = GetNumber(stNumberSept_goat, idx2); break;
                case 6: myNumber = GetNumber(stNumberOct_goat, idx2); break;
                case 7: myNumber = GetNumber(stNumberNov_goat, idx2); break;
                case 8: myNumber = GetNumber(stNumberDec_goat, idx2); break;
                case 9: myNumber = GetNumber(stNumberJan_goat, idx2); break;
                case 10: myNumber = GetNumber(stNumberFeb_goat, idx2); break;
                case 11: myNumber = GetNumber(stNumberMarch_goat, idx2); break;
                case 12: myNumber = GetNumber(stNumberApril_goat, idx2); break;
                case 13: myNumber = GetNumber(stNumberMay_goat, idx2); break;
                case 14: myNumber = GetNumber(stNumberJune_goat, idx2); break;
                case 15: myNumber = GetNumber(stMatureWeight_goat, idx2); break;
                case 16: myNumber = GetNumber(stLiveWeightStart_goat, idx2); break;
                case 17: myNumber = GetNumber(stLiveWeightEnd_goat, idx2); break;
                case 18: myNumber = GetNumber(stCarcassWeight_goat, idx2); break;
                case 19: myNumber = GetNumber(stAgeStart_goat, idx2); break;
                case 20: myNumber = GetNumber(stSystem_goat, idx2); break;
                case 21: myNumber = GetNumber(stSystem2_goat, idx2); break;
                case 22: myNumber = GetNumber(stReplacement_goat, idx2); break;

                default: myNumber = 0; break;
            }
            return myNumber;
        }

        public int GetNumber(
            string cString, int index
            )
        {
            // Returns one integer from a delimited string. A null or empty string gives 0, and so
            // does a split that does not return exactly MaxAnimalNumbers entries; otherwise the
            // entry at index is parsed. If the split holds "45" at position 2, index 2 returns 45.
            int myInt = 0;
            if (!String.IsNullOrEmpty(cString))
            {
                List<string> myStrings = Utils.SpecialSplit30(cString);
                // index is used only after this check passes, so it must lie between 0 and 29. A
                // value outside that range makes the list indexer throw
                // ArgumentOutOfRangeException instead of returning 0.
                if (myStrings.Count == MaxAnimalNumbers)
                {
                    // The success flag is ignored, and TryParse leaves myInt at 0 on failure, so
                    // "abc" and "0" both give 0. A negative entry parses as negative, which the
                    // Has* checks then treat as no data because they test > 0.
                    int.TryParse(myStrings[index], out myInt);
                }


            }
            return myInt;
        }

        public bool HasSheepNumbers()
        {
            // Checks the sheep strings first, then the sheep scalars. outer is the field selector
            // and inner the position, so selectors 23 to 29 always give 0 and only positions 0 to
            // 18 of each 30-entry string are examined. A value at position 19 or later does not
            // count.
            bool hasNumbers = false;
            for (int outer = 0; outer < MaxAnimalNumbers; outer++)
            {
                for (int inner = 0; inner < 19; inner++)
                {
                    // The first positive entry returns true at once. If stNumberJuly_sheep holds
                    // 250 at position 4, GetSheepNumbers(3, 4) returns 250 and the scan stops.
                    // Selectors 0 to 2 are scanned too, so a positive numeric class, breed or
                    // data-system entry also counts.
                    hasNumbers = GetSheepNumbers(outer, inner) > 0;
                    if (hasNumbers)
                    {
                        return hasNumbers;
                    }
                }
            }
            // Reached only when no scanned string entry is positive. Any positive sheep scalar,
            // such as lambingpercent 120 or Sheepweanwt 0.5, then makes the result true.
            hasNumbers = lambingpercent > 0 || SheepReplacements > 0 || lambingday > 0 || lambingmonth > 0 || Sheepweaningday > 0 || Sheepweaningmonth > 0 || Sheepweanwt > 0;
            return hasNumbers;
        }
        public bool HasBeefNumbers()
        {
            // Runs the same scan as HasSheepNumbers over the beef strings. Each (outer, inner)
            // pair re-splits its string, so a call that finds nothing performs 23 × 19 = 437
            // splits across the selectors that map to a field.
            bool hasNumbers = false;
            for (int outer = 0; outer < MaxAnimalNumbers; outer++)
            {
                for (int inner = 0; inner < 19; inner++)
                {
                    hasNumbers = GetBeefNumbers(outer, inner) > 0;
                    if (hasNumbers)
                    {
                        return hasNumbers;
                    }
                }
            }
            // Beef falls back to the calving, replacement and beef weaning scalars, with the same
            // > 0 rule.
            hasNumbers = calvingpercent > 0 || BeefReplacements > 0 || calvingday > 0 || calvingmonth > 0 || Beefweaningday > 0 || Beefweaningmonth > 0 || Beefweanwt > 0;
            return hasNumbers;
        }
        public bool HasDeerNumbers()
        {
            // Deer follows the same two-stage check, with the fawning, replacement and deer
            // weaning scalars as its fallback.
            bool hasNumbers = false;
            for (int outer = 0; outer < MaxAnimalNumbers; outer++)
            {
                for (int inner = 0; inner < 19; inner++)
                {
                    hasNumbers = GetDeerNumbers(outer, inner) > 0;
                    if (hasNumbers)
                    {
                        return hasNumbers;
                    }
                }
            }
            hasNumbers = fawningpercent > 0 || DeerReplacements > 0 || fawningday > 0 || fawningmonth > 0 || Deerweaningday > 0 || Deerweaningmonth > 0 || Deerweanwt > 0;
            return hasNumbers;
        }
        public bool HasDairyNumbers()
        {
            // Dairy has no scalar fallback. If no scanned string entry is positive, the result is
            // false even when Count_Dairy or Count_Dairyrepl holds a value, since neither is read
            // here.
            bool hasNumbers = false;
            for (int outer = 0; outer < MaxAnimalNumbers; outer++)
            {
                for (int inner = 0; inner < 19; inner++)
                {
                    hasNumbers = GetDairyNumbers(outer, inner) > 0;
                    if (hasNumbers)
                    {
                        return hasNumbers;
                    }
                }
            }
            return hasNumbers;
        }
        public bool HasDairyGoatNumbers()
        {
            // Goat checks only its strings. kiddingday, kiddingmonth, the goat weaning values,
            // Goatlactlen and GoatReplacements are not read, so a record with only those set
            // returns false here.
            bool hasNumbers = false;
            for (int outer = 0; outer < MaxAnimalNumbers; outer++)
            {
                for (int inner = 0; inner < 19; inner++)
                {
                    hasNumbers = GetDairyGoatNumbers(outer, inner) > 0;
                    if (hasNumbers)
                    {
                        return hasNumbers;
                    }
                }
            }
            return hasNumbers;
        }
        public bool HasData
        {
            get
            {
                // Combines all five species. For each (outer, inner) pair it tries dairy, sheep,
                // beef, deer and goat in that order, and || stops at the first positive one, so a
                // dairy hit skips splitting the other species' strings for that pair.
                bool hasData = false;
                for (int outer = 0; outer < MaxAnimalNumbers; outer++)
                {
                    for (int inner = 0; inner < 19; inner++)
                    {
                        hasData = GetDairyNumbers(outer, inner) > 0 || GetSheepNumbers(outer, inner) > 0 || GetBeefNumbers(outer, inner) > 0 || GetDeerNumbers(outer, inner) > 0 || GetDairyGoatNumbers(outer, inner) > 0;

                        if (hasData)
                        {
                            return hasData;
                        }
                    }
                }
                // The scalar fallback covers the sheep, beef and deer scalars used by their own
                // Has* methods, plus GoatReplacements. HasData can therefore be true where
                // HasDairyGoatNumbers is false, for example GoatReplacements 5 with empty goat
                // strings.
                hasData = lambingpercent > 0 || SheepReplacements > 0 || lambingday > 0 || lambingmonth > 0 || Sheepweaningday > 0 || Sheepweaningmonth > 0 || Sheepweanwt > 0
                    || calvingpercent > 0 || BeefReplacements > 0 || calvingday > 0 || calvingmonth > 0 || Beefweaningday > 0 || Beefweaningmonth > 0 || Beefweanwt > 0
                    || fawningpercent > 0 || DeerReplacements > 0 || fawningday > 0 || fawningmonth > 0 || Deerweaningday > 0 || Deerweaningmonth > 0 || Deerweanwt > 0
                    || GoatReplacements > 0;
                return hasData;
            }
        }
        public double Count_Dairy { get; set; }
        public double Count_Dairyrepl { get; set; }
        /// <summary>
        /// Each st* string is one delimited record that GetNumber expects to split into exactly 30
        /// entries. The same 23 attribute names recur for every species and map to selectors 0 to
        /// 22 in the Get*Numbers switches.
        /// </summary>
        public string stClass_dairy { get; set; }
        public string stBreed_dairy { get; set; }
        public string stNumberJuly_dairy { get; set; }
        public string stNumberAug_dairy { get; set; }
        public string stNumberSept_dairy { get; set; }
        public string stNumberOct_dairy { get; set; }
        public string stNumberNov_dairy { get; set; }
        public string stNumberDec_dairy { get; set; }
        public string stNumberJan_dairy { get; set; }
        public string stNumberFeb_dairy { get; set; }
        public string stNumberMarch_dairy { get; set; }
        public string stNumberApril_dairy { get; set; }
        public string stNumberMay_dairy { get; set; }
        public string stNumberJune_dairy { get; set; }
        public string stMatureWeight_dairy { get; set; }
        public string stLiveWeightStart_dairy { get; set; }
        public string stLiveWeightEnd_dairy { get; set; }
        public string stCarcassWeight_dairy { get; set; }
        public string stAgeStart_dairy { get; set; }
        public string stSystem_dairy { get; set; }
        public string stSystem2_dairy { get; set; }
        /// <summary>
        /// stDataSystem_dairy is declared after the system strings but is selector 2 in
        /// GetDairyNumbers, so declaration order here is not selector order. The same holds for the
        /// other species.
        /// </summary>
        public string stDataSystem_dairy { get; set; }
        public string stReplacement_dairy { get; set; }

        public double Count_goat { get; set; }
        public double Count_goatrepl { get; set; }
        public string stClass_goat { get; set; }
        public string stBreed_goat { get; set; }
        public string stNumberJuly_goat { get; set; }
        public string stNumberAug_goat { get; set; }
        public string stNumberSept_goat { get; set; }
        public string stNumberOct_goat { get; set; }
        public string stNumberNov_goat { get; set; }
        public string stNumberDec_goat { get; set; }
        public string stNumberJan_goat { get; set; }
        public string stNumberFeb_goat { get; set; }
        public string stNumberMarch_goat { get; set; }
        public string stNumberApril_goat { get; set; }
        public string stNumberMay_goat { get; set; }
        public string stNumberJune_goat { get; set; }
        public string stMatureWeight_goat { get; set; }
        public string stLiveWeightStart_goat { get; set; }
        public string stLiveWeightEnd_goat { get; set; }
        public string stCarcassWeight_goat { get; set; }
        public string stAgeStart_goat { get; set; }
        public string stSystem_goat { get; set; }
        public string stSystem2_goat { get; set; }
        public string stDataSystem_goat { get; set; }
        public string stReplacement_goat { get; set; }

        public double Count_sheep { get; set; }
        public string stClass_sheep { get; set; }
        public string stBreed_sheep { get; set; }
        public string stNumberJuly_sheep { get; set; }
        public string stNumberAug_sheep { get; set; }
        public string stNumberSept_sheep { get; set; }
        public string stNumberOct_sheep { get; set; }
        public string stNumberNov_sheep { get; set; }
        public string stNumberDec_sheep { get; set; }
        public string stNumberJan_sheep { get; set; }
        public string stNumberFeb_sheep { get; set; }
        public string stNumberMarch_sheep { get; set; }
        public string stNumberApril_sheep { get; set; }
        public string stNumberMay_sheep { get; set; }
        public string stNumberJune_sheep { get; set; }
        public string stMatureWeight_sheep { get; set; }
        public string stLiveWeightStart_sheep { get; set; }
        public string stLiveWeightEnd_sheep { get; set; }
        public string stCarcassWeight_sheep { get; set; }
        public string stAgeStart_sheep { get; set; }
        public string stSystem_sheep { get; set; }
        public string stSystem2_sheep { get; set; }
        public string stDataSystem_sheep { get; set; }
        public string stReplacement_sheep { get; set; }

        public double Count_beef { get; set; }
        public string stClass_beef { get; set; }
        public string stBreed_beef { get; set; }
        public string stNumberJuly_beef { get; set; }
        public string stNumberAug_beef { get; set; }
        public string stNumberSept_beef { get; set; }
        public string stNumberOct_beef { get; set; }
        public string stNumberNov_beef { get; set; }
        public string stNumberDec_beef { get; set; }
        public string stNumberJan_beef { get; set; }
        public string stNumberFeb_beef { get; set; }
        public string stNumberMarch_beef { get; set; }
        public string stNumberApril_beef { get; set; }
        public string stNumberMay_beef { get; set; }
        public string stNumberJune_beef { get; set; }
        public string stMatureWeight_beef { get; set; }
        public string stLiveWeightStart_beef { get; set; }
        public string stLiveWeightEnd_beef { get; set; }
        public string stCarcassWeight_beef { get; set; }
        public string stAgeStart_beef { get; set; }
        public string stSystem_beef { get; set; }
        public string stSystem2_beef { get; set; }
        public string stDataSystem_beef { get; set; }
        public string stReplacement_beef { get; set; }

        public double Count_deer { get; set; }
        public string stClass_deer { get; set; }
        public string stBreed_deer { get; set; }
        public string stNumberJuly_deer { get; set; }
        public string stNumberAug_deer { get; set; }
        public string stNumberSept_deer { get; set; }
        public string stNumberOct_deer { get; set; }
        public string stNumberNov_deer { get; set; }
        public string stNumberDec_deer { get; set; }
        public string stNumberJan_deer { get; set; }
        public string stNumberFeb_deer { get; set; }
        public string stNumberMarch_deer { get; set; }
        public string stNumberApril_deer { get; set; }
        public string stNumberMay_deer { get; set; }
        public string stNumberJune_deer { get; set; }
        public string stMatureWeight_deer { get; set; }
        public string stLiveWeightStart_deer { get; set; }
        public string stLiveWeightEnd_deer { get; set; }
        public string stCarcassWeight_deer { get; set; }
        public string stAgeStart_deer { get; set; }
        public string stSystem_deer { get; set; }
        public string stSystem2_deer { get; set; }
        public string stDataSystem_deer { get; set; }
        public string stReplacement_deer { get; set; }

        public bool CalvesMilkPowder { get; set; }
        /// <summary>
        /// These sheep scalars are the fallback in HasSheepNumbers and HasData. A positive value in
        /// any of them marks sheep data as present even when every sheep string is empty.
        /// </summary>
        public int lambingpercent { get; set; }
        public int SheepReplacements { get; set; }
        public int lambingday { get; set; }
        public int lambingmonth { get; set; }
        public int Sheepweaningday { get; set; }
        public int Sheepweaningmonth { get; set; }
        /// <summary>
        /// Weaning weights are doubles, so a value such as 0.5 passes the &gt; 0 tests. The day,
        /// month, percent and replacement fields are whole numbers.
        /// </summary>
        public double Sheepweanwt { get; set; }

        /// <summary>
        /// The beef scalars play the same fallback role in HasBeefNumbers and HasData.
        /// </summary>
        public int calvingpercent { get; set; }
        public int BeefReplacements { get; set; }
        public int calvingday { get; set; }
        public int calvingmonth { get; set; }
        public int Beefweaningday { get; set; }
        public int Beefweaningmonth { get; set; }
        public double Beefweanwt { get; set; }

        /// <summary>
        /// The deer scalars are the fallback in HasDeerNumbers and HasData.
        /// </summary>
        public int fawningpercent { get; set; }
        public int DeerReplacements { get; set; }
        public int fawningday { get; set; }
        public int fawningmonth { get; set; }
        public int Deerweaningday { get; set; }
        public int Deerweaningmonth { get; set; }
        public double Deerweanwt { get; set; }

        /// <summary>
        /// Of the goat scalars, only GoatReplacements is read by HasData, and HasDairyGoatNumbers
        /// reads none of them.
        /// </summary>
        public int kiddingday { get; set; }
        public int kiddingmonth { get; set; }
        public int Goatweaningday { get; set; }
        public int Goatweaningmonth { get; set; }
        public double Goatweanwt { get; set; }
        public int Goatlactlen { get; set; }
        public int GoatReplacements { get; set; }

    }

}
