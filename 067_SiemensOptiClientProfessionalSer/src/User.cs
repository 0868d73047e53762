/*
 * Holds one user's display name, user id, mail address, IM address and ons value. The constructor
 * sets them and the getters read them back, with no setters.
 */
using System;

namespace Siemens.OptiClient.ProfessionalService
{
    public class User
    {
        private string displayName;

        private string userID;

        private string mailAddress;

        private string imAddress;

        private string ons;

        /// <summary>
        /// The arguments are taken in the order display name, id, mail, IM, ons, and each one is
        /// stored as given.
        /// </summary>
        public User(string displayName, string id, string mail, string im, String ons)
        {
            this.displayName = displayName;
            userID = id;
            mailAddress = mail;
            imAddress = im;
            this.ons = ons;
        }

        public String getDisplayName()
        {
            return displayName;
        }

        public String getUserId() {
            return userID;
        }

        public String getMailAddress()
        {
            return mailAddress;
        }

        public string getImAddress()
        {
            return imAddress;
        }

        public string getOns()
        {
            return ons;
        }
    }
}
