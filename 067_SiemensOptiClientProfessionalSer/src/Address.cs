/*
 * Holds a name string paired with an AddressType that says what kind of identifier the name is.
 * Both values are set only by the constructor and read through getters. Equals and GetHashCode
 * both use the name and the type, so addresses compare by value.
 */
using System;

namespace Siemens.OptiClient.ProfessionalService
{
    //micmap
    public class Address
    {
        private string nameField;
        private AddressType typeField;

        /// <summary>
        /// The members take the values 0 to 5 in order, so default(AddressType) is
        /// ADDRESS_TYPE_NONE.
        /// </summary>
        public enum AddressType
        {
            ADDRESS_TYPE_NONE,
            ADDRESS_TYPE_EMAIL,
            ADDRESS_TYPE_IM,
            ADDRESS_TYPE_ONS,
            ADDRESS_TYPE_USERID,
            ADDRESS_TYPE_TELEPHONE
        };

        public Address(string name, AddressType type) {
            nameField = name;
            typeField = type;
        }

        public string getAddressName() {
            return nameField;
        }

        public AddressType getAddressType() {
            return typeField;
        }

        /// <returns>String representation</returns>
        public override string ToString() {
            return "<Address Name=\"" + nameField + "\" Type=\"" + typeField.ToString() + "\" /Address>\n";
        }

        /// <summary>
        /// String == compares the name text, not the reference, and a null or non-Address obj
        /// returns false.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is Address)
                if (nameField == ((Address)obj).getAddressName() &&
                   typeField == ((Address)obj).getAddressType())
                    return true;
            return false;
        }

        public override int GetHashCode() {
            return typeField.GetHashCode() * nameField.GetHashCode();
        }
    }
}
