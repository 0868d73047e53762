/*
 * Turns the inherited entry form into an edit dialog and prefills its Number and Description
 * members with the entry's current values.
 */
namespace Siemens.OptiClient.ScreenSaver
{
    public class ByPassNumberChangeForm : ByPassNumberForm
    {
        public ByPassNumberChangeForm(string sDescription, string sNumber)
        {
            this.Name = "ByPassNumberAddForm";
            this.Text = "Eintrag ändern";	
            Number = sNumber;
            Description = sDescription;
        }
    }
}
