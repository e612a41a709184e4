-- DalmeRex's tables on SQL Server: a new catalogue starts with these, the tables and columns that Schema.sql and
-- Database.UpdateTables give a Jet file (UpdateTables is Jet-only). T-SQL types: Jet's Memo is ntext, its Date datetime.
CREATE TABLE CONFIG ( ConfigKey varchar(255), ConfigValue varchar(255), LastChange DateTime, ReplikID varchar(64), CONSTRAINT config_pk PRIMARY KEY( ConfigKey ));
CREATE TABLE CONFIGLONG ( ConfigKey varchar(255), ConfigValue ntext, LastChange DateTime, ReplikID varchar(64), CONSTRAINT configlong_pk PRIMARY KEY( ConfigKey ));
CREATE TABLE CUSTOMER ( CustomerID varchar(64), LastChange DateTime, ReplikID varchar(64), CustomerIDShown varchar(64),
    ComplThirdPCompanyName nvarchar(255), ComplThirdPPerson nvarchar(255), ComplThirdPStreet nvarchar(255), ComplThirdPCity nvarchar(255),
    ComplThirdPZipcode nvarchar(64), ComplThirdPPoBox nvarchar(64), ComplThirdPPoZipCode nvarchar(64), ComplThirdPPoCity nvarchar(255),
    ComplThirdPPhone nvarchar(64), ComplThirdPEmail nvarchar(255),
    CONSTRAINT customer_pk PRIMARY KEY( CustomerID ));
CREATE TABLE SYSTEM ( SystemID varchar(64), CustomerID varchar(64), Barcode varchar(255), OwnerAddress varchar(255),
    Identifier varchar(255), Street varchar(255), City varchar(255), ZIPCode varchar(255), Region varchar(255), Country varchar(255),
    ContactPerson varchar(255), Phone varchar(255), Mobile varchar(255), Fax varchar(255), EMail varchar(255),
    BoilerManufacturer varchar(255), BoilerType varchar(255), BoilerPower varchar(255), BoilerYear varchar(255),
    FurnaceManufacturer varchar(255), FurnaceType varchar(255), FurnacePower varchar(255), FurnaceYear varchar(255), FurnaceFuel varchar(255),
    NozzleSize varchar(255), SprayAngle varchar(255), OilPressure varchar(255), GasType varchar(255), OperatingPressure varchar(255),
    PipeType varchar(255), PipeLength varchar(255), PipeWidth varchar(255), PipeVolume varchar(255),
    TelltaleNumber varchar(255), FactoryNumber varchar(255), InstallDate DateTime, MaintenanceInterval Int,
    LastMaintenance DateTime, NextMaintenance DateTime, LastTelltaleChange DateTime, NextTelltaleChange DateTime, Selection Int,
    Special01 varchar(255), Special02 varchar(255), Special03 varchar(255), Remark ntext, LastChange DateTime, ReplikID varchar(64),
    SystemIDShown varchar(64), CrossSectionType Int, CrossDimA Float, CrossDimB Float, PitotFactor Float, OffsetFactor Float,
    TempAmbAir Float, HumAmbAir Float, DewpAmbAir Float, AbsPressure Float,
    FurnacePowerText varchar(255), FurnacePowerUnit varchar(255), BoilerPowerText varchar(255), BoilerPowerUnit varchar(255),
    FurnaceSerialNumber varchar(255), FurnaceOrderNumber varchar(255),
    Special04 varchar(255), Special05 varchar(255), Special06 varchar(255), Special07 varchar(255), Special08 varchar(255),
    Special09 varchar(255), Special10 varchar(255), Special11 varchar(255), Special12 varchar(255), Special13 varchar(255),
    Special14 varchar(255), Special15 varchar(255), Special16 varchar(255), DataSheet ntext,
    Refrigerant varchar(255), FillUpRefrigerant varchar(255), FillupOil varchar(255), MaxPressLow varchar(255), MaxPressHigh varchar(255),
    Altitude Float, InjectorType varchar(255), BoilerTypeInt Int, SmokeOutletType Int,
    AdditionalData1 Int, AdditionalData2 Int, AdditionalData3 Int, AdditionalData4 Int, AdditionalData5 Int, AdditionalData6 Int,
    StartUpBoiler DateTime, StartUpBurner DateTime, LastService DateTime, LastChimneyVisit DateTime,
    ComplThirdPCompanyName nvarchar(255), ComplThirdPPerson nvarchar(255), ComplThirdPStreet nvarchar(255), ComplThirdPCity nvarchar(255),
    ComplThirdPZipcode nvarchar(64), ComplThirdPPoBox nvarchar(64), ComplThirdPPoZipCode nvarchar(64), ComplThirdPPoCity nvarchar(255),
    ComplThirdPRemark nvarchar(255), ComplThirdPPhone nvarchar(64), ComplThirdPEmail nvarchar(255), ComplThirdPSameasFolder bit,
    ComplSicNaics nvarchar(255), ComplDescription nvarchar(255), ComplTestDataDate datetime, ComplTestDataType nvarchar(64),
    ComplTestDataPoint nvarchar(64), ComplTestDataMmBtu float, ComplTestDataPsig float, ComplTestDataPermittedLoad float,
    ComplTestDataFuelUsage float, ComplTestDataFuelFrom nvarchar(64), ComplTestDataHourOperated float, ComplTestDataFuelHeatContent float,
    ComplEquipment int, ComplEquipmentId nvarchar(64), ComplEquipmentManufacturer nvarchar(64), ComplEquipmentModel nvarchar(64),
    ComplEquipmentSerial nvarchar(64), ComplEquipmentSiteRated float, ComplEquipmentSiteRpm float, ComplEquipmentPermitNo nvarchar(64),
    ComplEquipmentPermitNOx float, ComplEquipmentPermitCo float, ComplEquipmentPermitUnit nvarchar(64), ComplEquipmentPermitLoad float,
    ComplEquipmentO2Correct float, ComplFuelName nvarchar(64), ComplFuelType int, ComplFuelFFactor float, ComplFuelHeatInput float,
    ComplFuelSpecificFuelComsumption float, ComplFuelEngineHorsepower float,
    CONSTRAINT system_pk PRIMARY KEY( SystemID ));
