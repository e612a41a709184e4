/*
 * For the 2010 variant, the folder text becomes the customer id and the location text becomes the
 * fireplace name.
 */
using System;

using Obbera.Base;
using ElnoRex;

using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2010 {
    public class LocationToCustomerAdapter330_2010 : LocationToCustomerAdapter {
        protected override String GetCustomerId(LocationDescr customer) {
            return customer.strFolder;
        }

        protected override String GetFireplaceName(LocationDescr customer) {
            return customer.strLocation;
        }
    }
}
