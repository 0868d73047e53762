namespace Siemens.OptiClient.RemoteControlAdapter.Utils.License
{
	/// <summary>
	/// simple enum to encapsulate the different license status
	/// </summary>
    internal enum ClientLicenseState
	{
		/// <summary>
		/// License is pending. 
		/// </summary>
		PENDING,

		/// <summary>
		/// License is available and can be used
		/// </summary>
		LICENSED,

		/// <summary>
		/// no license available. 
		/// </summary>
		NOT_LICENSED

	}
}
