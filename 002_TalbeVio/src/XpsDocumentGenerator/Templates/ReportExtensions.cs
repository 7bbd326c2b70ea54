/*
 * Formats a double for display, giving "N/A" for NaN and the default ToString text otherwise.
 */
namespace XpsDocumentGenerator.Templates
{
    internal static class ReportExtensions
    {
        public static string ToStringOrNa(this double value)
        {
            return double.IsNaN(value) ? "N/A" : value.ToString();
        }
    }
}