CREATE TABLE TASK ( TaskID varchar(64), SystemID varchar(64), LastChange DateTime, ReplikID varchar(64),
    StartExecution DateTime, EndExecution DateTime, Signature ntext, TaskZone varchar(255), CONSTRAINT task_pk PRIMARY KEY( TaskID ));
CREATE TABLE MEASUREMENT ( MeasurementID varchar(64), SystemID varchar(64), LastChange DateTime, ReplikID varchar(64),
    Ranges varchar(255), FormularID varchar(64), ApplicationData ntext, EndTime DateTime, ParentID varchar(64),
    ComplPreCheckID nvarchar(64), ComplPostCheckID nvarchar(64), ComplRepeatabilityCheckID nvarchar(64), ComplStabilityCheckID nvarchar(64),
    CONSTRAINT measurement_pk PRIMARY KEY( MeasurementID ));
CREATE TABLE DeletedID ( ReplikID varchar(64), TableName varchar(64), DeleteTime DateTime );
CREATE TABLE Formular ( FormularID varchar(64), Template varchar(255), Name varchar(255), Datum datetime, LastChange datetime, ReplikID varchar(64), CONSTRAINT formular_pk PRIMARY KEY( FormularId ));
CREATE TABLE RefrigerantStock ( EntryID varchar(64), ExecutionDate datetime, Refrigerant varchar(255), Type Int, Amount Float, Recipient varchar(255),
    BookingDate datetime, ShortName varchar( 255), LastChange datetime, ReplikID varchar(64), SystemID varchar(64), CONSTRAINT refrigerant_pk PRIMARY KEY( EntryId ));
CREATE TABLE SystemData ( SystemDataID varchar(64), SystemID varchar(64), Datum datetime, XMLData ntext, LastChange datetime, ReplikID varchar(64),
    CONSTRAINT systemdata_pk PRIMARY KEY( SystemDataId ), CONSTRAINT SystemDataFK FOREIGN KEY (SystemID) REFERENCES SYSTEM(SystemID));
