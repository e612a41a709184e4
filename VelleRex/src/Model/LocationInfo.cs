/*
 * Wraps a LocationDescr with a validity status and free-text details that callers can change, and
 * compares itself with a bare LocationDescr field by field.
 */
using System;


namespace VelleRex.Model
{
    using ElnoRex;

    public class LocationInfo : IEquatable<LocationDescr>
    {
        private LocationDescr location;

        public LocationDescr Location
        {
            get { return this.location; }
        }

        private LocationValidityStatus status;

        public LocationValidityStatus Status
        {
            get { return this.status; }
            set { this.status = value;  }
        }

        private string details;

        public string Details
        {
            get { return this.details; }
            set { this.details = value; }
        }

        public LocationInfo(LocationDescr location)
        {
            this.location = location;

            // A new wrapper counts as valid until a caller sets Status otherwise, and Details
            // stays null until then.
            this.status = LocationValidityStatus.Valid;
            this.details = null;
        }

        public bool Equals(LocationDescr other)
        {
            // Status and details take no part in the comparison, so a descriptor matches whatever
            // validation state its wrapper holds.
            return  this.location.strFolder == other.strFolder
                    && this.location.strLocation == other.strLocation
                    && this.location.strName == other.strName
                    && this.location.strRoad == other.strRoad
                    && this.location.strZIP == other.strZIP
                    && this.location.strCity == other.strCity
                    && this.location.Fuel == other.Fuel;

        }
    }
}
