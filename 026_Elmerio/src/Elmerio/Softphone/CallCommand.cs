/*
 * Converts a library CallCommand and its parameters into remote control objects, field by field.
 * CallCommand.CreateObject builds the command and calls GetCallCommandParameters, which converts
 * each parameter through CommandParameter.CreateObject.
 */
namespace Elmerio.Softphone
{
    /// <summary>
    /// Command parameter for remote control
    /// </summary>
    public class CommandParameter : Siemens.OptiClient.RemoteControlObjects.CommandParameter
    {

        /// <summary>
        /// Conversion method for CommandParameter
        /// </summary>
        /// <param name="callCommandParameter"></param>
        /// <returns></returns>
        internal static Siemens.OptiClient.RemoteControlObjects.CommandParameter CreateObject(Siemens.Communication.CallCommandParameter callCommandParameter)
        {
            // Returns a base remote control CommandParameter, not an instance of this derived
            // class. callCommandParameter must be non-null.
            return new Siemens.OptiClient.RemoteControlObjects.CommandParameter()
            {
                Id = callCommandParameter.Id,
                Text = callCommandParameter.Text,
                Value = callCommandParameter.Value,
            };
        }

    }
	/// <summary>
	/// Character based class for remote control
	/// </summary>
	public class CallCommand
	{
        /// <summary>
        /// Conversion method for Call Command
        /// </summary>
        /// <param name="callCommand">Phone specific command action type</param>
        /// <returns></returns>
        internal static Siemens.OptiClient.RemoteControlObjects.CallCommand CreateObject(Siemens.Communication.CallCommand callCommand)
        {
            // A null command maps to null, so callers such as Call.GetCommand can pass an optional
            // default command straight through.
            if(callCommand != null)
            {
            return new Siemens.OptiClient.RemoteControlObjects.CallCommand()
            {
                Description = callCommand.Description,
                Enabled = callCommand.Enabled,
                Handled = callCommand.Handled,
                Id = callCommand.Id,
                Parameters = GetCallCommandParameters(callCommand.Parameters),
                Text = callCommand.Text,
            };
            }
                return null;
        }

        /// <summary>
        /// The parameter array must be non-null, because its Length is read. An empty array gives
        /// an empty array, and the order and length are kept.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.CommandParameter[] GetCallCommandParameters(Siemens.Communication.CallCommandParameter[] callCommandParameters)
        {
            Siemens.OptiClient.RemoteControlObjects.CommandParameter[] commandParameters = new Siemens.OptiClient.RemoteControlObjects.CommandParameter[callCommandParameters.Length];
            for (int i = 0; i < callCommandParameters.Length; i++)
            {
                // Each element must be non-null, because CommandParameter.CreateObject reads its
                // members directly.
                commandParameters[i] = CommandParameter.CreateObject(callCommandParameters[i]);
            }
            return commandParameters;
        }
    }
}
