/*
 * Holds one location record as plain public fields for the drivers to fill and read. The 330
 * driver moves only folder, location, name, road, ZIP, city and fuel, in that fixed order, and a
 * location is identified by the pair of folder and location name.
 */
namespace ElnoRex
{
    /// <summary>
    /// A location (folder and measuring place) as stored on the analyser.
    /// </summary>
    public class LocationDescr
    {
        public int CanID;
        /// <summary>
        /// With strLocation this forms the key: ChangeLocation replaces by this pair, and
        /// ToProtocol matches a protocol header's folder and location against it.
        /// </summary>
        public string strFolder;
        public string strLocation;
        public string strName;
        public string strRoad;
        public string strZIP;
        public string strCity;
        public string strDeleteName;
        public string Fuel;
        public int CrossSectionType;
        public float CrossDimA;
        public float CrossDimB;
        public float PitotFactor;
        public float TempAmbAir;
        public float HumAmbAir;
        public float DewpAmbAir;
        public float AbsPressure;
        public string TelltaleNumber;
        public float Altitude;
        public string Refrigerant;
        public bool IsActiveMeasurePlace;
        public string InjectorType;
        public string BoilerType;
        public string SmokeOutletType;
        public string AdditionalData1;
        public string AdditionalData2;
        public string AdditionalData3;
        public string AdditionalData4;
        public string AdditionalData5;
        public string AdditionalData6;
        public string StartUpBoiler;
        public string StartUpBurner;
        public string LastService;
        public string LastChimneyVisit;
        public string BoilerBrand;
        public string BoilerModel;
        public string BoilerPower;
        public string BurnerBrand;
        public string BurnerModel;
    }
}
