/*
 * Specializes the shared schema detail dialog for adding a video schema. It supplies its own help
 * topic id, control name and window caption.
 */
using System.Windows.Forms;
using Siemens.OptiClient.VideoService.Params;

namespace Siemens.OptiClient.VideoService.Options
{
	/// <summary>
	///		Summary description for SchemaAddForm.
	/// </summary>
	public class SchemaAddForm : SchemaDetailForm
	{
		public SchemaAddForm(Schema scheme) : base ( scheme )
		{
			HelpContextId = 49120;
			Name = "SchemaAddForm";
			Text = "Video-Schema hinzufügen";
		}
	}
}
