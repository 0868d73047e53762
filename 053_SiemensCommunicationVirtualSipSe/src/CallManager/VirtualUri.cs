/*
 * Adapts a remote Uri to the local Uri type. Each overridden property reads from the wrapped
 * remote Uri when one was given and from the base otherwise. The setters are not uniform: Domain
 * and Format write to exactly one side, while Local, Name, Password and User write to the remote
 * Uri when present and always to the base as well. Segments ignores the remote Uri. Equality with
 * a remote Uri compares nine string properties, and the hash is FullUri's hash rotated left by 2.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Text;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    class VirtualUri : Uri
    {
        /// <summary>
        /// Set once in the constructor and may be null, and whether it is null decides, for every
        /// property, if remote or base values are used.
        /// </summary>
        Siemens.OptiClient.RemoteControlObjects.Uri _remoteUri;

        /// <summary>
        /// A null remoteUri is accepted, and the instance then behaves as a plain base Uri.
        /// </summary>
        internal VirtualUri(Siemens.OptiClient.RemoteControlObjects.Uri remoteUri)
        {
            _remoteUri = remoteUri;
        }

        public override string Address
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Address;
                else
                    return base.Address;
            }
        }

        public override string Domain
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Domain;
                else
                    return base.Domain;
            }

            // Writes to one side only, so while a remote Uri is wrapped the base Domain keeps its
            // old value. Reads never see that stale value, because they also go to the remote Uri.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.Domain = value;
                else
                    base.Domain = value;
            }
        }

        /// <summary>
        /// Only a remote Uri is compared property by property through CompareTo, and every other
        /// object falls back to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Siemens.OptiClient.RemoteControlObjects.Uri)
                return CompareTo(obj as Siemens.OptiClient.RemoteControlObjects.Uri);
            else
                return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Only FullUri feeds the hash, so URIs that differ in other fields can share a hash,
            // while Equals still tells them apart by checking all nine fields.
            return ShiftAndWrap(FullUri.GetHashCode(), 2);
        }

        /// <summary>
        /// The same left rotation as in VirtualCallCommandParameter, for example 0xC0000001 by 2
        /// gives 0x00000007.
        /// </summary>
        private int ShiftAndWrap(int value, int positions)
        {
            positions = positions & 0x1F;

            // Save the existing bit pattern, but interpret it as an unsigned integer. 
            uint number = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            // Preserve the bits to be discarded. 
            uint wrapped = number >> (32 - positions);
            // Shift and wrap the discarded bits. 
            return BitConverter.ToInt32(BitConverter.GetBytes((number << positions) | wrapped), 0);
        }

        public override string Format
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Format;
                else
                    return base.Format;
            }

            // Like Domain, this writes to exactly one side.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.Format = value;
                else
                    base.Format = value;
            }
        }

        public override string FullUri
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.FullUri;
                else
                    return base.FullUri;
            }
        }

        public override string Local
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Local;
                else
                    return base.Local;
            }

            // Unlike Domain and Format, the value also goes to the base, so the base copy stays in
            // step even while reads are served by the remote Uri.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.Local = value;

                base.Local = value;
            }
        }

        public override string Name
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Name;
                else
                    return base.Name;
            }

            // Dual write as in Local: the remote Uri is updated when present, and the base always
            // is.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.Name = value;

                base.Name = value;
            }
        }

        public override string Password
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.Password;
                else
                    return base.Password;
            }

            // Dual write as in Local, so the password is held on both sides when a remote Uri is
            // wrapped.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.Password = value;

                base.Password = value;
            }
        }

        public override string QualifiedAddress
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.QualifiedAddress;
                else
                    return base.QualifiedAddress;
            }
        }

        public override string User
        {
            get
            {
                if (_remoteUri != null)
                    return _remoteUri.User;
                else
                    return base.User;
            }

            // Dual write as in Local.
            protected set
            {
                if (_remoteUri != null)
                    _remoteUri.User = value;

                base.User = value;
            }
        }

        /// <summary>
        /// Never forwarded, so Segments comes from the base even when a remote Uri is wrapped, and
        /// CompareTo does not include it.
        /// </summary>
        public override string[] Segments
        {
            get
            {
                return base.Segments;
            }

            protected set
            {
                base.Segments = value;
            }
        }

        /// <summary>
        /// Uses string.Compare, so null fields on both sides compare as equal; a null field on
        /// only one side compares as unequal.
        /// </summary>
        private bool CompareTo(OptiClient.RemoteControlObjects.Uri uri)
        {

            // The this-side values come through the overridden getters, so they are the remote
            // Uri's values when one is wrapped. uri is non-null here because Equals only calls
            // this after a successful type test.
            if (string.Compare(this.Address, uri.Address) != 0)
            {
                return false;
            }

            if (string.Compare(this.Domain, uri.Domain) != 0)
            {
                return false;
            }

            if (string.Compare(this.Format, uri.Format) != 0)
            {
                return false;
            }

            // FullUri is checked in addition to its parts, so two URIs with equal parts but
            // different full strings are unequal.
            if (string.Compare(this.FullUri, uri.FullUri) != 0)
            {
                return false;
            }

            if (string.Compare(this.Local, uri.Local) != 0)
            {
                return false;
            }

            if (string.Compare(this.Name, uri.Name) != 0)
            {
                return false;
            }

            if (string.Compare(this.Password, uri.Password) != 0)
            {
                return false;
            }

            if (string.Compare(this.QualifiedAddress, uri.QualifiedAddress) != 0)
            {
                return false;
            }

            if (string.Compare(this.User, uri.User) != 0)
            {
                return false;
            }

            // Reached only when all nine fields match.
            return true;
        }
    }
}
