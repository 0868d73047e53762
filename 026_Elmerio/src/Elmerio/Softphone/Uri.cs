namespace Elmerio.Softphone
{
	/// <summary>
	/// Character based class for remote control
	/// </summary>
	public class Uri
	{
        /// <summary>
        /// Conversion method for Uri
        /// </summary>
        /// <param name="uri">Uri object</param>
        /// <returns>Interface class</returns>
        internal static Siemens.OptiClient.RemoteControlObjects.Uri CreateObject(Siemens.Communication.Uri uri)
        {
            // uri must not be null. A call's DestinationUri and RemoteUri both arrive here through
            // Call.GetUri without a check.
            return new Siemens.OptiClient.RemoteControlObjects.Uri()
            {
                Address = uri.Address,
                Domain = uri.Domain,
                Format = uri.Format,
                FullUri = uri.FullUri,
                Local = uri.Local,
                Name = uri.Name,
                Password = uri.Password,
                QualifiedAddress = uri.QualifiedAddress,
                User = uri.User,
            };
        }
    }
}
