using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;

namespace TalbeVio
{
    /// <summary>
    /// Emission and energy factors for the farm greenhouse-gas and energy budget. Values are set
    /// from outside, and each defaults to 0 or false until set.
    /// </summary>
    class OvrGHGEmissionFactorsV6
    {
        //β-Nitrous oxide emissions from urine, estimated as fraction of urinary N IPCC2006 
        public double EFN2OUrine { get; set; }

        //Nitrous oxide emissions from dung, estimated as fraction of deposited N IPCC2006 
        public double EFN2ODung { get; set; }

        //γ-Emission factor for direct nitrous oxide emissions from fertilisers specific to New Zealand. IPCC2006 
        public double EFN2OFert { get; set; }

        //δ-Nitrous oxide emissions from effluent spray IPCC2006 
        public double EFN2OEffSpary { get; set; }

        //ε-Nitrous oxide emissions from ponds or oxygen deficient effluent storage IPCC2006 
        public double EFN2OEff2pond { get; set; }

        //ξ-Nitrous oxide emissions from effluent disposal to leaching of denitrification losses  
        public double EFN2OEffOther { get; set; }

        //η-indirect nitrous oxide emissions produced by volatilisation of excreta; non spray IPCC2006 
        public double EFN2OIndirectExcrVolat { get; set; }

        //λ-indirect nitrous oxide emissions produced by leaching and runoff from soils of excreta; non spray IPCC2006 
        public double EFN2OIndirectExcrLeach { get; set; }

        //ρ-indirect nitrous oxide emissions produced by volatilisation of fertilizer, excreta and disposed effluent from non grazing livestock IPCC2006 
        public double EFN2OIndirectBkgdVolat { get; set; }

        //-indirect nitrous oxide emissions produced by leaching/runoff of fertilizer, excreta and disposed effluent from non grazing livestock IPCC2006 
        public double EFN2OIndirectBkgdLeach { get; set; }

        //Methane From Dairy Cows – IPCC2006            (Ym)   
        public double methaneDMIDairy { get; set; }

        //Methane from Dairy Replacement
        public double methaneDMIDairyrep { get; set; }

        //Methane from sheep – IPCC2006                 (Ym) 
        public double methaneDMISheep { get; set; }

        //Methane from beef cows – IPCC2006             (Ym) 
        public double methaneDMIBeef { get; set; }

        //Methane from deer – IPCC2011                  (Ym) 
        public double methaneDMIDeer { get; set; }

        //Methane from goats – IPCC2006                 (Ym) 
        public double methaneDMIGoats { get; set; }

        //Methane from Camelids – IPCC2006              (Ym) 
        public double methaneDMICamelids { get; set; }

        //Methane from Horses – IPCC2006                (Ym) 
        public double methaneDMIHorses { get; set; }

        //Methane from UserDefined – IPCC2006           (Ym) 
        public double methaneDMIUserDefined { get; set; }

        // Data from IPCC2006
        // Methane from youngsheep
        public double methaneDMIyoungsheep { get; set; }

        /* Methane from Dung – New Zealand specific
            Methane from Dairy Dung is the result of DEC 5966 + DEC 5964 
            Methane from Dairy Goat Dung is twice DEC 5964
        */
        //Methane from Dairy Dung
        public double methaneDungDairy { get; set; }

        //methane From Dung – New Zealand specific
        public double methaneDungDairyrep { get; set; }

        //methane from Sheep Dung – New Zealand specific
        public double methaneDungSheep { get; set; }

        //methane from Beef Dung – New Zealand specific
        public double methaneDungBeef { get; set; }

        //methane  from  Deer  Dung  –  New  Zealand  specific
        public double methaneDungDeer { get; set; }

        //methane from Dairy Goat Dung – New Zealand specific
        public double methaneDungDairyGoats { get; set; }

        //methane from Other Dung Livestock Classes – New Zealand specific
        public double methaneDungOther { get; set; }


        //Carbon Dioxide Equivalent emissions of diesel use
        public double EFCO2Diesel { get; set; }

        //Carbon Dioxide Equivalent emissions of petrol use
        public double EFCO2Petrol { get; set; }

        //Carbon Dioxide Equivalent emissions of electricity use
        public double EFCO2Electricity { get; set; }

        //Energy use of diesel fuel
        public double EFEnergyDiesel { get; set; }

        //Energy use of petrol fuel
        public double EFEnergyPetrol { get; set; }

        //Energy use of electricity
        public double EFEnergyElectricity { get; set; }

        //   IPCC2006 Global Warming Potential for methane
        public double GWPmethane { get; set; }

        //   IPCC2006 Global Warming Potential for Nitrous Oxide
        public double GWPN2O { get; set; }

        //   Global Warming Potentials to compute national methane emissions
        public double GWPmethaneNZ { get; set; }

        //   Global Warming Potentials to compute national nitrous oxide emissions
        public double GWPN2ONZ { get; set; }

        // 	Nitrous oxide emissions from nitrogen leaching and run-off of other fertiliser type (not soil) including application by animals IPCC2006 
        public bool UseFarmN2O { get; set; }

        //Reports on International or NZ specific emissions?
        public int GWPoption { get; set; }

        //Options 1-3
        public int AllocationDairy { get; set; }

        /// <summary>
        /// Like AllocationDairy, this holds an option number for the sheep enterprise.
        /// </summary>
        public int AllocationSheep { get; set; }

        /// <summary>
        /// Like AllocationDairy, this holds an option number for the deer enterprise.
        /// </summary>
        public int AllocationDeer { get; set; }

        /// <summary>
        /// Like AllocationDairy, this holds an option number for the goat enterprise.
        /// </summary>
        public int AllocationGoats { get; set; }

        //Price-basec emissions
        public bool PriceUse { get; set; }
    }
}
