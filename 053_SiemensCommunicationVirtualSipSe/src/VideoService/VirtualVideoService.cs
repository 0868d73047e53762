using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.OptiClient.Plugins.Providers;

namespace Siemens.Communication.VirtualSipServiceProvider.VideoService
{
    /// <summary>
    /// Video service
    /// </summary>
    public class VirtualVideoService : Siemens.OptiClient.Communication.VideoService
    {
        /// <code>
        /// Logger for VideoService
        /// </code>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();



        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualVideoService"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public VirtualVideoService(Provider provider)
			: base(provider, false)
        {
        }


        /// <summary>
        /// Gets or sets the video service provider.
        /// </summary>
        /// <value>The video service provider.</value>
        public override IVideoServiceProvider VideoServiceProvider
        {
            get
            {
                // Returns whatever was last assigned, which may be null until a provider is set.
                return _videoServiceProvider;
            }
            set
            {
                // Assigning the same provider again returns early, so repeated sets of one
                // instance leave the field untouched.
                if (_videoServiceProvider == value)
                    return;

                // Only the reference is stored; the provider's lifetime stays with whoever
                // supplied it.
                _videoServiceProvider = value;
            }
        }



	}
}
