/*
 * Gives a dairy goat enterprise's head count for a month: the stock maximum in the birth month and
 * five months later, otherwise last month's count carried on.
 */
namespace TalbeVio.Schema
{

    public class DairyGoatBreedingNumbers : BreedingNumbers
    {
        public DairyGoatBreedingNumbers(MonthEnum birthMonth, int maxNumbers, double replacementRate)
            : base(birthMonth, maxNumbers, replacementRate)
        {

        }

        protected override int OnGetNumbersOnMonth(BreedingNumbersArgs args)
        {
            double result = 0;

            // This is checked before the birth-month test. With a maximum of 100 and a rate of 0.2
            // it gives 100 - 20 + 20 = 100.
            if (args.BirthMonth.Add(5) == args.Month)
            {
                result = args.MaxStockNumbers - (args.MaxStockNumbers * args.ReplacementRate) + (args.MaxStockNumbers * args.ReplacementRate);
            }
            else if (args.Month == args.BirthMonth)
            {
                result = args.MaxStockNumbers;
            }
            else
            {
                result = args.PreviousMonthNumbers;
            }
            return DoubleHelper.Round(result);
        }
    }
}
