-- DalmeRex's base tables: a new database starts with these, and Database.UpdateTables adds the later tables and columns.
-- Jet SQL (the types the code's own DDL uses).
CREATE TABLE CONFIG ( ConfigKey varchar(255), ConfigValue varchar(255), LastChange DateTime, ReplikID varchar(64), CONSTRAINT config_pk PRIMARY KEY( ConfigKey ));
CREATE TABLE CONFIGLONG ( ConfigKey varchar(255), ConfigValue Memo, LastChange DateTime, ReplikID varchar(64), CONSTRAINT configlong_pk PRIMARY KEY( ConfigKey ));
CREATE TABLE CUSTOMER ( CustomerID varchar(64), LastChange DateTime, ReplikID varchar(64), CONSTRAINT customer_pk PRIMARY KEY( CustomerID ));
CREATE TABLE SYSTEM ( SystemID varchar(64), CustomerID varchar(64), Barcode varchar(255), OwnerAddress varchar(255),
    Identifier varchar(255), Street varchar(255), City varchar(255), ZIPCode varchar(255), Region varchar(255), Country varchar(255),
    ContactPerson varchar(255), Phone varchar(255), Mobile varchar(255), Fax varchar(255), EMail varchar(255),
    BoilerManufacturer varchar(255), BoilerType varchar(255), BoilerPower varchar(255), BoilerYear varchar(255),
    FurnaceManufacturer varchar(255), FurnaceType varchar(255), FurnacePower varchar(255), FurnaceYear varchar(255), FurnaceFuel varchar(255),
    NozzleSize varchar(255), SprayAngle varchar(255), OilPressure varchar(255), GasType varchar(255), OperatingPressure varchar(255),
    PipeType varchar(255), PipeLength varchar(255), PipeWidth varchar(255), PipeVolume varchar(255),
    TelltaleNumber varchar(255), FactoryNumber varchar(255), InstallDate DateTime, MaintenanceInterval Int,
    LastMaintenance DateTime, NextMaintenance DateTime, LastTelltaleChange DateTime, NextTelltaleChange DateTime, Selection Int,
    Special01 varchar(255), Special02 varchar(255), Special03 varchar(255), Remark Memo, LastChange DateTime, ReplikID varchar(64),
    CONSTRAINT system_pk PRIMARY KEY( SystemID ));
CREATE TABLE TASK ( TaskID varchar(64), SystemID varchar(64), LastChange DateTime, ReplikID varchar(64), CONSTRAINT task_pk PRIMARY KEY( TaskID ));
CREATE TABLE MEASUREMENT ( MeasurementID varchar(64), SystemID varchar(64), LastChange DateTime, ReplikID varchar(64), CONSTRAINT measurement_pk PRIMARY KEY( MeasurementID ));
CREATE TABLE DeletedID ( ReplikID varchar(64), TableName varchar(64), DeleteTime DateTime );
