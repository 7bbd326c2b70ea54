using TalbeVio.Schema.Logic.Resources.Supplements;


namespace TalbeVio.Schema
{
    /// <summary>
    /// Monthly sheep numbers across the breeding cycle. The counts change in the weaning month and
    /// again nine months after birth; every other month carries the previous number forward.
    /// </summary>
    public class SheepBreedingNumbers : BreedingNumbers
    {
        MonthEnum _weaningMonth;

        public SheepBreedingNumbers(MonthEnum birthMonth, MonthEnum weaningMonth, int maxNumbers, double replacementRate) 
            : base(birthMonth, maxNumbers,  replacementRate    )
        {
            _weaningMonth = weaningMonth;
        }

        /// <summary>
        /// called when the month numbers need to be calculated
        /// </summary>
        /// <param name="args">The <see cref="TalbeVio.Schema.BreedingNumbers.BreedingNumbersArgs" /> instance containing the event data.</param>
        protected override int OnGetNumbersOnMonth(BreedingNumbersArgs args)
        {
            double gennum = 0;
            MonthEnum month = args.Month;
            int numbers = args.MaxStockNumbers;
            int pastnumbers = args.PreviousMonthNumbers;
            MonthEnum weanStartMonth = _weaningMonth;  //lambing month is the BirthMonth
            MonthEnum birthMonth = args.BirthMonth;
            double replacementRate = args.ReplacementRate;
       
                //first fill out replacements, then remaining ewes and wethers
            if (month == weanStartMonth && month != birthMonth)    //this is when weaning starts - based on N&H Part2
            {
                // Adds the full replacement intake and removes 75% of it, a net gain of 25% of the
                // replacements. Example: 1000 stock at rate 0.2 gives 1000 − 150 + 200 = 1050.
                gennum = numbers - numbers * replacementRate * 0.75 + numbers * replacementRate;
            }
            else if (MonthEnumEnumerator.Add(birthMonth, 9) == month)//birthMonth is what we start birthing on
            {
                // Removes the remaining quarter of the replacements. Example: 1000 stock at rate
                // 0.2 gives pastnumbers − 50, so 1050 returns to 1000.
                gennum = pastnumbers - numbers * replacementRate * 0.25;
                
            }
            else if (month == birthMonth)  //this is when weaning finishes - based on N&H Part2
            {
                   // Resets to the full stock number, so any drift from the earlier steps does not
                   // carry past one cycle.
                   gennum = numbers  ;               
            }
            else
            {

                gennum = pastnumbers;
            }

            // The result is rounded to a whole head count.
            return DoubleHelper.Round(gennum);
        }
    }
}
