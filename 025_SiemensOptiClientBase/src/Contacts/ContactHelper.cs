namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// Helpers for contact data.
    /// </summary>
    public static class ContactHelper
    {
        /// <summary>
        /// Splits a full name into first name and name: "John Doe" and "Doe, John" both give
        /// "John" and "Doe"; a single word is the name.
        /// </summary>
        public static void ExtractNameParts(string sFullName, out string sFirstName, out string sName)
        {
            sFullName = sFullName == null ? "" : sFullName.Trim();
            int iComma = sFullName.IndexOf(',');
            if (iComma >= 0)
            {
                sName = sFullName.Substring(0, iComma).Trim();
                sFirstName = sFullName.Substring(iComma + 1).Trim();
                return;
            }
            int iSpace = sFullName.LastIndexOf(' ');
            sFirstName = iSpace < 0 ? "" : sFullName.Substring(0, iSpace).Trim();
            sName = sFullName.Substring(iSpace + 1);
        }
    }
}
