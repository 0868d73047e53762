/*
 * The base address translator plugin service. Its two conversion methods convert nothing and
 * return only empty or failure results, so real translation must come from a subclass that
 * overrides them.
 */
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    public class AddressTranslatorService : Service
    {
        public enum InputModes
        {
            WithLineOut,
            Manual,
            HP8kAddressTranslation,
            BestPractice,
            AllNumbers
        }

        public AddressTranslatorService(Plugin plugin)
            : base(plugin, "AddressTranslatorService", "AddressTranslatorService", false)
        {
        }

        /// <summary>
        /// Because the Obsolete attribute is set to error, any call to this overload fails to
        /// compile.
        /// </summary>
        [System.Obsolete("Use ConvertToInternational with two paramaters", true)]
        public virtual Uri ConvertToInternational(string sId)
        {
            return null;
        }

        /// <summary>
        /// The default result gives the problem text "Function is not supported" and an empty
        /// second text.
        /// </summary>
        public virtual UriResultArgs ConvertToInternational(string sId, InputModes eInputMode)
        {
            return new UriResultArgs("Function is not supported", "");
        }
    }
}
