using System;
using Siemens.Runtime;
using Siemens.PluginModel;
using Siemens.OptiClient.Base;

namespace Siemens.OptiClient.ILookup
{
    #region EventArgs
    /// <summary>
    /// EventArgs for the <see cref="ILookup.LookupCommAddrsCompleted"/> event.
    /// </summary>
    public partial class LookupCommAddrsEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for the LookupCommAddrsEventArgs class.
        /// </summary>
        /// <param name="commaddrs">The lookup results</param>
        /// <param name="uri">The URI that was looked up.</param>
        public LookupCommAddrsEventArgs(CommAddr[] commaddrs, Siemens.Runtime.Uri uri)
        {
            // The array reference is stored as given, with no copy and no null check, so CommAddrs
            // can be null and later changes by the caller show through this object.
            m_aCommAddrs = commaddrs;
            // The searched identifier is also stored without a null check; handlers can use it to
            // match a result to its request when several lookups are outstanding.
            m_URI = uri;
        }

        /// <summary>
        /// The lookup results
        /// </summary>
        public CommAddr[] CommAddrs
        {
            get 
            { 
                // Every handler of the event receives this same array instance, so a change made
                // by one handler is seen by handlers that run after it.
                return m_aCommAddrs; 
            }
        }

        /// <summary>
        /// The <see cref="Siemens.Runtime.Uri"/> that was looked up.
        /// </summary>
        public Siemens.Runtime.Uri SearchedURI
        {
            get 
            { 
                return m_URI; 
            }
        }

        private CommAddr[] m_aCommAddrs;
        private Siemens.Runtime.Uri m_URI;
    }

    #endregion

    #region ILookup
    /// <summary>
    /// Provides components with a mechanism to retrieve 
    /// <see cref="Siemens.OptiClient.Base.CommAddr"/> from any device using 
    /// <see cref="Siemens.Runtime.Uri"/>.
    /// 
    /// If the component providing ILookup is a <see cref="Contributor"/> (this 
    /// will usually be the case)  then whenever a new item of 
    /// <see cref="Siemens.OptiClient.Base.BrowseType.Device"/> is created which 
    /// the component knows how to create (your <see cref="Siemens.OptiClient.Base.Protocol"/> 
    /// would have created the item and/or its serialization), then you should provide 
    /// an <see cref="ILookup"/> interface definition in your <see cref="Component.GetInterface"/>.
    /// </summary>
    public interface ILookup
    {
        /// <summary>
        /// The contacts with an address of the format and international id, e.g. ("tel",
        /// "+498972212345").
        /// </summary>
        Siemens.OptiClient.Base.Contacts.Contact[] Lookup(string sFormat, string sInternationalId);

        /// <summary>
        /// The addresses equal to the URI.
        /// </summary>
        CommAddr[] GetCommAddrsForUri(Siemens.Runtime.Uri uri, bool bOnlyFirstDirectory);

        /// <summary>
        /// Looks the URI up in the background and raises LookupCommAddrsCompleted.
        /// </summary>
        void AsyncGetCommAddrsForUri(Siemens.Runtime.Uri uri, bool bOnlyFirstDirectory);

        #region ILookup Asynchronous
        /// <summary>
        /// Lookup completed event
        /// </summary>
        event EventHandler<LookupCommAddrsEventArgs> LookupCommAddrsCompleted;
        #endregion
    }
	#endregion
}
