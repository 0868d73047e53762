using System;

namespace Siemens.Communication
{
    /// <summary>
    /// The address of a call partner: "Name" &lt;format:user:password@domain;segments&gt;. Address is
    /// user@domain, QualifiedAddress adds the format, FullUri adds the password and the segments.
    /// </summary>
    public class Uri
    {
        private string _domain = "";
        private string _format = "";
        private string _local = "";
        private string _name = "";
        private string _password = "";
        private string _user = "";
        private string[] _segments = new string[0];

        public Uri()
        {
        }

        /// <summary>
        /// Parses an address such as "sip:alice@example.com;user=phone", "tel:+498912345" or a
        /// bare number (format "tel"); the name is the partner's display name. Local keeps the
        /// address as given.
        /// </summary>
        public Uri(string uri, string name)
        {
            Siemens.Runtime.Uri parsed = new Siemens.Runtime.Uri(uri ?? "");
            string address = parsed.Address ?? "";
            int at = address.IndexOf('@');

            _format = parsed.Format ?? "";
            _user = at < 0 ? address : address.Substring(0, at);
            _domain = at < 0 ? "" : address.Substring(at + 1);
            int colon = _user.IndexOf(':');
            if (colon >= 0)
            {
                _password = _user.Substring(colon + 1);
                _user = _user.Substring(0, colon);
            }
            int semicolon = (uri ?? "").IndexOf(';');
            if (semicolon >= 0)
                _segments = uri.Substring(semicolon + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            _local = uri ?? "";
            _name = name ?? "";
        }

        public virtual string Address
        {
            get { return _domain.Length == 0 ? User : User + "@" + Domain; }
        }

        public virtual string Domain
        {
            get { return _domain; }
            protected set { _domain = value ?? ""; }
        }

        /// <summary>
        /// The scheme, e.g. "sip" or "tel".
        /// </summary>
        public virtual string Format
        {
            get { return _format; }
            protected set { _format = value ?? ""; }
        }

        public virtual string FullUri
        {
            get
            {
                string user = Password.Length == 0 ? User : User + ":" + Password;
                string full = (Format.Length == 0 ? "" : Format + ":") + (Domain.Length == 0 ? user : user + "@" + Domain);
                foreach (string segment in Segments)
                    full += ";" + segment;
                return full;
            }
        }

        /// <summary>
        /// The address as dialled.
        /// </summary>
        public virtual string Local
        {
            get { return _local; }
            protected set { _local = value ?? ""; }
        }

        /// <summary>
        /// The display name.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            protected set { _name = value ?? ""; }
        }

        public virtual string Password
        {
            get { return _password; }
            protected set { _password = value ?? ""; }
        }

        public virtual string QualifiedAddress
        {
            get { return Format.Length == 0 ? Address : Format + ":" + Address; }
        }

        public virtual string User
        {
            get { return _user; }
            protected set { _user = value ?? ""; }
        }

        /// <summary>
        /// The ";"-separated parameters after the address, e.g. "user=phone".
        /// </summary>
        public virtual string[] Segments
        {
            get { return _segments; }
            protected set { _segments = value ?? new string[0]; }
        }

        public override string ToString()
        {
            return Name.Length == 0 ? FullUri : "\"" + Name + "\" <" + FullUri + ">";
        }
    }
}
