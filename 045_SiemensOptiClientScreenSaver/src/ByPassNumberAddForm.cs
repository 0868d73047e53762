/*
 * Turns the inherited entry form into an add dialog by setting only its name and German caption.
 */
namespace Siemens.OptiClient.ScreenSaver
{
    public class ByPassNumberAddForm : ByPassNumberForm
    {
        public ByPassNumberAddForm()
        {
            this.Name = "ByPassNumberAddForm";
            this.Text = "Eintrag hinzufügen";
        }
    }
}
