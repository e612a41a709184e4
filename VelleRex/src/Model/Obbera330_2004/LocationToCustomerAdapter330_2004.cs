/*
 * For the 2004 variant, the location text is used as the customer id and the fireplace name is
 * always the empty string.
 */
using System;

using Obbera.Base;
using ElnoRex;

using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2004
{
    public class LocationToCustomerAdapter330_2004 : LocationToCustomerAdapter
    {
        protected override String GetCustomerId(LocationDescr customer)
        {
            return customer.strLocation;
        }

        protected override String GetFireplaceName(LocationDescr customer)
        {
            return String.Empty;
        }
    }
}
