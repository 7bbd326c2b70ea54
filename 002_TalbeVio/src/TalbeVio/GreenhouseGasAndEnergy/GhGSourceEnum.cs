/*
 * Names greenhouse gas sources, numbered implicitly from 0 in the order listed.
 */
namespace TalbeVio.GreenhouseGasAndEnergy
{
    enum GhGSourceEnum
    {
        Dairy ,
        DairyReplacements,
        Sheep,
        Beef,
        Deer ,
        DairyGoats,
        Other,
        Hort,
        Crop,
        Export
    }
}
