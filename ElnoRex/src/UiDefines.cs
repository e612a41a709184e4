/*
 * Declares country codes, a dilution interface and numeric code sets for equipment, boilers, smoke
 * outlets and pipeline links. Most sets reserve 1 for NotSet. Their other values fall in
 * non-overlapping runs between 121 and 172, so any number in that range names at most one member.
 */
using System;

namespace ElnoRex
{    
    /// <summary>
    /// Only Unknown is explicit and the rest count up, so D is 1, GB is 2 and BG is 26. Inserting a
    /// member renumbers every later one.
    /// </summary>
    public enum CountryVersion : int
    {
        Unknown = 0,
        D,
        GB,
        F,
        E,
        NL,
        GUS,
        J,
        I,
        PL,
        A,
        USA,
        S,
        RC,
        B,
        DK,
        TR,
        CH,
        RO,
        FIN,
        SLO,
        CZ,
        H,
        N,
        HR,
        RCH,
        BG
    }

    /// <summary>
    /// Interface from which all objects, which have dilution need to implement
    /// </summary>
    public interface IDilutive
    {
        int[] AvailableFactors { get; }
        int CurrentFactor { get; set; }
        int Auto { get; }
        int OverAll { get; }
        bool OnlyHasDilutionOverAll { get; }
    }

    /// <summary>
    /// NotSet is 1, not 0, so default(EmissionDust) holds 0, which has no name; the same holds for
    /// each NotSet enum here.
    /// </summary>
    public enum EmissionDust : uint
    {
        NotSet = 1,
        MG_30 = 155,
        MG_45 = 156,
        MG_60 = 157,
        MG_75 = 158,
        MG_80 = 159,
        MG_200 = 160,
        MG_230 = 161,
        MG_250 = 162,
        MG_600 = 163
    }

    public enum SmokeOutletType : uint
    {
        Tirage = 121,
        Vent1 = 122,
        Vent2 = 123,
        Souffle = 124        
    }

    public enum BoilerRule297 : uint
    {
        NotSet = 1,
        Class1 = 134,
        Class2 = 135,
        Class3 = 136,
        Class4 = 137,
        Class5 = 138
    }

    public enum BoilerRule676 : uint
    {
        NotSet = 1,
        Class1 = 139,
        Class2 = 140,
        Class3 = 141        
    }

    public enum BoilerFRGas : uint
    {
        NotSet = 1,
        ChaudGas1 = 125,
        ChaudGas2 = 126,
        ChaudGas3 = 127,
        ChaudGas4 = 128,
        ChaudGas5 = 129,
        ChaudGas6 = 130,
        ChaudGas7 = 131,
        ChaudGas8 = 132,
        ChaudGas9 = 133
    }

    /// <summary>
    /// This set and BoilerOilClass have Int32 as their underlying type; the other sets here use
    /// uint.
    /// </summary>
    public enum BoilerFROil : Int32
    {
        NotSet = 1,
        ChaudOil1 = 142,
        ChaudOil2 = 143,
        ChaudOil3 = 144,
        ChaudOil4 = 145,
        ChaudOil5 = 146,
        ChaudOil6 = 147,
        ChaudOil7 = 148
    }

    public enum BoilerFRSolid : uint
    {
        NotSet = 1,
        SolidRef1 = 151,
        SolidRef2 = 152,
        SolidRef3 = 153,
        SolidRef4 = 154   
    }

    public enum BoilerOilClass : Int32
    {
        NotSet = 1,
        Class1 = 149,
        Class2_3 = 150
    }

    public enum C3H8 : uint
    {
        NotSet = 1,
        MG_10 = 164,
        MG_20 = 165,
        MG_40 = 166,
        MG_55 = 167,
        MG_100 = 168,
        MG_130 = 169,
        MG_600 = 170,
        MG_2500 = 171,
        MG_4000 = 172
    }

    public enum ConnectionToPipeline : int
    {
        /// <summary>
        /// Zero has no member, so default(ConnectionToPipeline) is an unnamed value, not Unset.
        /// </summary>
        Unset = -1,
        DirettaInParalleloConGas = 1,
        DirettaSerieConGas = 2,
        InDirettaConAria = 3
    }

    public enum EquipmentType : uint
    {
        /// <summary>
        /// Boiler is 1 and Turbine is 9.
        /// </summary>
        undefined = 0,
        Boiler,
        Heater,
        Furnance,
        Burner,
        EngineBelow500HPWithoutFuelMeter,
        EngineBelow500HPWithFuelMeter,
        EngineAbove500HPWithoutFuelMeter,
        EngineAbove500HPWithFuelMeter,
        Turbine
    }

    public enum TLossCoeffType : uint
    {
        undefined = 0,
        D,
        /// <summary>
        /// GB follows USA implicitly and is 4; no member has the value 2.
        /// </summary>
        USA = 3,
        GB
    }
}
