/*
 * Holds one collaboration member's contact record as plain read/write properties: an ID, name,
 * phone, e-mail, contact type and two flags. Each property only stores or returns its backing
 * field, so values are not checked or normalized, and null or empty strings pass through
 * unchanged.
 */
namespace Siemens.OptiClient.WorkgroupService
{
    public class CollabMemberInfo
    {
        /// <summary>
        /// String fields start as null until a caller assigns them.
        /// </summary>
        private string memberIDField;

        private string nameField;

        private string phoneField;

        private string emailField;

        /// <summary>
        /// Until set, this holds the enum's default (zero) value.
        /// </summary>
        private ContactTypeEnum contactTypeField;

        /// <summary>
        /// Both flags default to false, so a new instance is neither marked for the conference nor
        /// a backup owner.
        /// </summary>
        private bool isToBeInConferenceField;

        private bool isBackupOwnerField;

        public string MemberID
        {
            get
            {
                return this.memberIDField;
            }
            set
            {
                this.memberIDField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string Phone
        {
            get
            {
                return this.phoneField;
            }
            set
            {
                this.phoneField = value;
            }
        }

        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        public ContactTypeEnum ContactType
        {
            get
            {
                return this.contactTypeField;
            }
            set
            {
                this.contactTypeField = value;
            }
        }

        public bool IsToBeInConference
        {
            get
            {
                return this.isToBeInConferenceField;
            }
            set
            {
                this.isToBeInConferenceField = value;
            }
        }

        public bool IsBackupOwner
        {
            get
            {
                return this.isBackupOwnerField;
            }
            set
            {
                this.isBackupOwnerField = value;
            }
        }
    }
}
