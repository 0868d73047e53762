using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// Coclass interface of <see cref="CLIPMessageAttrClass"/>: "new CLIPMessageAttr()" creates the COM object.
	/// </summary>
	[ComImport]
	[Guid("C4E33D47-8B6D-4719-89DE-4E3B91A9DBB6")]
	[CoClass(typeof(CLIPMessageAttrClass))]
	public interface CLIPMessageAttr : ICLIPMessageAttr
	{
	}
}
