/*
 * Pairs a number string with a contact id string, both set once by the constructor and exposed
 * read-only.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public class RemoteContactC
    {
        string _sNumberC = "";
        string _sContactIdC = "";

        public RemoteContactC(string sNumberC, string sContactIdC)
        {
            // Null arguments are stored as given and replace the empty-string defaults.
            _sNumberC = sNumberC;
            _sContactIdC = sContactIdC;
        }

        public string NumberC
        {
            get { return _sNumberC; }
        }

        public string ContactIdC
        {
            get { return _sContactIdC; }
        }
    }
}
