namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The schema dialog for a schema in the list.
    /// </summary>
    public class SchemaChgForm : SchemaDetailForm
    {
        public SchemaChgForm(Schema schema) : base(schema)
        {
            Name = "SchemaChgForm";
            Text = Siemens.Runtime.Lng.GetString("SchemaChgForm", "Text", "Audio-Schema ändern");
        }
    }
}
