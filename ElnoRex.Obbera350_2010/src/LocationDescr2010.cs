/*
 * Builds the 2010 device's folder and measurement-place records from a plain LocationDescr and
 * keeps them in the MeasPlace and Folder fields. The starting constructor copies every plain
 * field, then mirrors the folder and location strings into those two records. The comparison
 * methods check only content fields and ignore folder and place numbers. The copy methods use
 * those comparisons to write the content fields into a given record only when it differs, and they
 * return the record, so callers must take the result from the return value.
 */
using System;

namespace ElnoRex.Obbera350_2010
{
    internal class LocationDescr2010 : LocationDescr
    {
        /// <summary>
        /// C#: public MEASPLACEINFO MeasPlace;
        /// </summary>
        public MEASPLACEINFO MeasPlace;

        /// <summary>
        /// C#: public FOLDERINFO Folder;
        /// </summary>
        public FOLDERINFO Folder;


        /// <summary>
        /// Def.-Konstruktor
        /// </summary>
        public LocationDescr2010()
        {
            
        }

        /// <summary>
        /// Konstruktor mit Startinitialisierung
        /// </summary>
        public LocationDescr2010(LocationDescr locPlain, uint uFolder, uint uMeasPlace)
        {
			// Copies each descriptive field of the plain description one to one, with no
			// validation or conversion; a null locPlain fails on this first access.
			this.CanID = locPlain.CanID;
            this.strFolder = locPlain.strFolder;
            this.strLocation = locPlain.strLocation;
            this.strName = locPlain.strName;
            this.strRoad = locPlain.strRoad ;
            this.strZIP = locPlain.strZIP ;
            this.strCity = locPlain.strCity ;
            this.CrossSectionType=locPlain.CrossSectionType;
            this.CrossDimA=locPlain.CrossDimA;
            this.CrossDimB=locPlain.CrossDimB;
            this.PitotFactor=locPlain.PitotFactor ;
            this.TempAmbAir=locPlain.TempAmbAir;
            this.HumAmbAir=locPlain.HumAmbAir	;
            this.DewpAmbAir=locPlain.DewpAmbAir;
            this.AbsPressure=locPlain.AbsPressure;
            this.TelltaleNumber=locPlain.TelltaleNumber;
            this.Altitude=locPlain.Altitude;
			this.Refrigerant = locPlain.Refrigerant ;
            this.Fuel = locPlain.Fuel;
            this.IsActiveMeasurePlace = locPlain.IsActiveMeasurePlace;
			this.InjectorType = locPlain.InjectorType ;
			this.BoilerType = locPlain.BoilerType ;
			this.SmokeOutletType = locPlain.SmokeOutletType ;
			this.AdditionalData1 = locPlain.AdditionalData1 ;
			this.AdditionalData2 = locPlain.AdditionalData2 ;
			this.AdditionalData3 = locPlain.AdditionalData3 ;
			this.AdditionalData4 = locPlain.AdditionalData4 ;
			this.AdditionalData5 = locPlain.AdditionalData5 ;
			this.AdditionalData6 = locPlain.AdditionalData6 ;
			this.StartUpBoiler = locPlain.StartUpBoiler ;
			this.StartUpBurner = locPlain.StartUpBurner ;
			this.LastService = locPlain.LastService ;
			this.LastChimneyVisit = locPlain.LastChimneyVisit ;
			this.BoilerBrand = locPlain.BoilerBrand ;
			this.BoilerModel = locPlain.BoilerModel ;
			this.BoilerPower = locPlain.BoilerPower ;
			this.BurnerBrand = locPlain.BurnerBrand ;
			this.BurnerModel = locPlain.BurnerModel ;

			// Only the header is filled in here: the place and folder numbers come from the
			// arguments and the name repeats strLocation, while stDimensions and stMeasParams keep
			// whatever a new MEASPLACEINFO holds.
			MeasPlace			 = new MEASPLACEINFO() ;
			MeasPlace.stMeasPlaceHeader = new MEASPLACEHEADER() ;
			MeasPlace.stMeasPlaceHeader.dwMeasPlaceNr = uMeasPlace;
			MeasPlace.stMeasPlaceHeader.dwFolderNr = uFolder;
			MeasPlace.stMeasPlaceHeader.ecName = locPlain.strLocation;

			// Folder mirrors five of the plain strings under the given folder number; for example,
			// uFolder 3 with strFolder "Site A" gives dwFolderNr 3 and ecFolderName "Site A".
			Folder = new FOLDERINFO() ;
			Folder.dwFolderNr = uFolder;
			Folder.ecFolderName = locPlain.strFolder;
			Folder.ecContactName = locPlain.strName;
			Folder.ecStreet = locPlain.strRoad;
			Folder.ecZIPCode = locPlain.strZIP;
			Folder.ecCity = locPlain.strCity;
        }

