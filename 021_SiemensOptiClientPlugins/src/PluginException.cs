using System;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Summary description for PluginException.
	/// </summary>
	public class PluginException : ApplicationException
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
		public PluginException(string message) : base(message)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public PluginException(string message, Exception innerException)
            : base(message, innerException)
		{
		}
	}
}
