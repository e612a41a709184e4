#pragma warning disable 1591

namespace VelleRex.Xml {
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum AggregateType {
        
        AGGR_LIQUID,
        
        AGGR_GAS,
        
        AGGR_SOLID_BIO,
        
        AGGR_SOLID_FOSSILE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum AvgType {
        
        AVG_NONE,
        
        AVG_30,
        
        AVG_900,
        
        AVG_1800,
        
        AVG_3M,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum BoilerThermTypeType {
        
        THERM_NONE,
        
        THERM_ROOM,
        
        THERM_ROOM_TIME,
        
        THERM_OUT,
        
        THERM_OUT_TIME,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum DimensioningType {
        
        DIM_OK,
        
        DIM_TOO_HIGH,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum ErrorType {
        
        ERR_NONE,
        
        ERR_OVERFLOW,
        
        ERR_NOT_VALID,
        
        ERR_TEMPORARY,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum FloorTypeType {
        
        FLOOR_HAND,
        
        FLOOR_ROOM,
        
        FLOOR_TIME,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum FuelIdType {
        
        FUEL_LIGHT_OIL,
        
        FUEL_NAT_GAS,
        
        FUEL_CITY_GAS,
        
        FUEL_COKE_GAS,
        
        FUEL_PROPANE,
        
        FUEL_BUTANE,
        
        FUEL_HEAVY_OIL,
        
        FUEL_BROWN_COAL,
        
        FUEL_HARD_COAL,
        
        FUEL_PELLETS,
        
        FUEL_RAPE_OIL,
        
        FUEL_LEAN_COAL,
        
        FUEL_WOOD,
        
        FUEL_BRIQUETTES,
        
        FUEL_OTHER,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum HydBalType {
        
        HYD_NONE,
        
        HYD_ALMOST,
        
        HYD_GOOD,
    }
    
    public interface IMeasurementType<TChoice>
    {
        object[] Items { get; set; }
        TChoice[] ItemsElementName { get; set; }
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    [System.FlagsAttribute()]
    public enum InstrumentPropertiesType {
        
        PROP_CUST_NUMBER = 1,
        
        PROP_CUST_NAME = 2,
        
        PROP_INST_NUMBER = 4,
        
        PROP_INST_TYPE = 8,
        
        PROP_FIREPLACE_ID = 16,
        
        PROP_TESTER = 32,
        
        PROP_EDITABLE = 64,
        
        PROP_ERASE = 128,
        
        PROP_SINGLE = 256,
        
        PROP_CUST_DB = 512,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        CO2,
        
        CO_Dil,
        
        CO_Dil_Exh,
        
        CO_Norm,
        
        CO_Norm_Exh,
        
        CO_Norm_Mgkwh,
        
        Date,
        
        Efficiency,
        
        Lambda,
        
        NO2_Dil,
        
        NO2_Norm,
        
        NO_Dil,
        
        NO_Norm,
        
        NOx_Dil,
        
        NOx_Norm,
        
        O2,
        
        O2Ref,
        
        O2_Diff_Ring,
        
        O2_Exh,
        
        OilDeriv,
        
        P_Draft,
        
        P_Ring,
        
        Ph_Cond,
        
        Q_Flue,
        
        SO2_Dil,
        
        SO2_Norm,
        
        SootAvg,
        
        Soot_1,
        
        Soot_2,
        
        Soot_3,
        
        T_Air,
        
        T_Boiler,
        
        T_Dew,
        
        T_Flue,
        
        T_Ring,
        
        Time,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
    public enum ItemsChoiceType1 {
        
        CO_Dil,
        
        CO_Norm,
        
        Date,
        
        Duration,
        
        DustMass,
        
        Dust_Dil,
        
        Dust_Norm,
        
        Load,
        
        Moisture,
        
        O2,
        
        O2Ref,
        
        P_Draft,
        
        Sleeve,
        
        SuctionVolume,
        
        T_Air,
        
        T_Boiler,
        
        T_Flue,
        
        Time,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        
        Date,
        
        Duration,
        
        Result,
        
        Time,
        
        Values,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema", IncludeInSchema=false)]
    public enum ItemsChoiceType3 {
        
        Areas,
        
        BoilerDim,
        
        BoilerDimPoints,
        
        BoilerThermPoints,
        
        BoilerThermSet,
        
        BoilerThermType,
        
        CondHeat,
        
        CondHeatPoints,
        
        Date,
        
        Delta_T_Avg,
        
        ExhaustCrossArea,
        
        FloorPoints,
        
        FloorType,
        
        FlueLoss,
        
        FlueLossPoints,
        
        GasSpeed,
        
        HydBal,
        
        HydBalPoints,
        
        PumpDim,
        
        PumpDimPoints,
        
        RadThermInst,
        
        RadThermPoints,
        
        RadThermType,
        
        SurfaceLoss,
        
        SurfaceLossPoints,
        
        T_Flue,
        
        T_Out,
        
        Time,
        
        TotalArea,
        
        TubeIns,
        
        TubeInsPoints,
        
        VentilationLoss,
        
        VentilationLossPoints,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema", IncludeInSchema=false)]
    public enum ItemsChoiceType4 {
        
        AirSupply,
        
        BurnerGas,
        
        Condition,
        
        Connector,
        
        Date,
        
        Distances,
        
        ExhaustBurner,
        
        ExhaustOther,
        
        ExhaustProtection,
        
        Flame,
        
        Flap,
        
        Remarks,
        
        Time,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum LoadType {
        
        LOAD_PART,
        
        LOAD_FULL,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum PumpDimType {
        
        PUMP_OVERDIM,
        
        PUMP_OK,
        
        PUMP_REG_HIGH,
        
        PUMP_REG_OK,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum RadThermTypeType {
        
        RAD_HAND,
        
        RAD_NO_CENCER,
        
        RAD_OLD,
        
        RAD_NEW,
        
        RAD_TIME,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    [System.FlagsAttribute()]
    public enum RequiredMeasurementsType {
        
        REQ_MEAS_BIMSCHV = 1,
        
        REQ_MEAS_EXHAUST = 2,
        
        REQ_MEAS_DUST = 4,
        
        REQ_MEAS_RING = 8,

        REQ_MEAS_FOURPA = 16,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum ResultType {
        
        RES_OK,
        
        RES_NOT_OK,
        
        RES_NOT_CHECKED,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum TransmissionStateType {
        
        STATE_OK,
        
        STATE_ERROR,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum TubeInsType {
        
        TUBE_NONE,
        
        TUBE_MODEST,
        
        TUBE_ENEV,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum UnitType {
        
        UNIT_NONE,
        
        UNIT_PERCENT,
        
        UNIT_VOL_PERCENT,
        
        UNIT_DEG_C,
        
        UNIT_PPM,
        
        UNIT_MG,
        
        UNIT_MG_M3,
        
        UNIT_MG_KWH,
        
        UNIT_PA,
        
        UNIT_HPA,
        
        UNIT_MBAR,
        
        UNIT_M2,
        
        UNIT_CM2,
        
        UNIT_POINTS,
        
        UNIT_MPS,
        
        UNIT_S_LITER,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public enum VersionType {
        
        [System.Xml.Serialization.XmlEnumAttribute("0.50")]
        Item050,
        
        [System.Xml.Serialization.XmlEnumAttribute("0.99")]
        Item099,
        
        [System.Xml.Serialization.XmlEnumAttribute("1.00")]
        Item100,
    }
}
#pragma warning restore 1591
