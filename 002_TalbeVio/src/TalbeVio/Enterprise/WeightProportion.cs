namespace TalbeVio.Enterprise
{

    /// <summary>
    /// Signaturte of a class that can provide a proporption for a month 
    /// range 0-1
    /// </summary>
    /// <param name="month">month of the year -- 0 == Jan to 11 == Dec</param>
    public delegate double WeightProportion(int month);
}
