/*
 * A command manager with the id "Sound". Its display text comes from Lng.GetString once, when the
 * static field is set up. The internal Add accepts only SoundCommand instances before handing them
 * to the base.
 */
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.SoundService
{
    public class SoundCommandManager : CommandManager
    {
        private static readonly string l_sCommandManagerText = Siemens.Runtime.Lng.GetString("SoundCommandManager", "Text", "Audio-Steuerung"); 

        public SoundCommandManager() :
            base("Sound", l_sCommandManagerText)
        {
        }

        internal void Add(SoundCommand command)
        {
            base.Add(command);
        }
    }
}