		/// <summary>
		/// Returns true, if the given folderfolder contains the same data in our kernel format!
		/// </summary>
		public bool FolderContainsIdenticalData(FOLDERINFO folderGiven)
		{
			// Delegates to the static comparison, with this instance's Folder as the first
			// operand.
			return LocationDescr2010.DoFoldersContainIdenticalData(this.Folder, folderGiven);
		}

		/// <summary>
		/// Returns true, if the given measPlace contains the same data in our kernel format!
		/// </summary>
		public bool MeasplaceContainsIdenticalData(MEASPLACEINFO measPlaceGiven)
		{
			bool bRTC = false;

			// The records count as equal only when dimensions, measurement parameters, application
			// and name all match; dwMeasPlaceNr and dwFolderNr are not compared, so records that
			// differ only in their numbers are reported identical.
			if( this.MeasPlace.stDimensions				.Equals(measPlaceGiven.stDimensions) && 
				this.MeasPlace.stMeasParams				.Equals(measPlaceGiven.stMeasParams) &&
				this.MeasPlace.stMeasPlaceHeader.eApplication == measPlaceGiven.stMeasPlaceHeader.eApplication	&& 
				this.MeasPlace.stMeasPlaceHeader.ecName	 == measPlaceGiven.stMeasPlaceHeader.ecName
				)
			{
				bRTC = true;
			}
			return bRTC ;
		}

		public static bool DoFoldersContainIdenticalData(FOLDERINFO folderOne, FOLDERINFO folderTwo)
		{
			bool bRTC = false ;

			// Compares the five text fields with ==; dwFolderNr is ignored, so folders 1 and 2
			// with the same name, contact and address are reported identical.
			if(		folderOne.ecFolderName  == folderTwo.ecFolderName	&& 
					folderOne.ecContactName == folderTwo.ecContactName	&&
					folderOne.ecStreet      == folderTwo.ecStreet		&&
					folderOne.ecZIPCode     == folderTwo.ecZIPCode		&&
					folderOne.ecCity        == folderTwo.ecCity
				
			)
			{
				bRTC = true;
			}

			return bRTC ;
		}

		/// <summary>
		/// Copies the data of this instance to a MEASPLACEINFO struct
		/// </summary>
		public MEASPLACEINFO CopyToMeasPlace(MEASPLACEINFO mpl) 
		{
			// A matching record is returned untouched; otherwise only the four compared fields are
			// overwritten, and the header numbers of mpl are kept.
			if(!this.MeasplaceContainsIdenticalData(mpl))
			{
				mpl.stDimensions	 = this.MeasPlace.stDimensions ;
				mpl.stMeasParams	 = this.MeasPlace.stMeasParams ;
				mpl.stMeasPlaceHeader.eApplication = this.MeasPlace.stMeasPlaceHeader.eApplication ;
				mpl.stMeasPlaceHeader.ecName = this.MeasPlace.stMeasPlaceHeader.ecName;
			}
			return mpl ;
		}

		/// <summary>
		/// Copies the data of this instance to a FOLDERINFO struct
		/// </summary>
		public FOLDERINFO CopyToFolder(FOLDERINFO fld) 
		{
			// Follows the same pattern as CopyToMeasPlace; for example, a record that differs only
			// in ecCity has all five strings overwritten, while its dwFolderNr stays as given.
			if(!this.FolderContainsIdenticalData(fld))
			{
				fld.ecCity       = this.Folder.ecCity ;
				fld.ecFolderName = this.Folder.ecFolderName ;
				fld.ecContactName= this.Folder.ecContactName ;
				fld.ecStreet     = this.Folder.ecStreet;
				fld.ecZIPCode    = this.Folder.ecZIPCode ;
			}
			// Returns the argument, possibly updated, so callers should use this return value
			// rather than relying on the passed record being changed.
			return fld ;
		}

    }
}
