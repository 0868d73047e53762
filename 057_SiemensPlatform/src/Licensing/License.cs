namespace Siemens.Platform.Licensing
{
	/// <summary>
	/// Whether a licence may be used.
	/// </summary>
	public enum LicenseState
	{
		Invalid,
		Valid
	}


	/// <summary>
	/// A licence handed out by an <see cref="ILicenseService"/>.
	/// </summary>
	public abstract class License
	{
		public abstract LicenseState State { get; }
	}
}
