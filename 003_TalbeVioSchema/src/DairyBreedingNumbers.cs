namespace TalbeVio.Schema
{
    public class DairyBreedingNumbers : BreedingNumbers
    {
        private bool _breedingNumbersConstantAllYear;

        public DairyBreedingNumbers(MonthEnum birthMonth, int maxNumbers, double replacementRate, bool isBreedingConstantOverYear) 
            : base(birthMonth, maxNumbers, replacementRate)
        {
            _breedingNumbersConstantAllYear = isBreedingConstantOverYear;
        }

        protected override int OnGetNumbersOnMonth(BreedingNumbersArgs args)
        {
            // With constant breeding the maximum applies every month and earlier months are
            // ignored.
            if (_breedingNumbersConstantAllYear)
            {
                return args.MaxStockNumbers;
            }

            MonthEnum birthMonth = args.BirthMonth;
            MonthEnum month = args.Month;
            double previousMonthNumbers = args.PreviousMonthNumbers;

            if (birthMonth == month) // during the month that lambs/calves are born we get 0% decrease in stock numbers
            {
                previousMonthNumbers = args.MaxStockNumbers;   
            }
            else if (MonthEnumEnumerator.Add(birthMonth, 5) == month)// in the 5th month after birthing, we get a 6% decrease in breeding stock numbers
            {
                previousMonthNumbers = args.PreviousMonthNumbers * (1 - 0.06);
            }
            else if (MonthEnumEnumerator.Add(birthMonth, 8) == month)// in the 8th month after birthing, we get replacement rate decrease in breeding stock numbers
            {
                // The replacement cut resets from the maximum, not from last month; rates of 0.06
                // or below keep last month's numbers, e.g. max 200 at rate 0.2 gives 160.
                if (args.ReplacementRate > 0.06)
                    previousMonthNumbers = args.MaxStockNumbers * (1 - args.ReplacementRate);
            }

            // Every other month carries last month's numbers forward, rounded.
            return DoubleHelper.Round(previousMonthNumbers);
        }
    }
}
