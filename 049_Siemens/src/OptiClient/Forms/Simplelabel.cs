using System;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Label with the compression of Siemens.Windows.Forms.Label that keeps the colours it is
	/// given, unlike Label, which follows the colour scheme.
	/// </summary>
	public class Simplelabel : Siemens.Windows.Forms.Label
	{
	}
}
