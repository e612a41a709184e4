using System;
using Obbera.Base;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
    #region Class

    /// <summary>
    /// LocationInfo storage
    /// </summary>
    public abstract class LocationToCustomerAdapter : ILocationToCustomerAdapter
    {
        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        protected LocationToCustomerAdapter()
        {
        }

        #endregion

        #region Members

        protected abstract string GetCustomerId(LocationDescr location);
        protected abstract string GetFireplaceName(LocationDescr location);

        /// <summary>
        /// Adapts the specified customer.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        public CustomerType Adapt(LocationDescr customer)
        {
            CustomerType adaptedCustomer = new CustomerType();

            adaptedCustomer.CustomerId = GetCustomerId(customer);
            this.CheckAllowedCharacters(adaptedCustomer.CustomerId);

            adaptedCustomer.Address = new AddressType();
            adaptedCustomer.Address.Name = customer.strName;
            adaptedCustomer.Address.Street = customer.strRoad;
            adaptedCustomer.Address.Postcode = customer.strZIP;
            adaptedCustomer.Address.City = customer.strCity;

            adaptedCustomer.Fireplace = new FireplaceType[1];
            adaptedCustomer.Fireplace[0] = new FireplaceType();
            adaptedCustomer.Fireplace[0].Address = new AddressType();

            string fireplaceName = GetFireplaceName(customer);
            if (fireplaceName != null)
            {
                adaptedCustomer.Fireplace[0].Address.Name = fireplaceName;
            }

            int tmp = -1;
            if (int.TryParse(adaptedCustomer.Fireplace[0].Address.Name, out tmp))
                adaptedCustomer.Fireplace[0].FireplaceNumber = adaptedCustomer.Fireplace[0].Address.Name;

            return adaptedCustomer;
        }

        /// <summary>
        /// Checks the allowed characters in case if customer Id
        /// </summary>
        /// <param name="customerId">Customer Id to check</param>
        private void CheckAllowedCharacters(string customerId)
        {
            //      Space           32 (0x20) - allowed if not first or last
            //      Parenthesis     40 (0x28) - allowed
            //      Parenthesis     41 (0x29) - allowed
            //      Asterisk        42 (0x2A) - allowed
            //      Plus            43 (0x2B) - allowed
            //      Comma           44 (0x2C) - allowed
            //      Dash            45 (0x2D) - allowed
            //      Full Stop       46 (0x2E) - allowed
            //      Forward Slash   47 (0x2F) - allowed
            //      0 - 9           48 - 57
            //      Colon           58 (0x3A) - allowed
            //      Semi-Colon      59 (0x3B) - allowed
            //      Equals          61 (0x3D) - allowed
            //      A - Z           65 - 90
            //      Underscore      95 (0x5F) - allowed
            //      a - z           97 - 122

            for (int i = 0; i < customerId.Length; i++)
            {
                char ch = customerId[i];
                int charNumberCode = Convert.ToInt32(ch);
                if (charNumberCode == 32 && (i != 0 && i != customerId.Length - 1)) continue; // allowed space if not first or last
                if (charNumberCode >= 40 && charNumberCode <= 47) continue; // allowed parenthesis, star, plus, comma, dash, full stop, slash
                if (charNumberCode == 58 || charNumberCode == 59 || charNumberCode == 61 || charNumberCode == 95) continue; // colon, semi-colon, equal, underscore
                if (charNumberCode >= 48 && charNumberCode <= 57) continue; // 0-9
                if (charNumberCode >= 65 && charNumberCode <= 90) continue; // A - Z
                if (charNumberCode >= 97 && charNumberCode <= 122) continue; // a - z

                throw new Exception(string.Format(Localize.GetText(App.GetResourceManager(), "CustomerId.InvalidCharacter"), ch, customerId));
            }
        }

        #endregion

    }

    #endregion
}
