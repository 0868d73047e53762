/*
 * Specializes the shared schema detail dialog for changing an existing video schema. It sets its
 * own help topic id, name and caption.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.VideoService.Options
{
	/// <summary>
	///		Summary description for SchemaChgForm.
	/// </summary>
	internal class SchemaChgForm : SchemaDetailForm
	{
		public SchemaChgForm( Params.Schema scheme ) : base ( scheme )
		{
			HelpContextId = 49130;
			Name = "SchemaChgForm";
			Text = "Video-Schema ändern";
		}
	}
}
