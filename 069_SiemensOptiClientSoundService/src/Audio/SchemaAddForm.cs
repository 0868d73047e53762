namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The schema dialog for a new schema.
    /// </summary>
    public class SchemaAddForm : SchemaDetailForm
    {
        public SchemaAddForm(Schema schema) : base(schema)
        {
            Name = "SchemaAddForm";
            Text = Siemens.Runtime.Lng.GetString("SchemaAddForm", "Text", "Audio-Schema hinzufügen");
        }
    }
}
