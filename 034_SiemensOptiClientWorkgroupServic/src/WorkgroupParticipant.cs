/*
 * Holds one workgroup member's identity and contact strings, plus an optional Contact, as a
 * mutable value object. Equality and hashing look only at the identity fields. Clone builds an
 * empty instance and then copies every instance field into it by reflection.
 */
using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.WorkgroupService
{
    public class WorkgroupParticipant : ICloneable
    {
        /// <summary>
        /// String constants grouped by prefix. The fields below are plain strings, so nothing in
        /// this class limits them to these values.
        /// </summary>
        public const string MEMBERTYPE_BUDDY_LIST = "MemberTypeBuddyList";
        public const string MEMBERTYPE_EXTERNAL = "MemberTypeExternal";
        public const string MEMBERTYPE_EXCHANGE = "MemberTypeExchange";
        public const string MEMBERROLE_ADMIN = "MemberRoleAdmin";
        public const string MEMBERROLE_EXTERNAL = "MemberRoleExternal";
        public const string MEMBERROLE_MEMBER = "MemberRoleMember";
        public const string MEMBERPREF_CALLIN = "MemberPrefCallIn";
        public const string MEMBERPREF_CALLOUT = "MemberPrefCallOut";
        public const string MEMBERSTAT_SIGNIN = "MemberStatSignIn";
        public const string MEMBERSTAT_SIGNOUT = "MemberStatSignOut";

        private string name;
        private string phone;
        private string email;
        private string memberId;
        private string memberType;
        private string memberRole;
        private string callInOut;
        private string signInOut;
        /// <summary>
        /// Optional. The eight-argument constructor leaves it null, and it takes part in equality
        /// but not in the hash.
        /// </summary>
        private Contact contactInfo;

        /// <summary>
        /// Leaves every field null. Clone relies on this constructor before it copies the fields
        /// in.
        /// </summary>
        public WorkgroupParticipant()
        {
        }

        public WorkgroupParticipant(string memberID, string memberType, string name, string phone, string email, string role,
                                    string callInOut, string signInOut, Contact contact)
        {
            this.memberId = memberID;
            this.memberType = memberType;
            this.name = name;
            this.phone = phone;
            this.email = email;
            this.memberRole = role;
            this.callInOut = callInOut;
            this.signInOut = signInOut;
            this.contactInfo = contact;
        }

        /// <summary>
        /// Same as the nine-argument form but takes no Contact, so ContactInfo starts null.
        /// </summary>
        public WorkgroupParticipant(string memberID, string memberType, string name, string phone, string email, string role,
                                    string callInOut, string signInOut)
        {
            this.memberId = memberID;
            this.memberType = memberType;
            this.name = name;
            this.phone = phone;
            this.email = email;
            this.memberRole = role;
            this.callInOut = callInOut;
            this.signInOut = signInOut;
            this.contactInfo = null;
        }

        public string MemberID
        {
            get { return memberId;}
            set { memberId = value;}
        }

        /// <summary>
        /// Read-only, so memberType is set only by the constructors or by Clone's reflection copy.
        /// </summary>
        public string MemberType
        {
            get { return memberType; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string MemberRole
        {
            get { return memberRole; }
            set { memberRole = value; }
        }

        public string CallInOut
        {
            get { return callInOut; }
            set { callInOut = value; }
        }

        public string SignInOut
        {
            get { return signInOut; }
            set { signInOut = value; }
        }

        public Contact ContactInfo
        {
            get { return contactInfo; }
            set { contactInfo = value; }
        }

        /// <summary>
        /// A null argument or any other type gives false, because the is test fails on null.
        /// Otherwise the check goes to the == operator below.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is WorkgroupParticipant)) {
                return false;
            }
            return this == (WorkgroupParticipant)obj;
        }

        public static bool operator ==(WorkgroupParticipant a, WorkgroupParticipant b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null)) {
                return false;
            }

            // Strings compare by value, and two nulls count as equal. memberRole, callInOut and
            // signInOut are left out, so two participants that differ only in role or sign-in
            // state are equal. contactInfo uses whatever == Contact defines, or reference
            // comparison if it defines none.
            return ((a.memberId == b.memberId) && (a.memberType == b.memberType) && 
                    (a.name == b.name) && (a.phone == b.phone) && 
                    (a.email == b.email) && (a.contactInfo == b.contactInfo));
        }

        /// <summary>
        /// C# requires != alongside ==, and this is just its negation.
        /// </summary>
        public static bool operator !=(WorkgroupParticipant a, WorkgroupParticipant b)
        {
            return !(a == b);
        }
        
        /// <summary>
        /// Hashes the current identity fields. The parts are joined with no separator, so
        /// different splits can give the same key. For example "a"+"bc" and "ab"+"c" both give
        /// "abc". A null part adds nothing to the key.
        /// </summary>
        public override int GetHashCode()
        {
            // The key leaves out contactInfo and the role, call and sign fields. It is a subset of
            // what == compares, so participants that are equal always hash alike.
            string str = memberId + memberType + name + phone + email;
            return str.GetHashCode();
        }

        public override string ToString()
        {
            // Returns Name unchanged, so the result can be null.
            return Name;
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the strings and the Contact reference with the source
            // rather than duplicating them.
            WorkgroupParticipant obj = new WorkgroupParticipant();
            // GetType gives the runtime type, and the flags select public and non-public instance
            // fields. So every private field above is copied, including memberType, which has no
            // setter.
            foreach (System.Reflection.FieldInfo field in this.GetType().GetFields(
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) {
                field.SetValue(obj, field.GetValue(this));
            }
            return obj;
        }
    }
}
