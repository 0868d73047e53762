/*
 * Wraps a remote-control CallCommand as a Siemens.Communication.CallCommand that belongs to a
 * parent call. Text, description, enabled and handled state are read from and written to the
 * remote command, while parameters are wrapped once at construction. Invoke sends the command to
 * the remote side through an InvokeCallCommandTask before running the base behavior. Equals
 * against a remote command compares every field and parameter.
 */
using System;
using System.Text;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.OptiClient.RemoteControlObjects;
using RemoteControlObjects = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    class VirtualCallCommand : Siemens.Communication.CallCommand
    {
        private RemoteControlObjects.CallCommand _remoteCallCommand;
        private Siemens.Communication.Call _parentCall;
        /// <summary>
        /// The base receives the remote Id. SetParameters runs last because it reads
        /// _remoteCallCommand.
        /// </summary>
        public VirtualCallCommand(RemoteControlObjects.CallCommand remoteCallCommand, Siemens.Communication.Call parentCall)
            : base(remoteCallCommand.Id)
        {
            _remoteCallCommand = remoteCallCommand;
            _parentCall = parentCall;
            SetParameters();
        }

        /// <summary>
        /// When a remote command is held its value wins, and base values are used only without one.
        /// </summary>
        public override string Id
        {
            get
            {
                if (_remoteCallCommand != null)
                    return _remoteCallCommand.Id;
                else
                    return base.Id;
            }
        }

        public override string Text
        {
            get
            {
                if (_remoteCallCommand != null)
                    return _remoteCallCommand.Text;
                else
                    return base.Text;
            }
            protected set
            {
                if (_remoteCallCommand != null)
                {
                    // The early return leaves base.Text untouched, so only the remote object
                    // carries the new text.
                    _remoteCallCommand.Text = value;
                    return;
                }
                else
                    base.Text = value;
            }
        }

        public override string Description
        {
            get
            {
                if (_remoteCallCommand != null)
                    return _remoteCallCommand.Description;
                else
                    return base.Description;
            }
            protected set
            {
                if (_remoteCallCommand != null)
                {
                    _remoteCallCommand.Description = value;
                    return;
                }
                else
                    base.Description = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                if (_remoteCallCommand != null)
                    return _remoteCallCommand.Enabled;
                else
                    return base.Enabled;
            }
            set
            {
                if (_remoteCallCommand != null)
                    _remoteCallCommand.Enabled = value;
                else
                    base.Enabled = value;
            }
        }

        public override bool Handled
        {
            get
            {
                if (_remoteCallCommand != null)
                    return _remoteCallCommand.Handled;
                else
                    return base.Handled;
            }
            set
            {
                if (_remoteCallCommand != null) 
                    _remoteCallCommand.Handled = value;
                else
                    base.Handled = value;
            }
        }

        public override Siemens.Communication.CallCommandParameter[] Parameters
        {
            get
            {
                return base.Parameters;
            }
            protected set
            {
                base.Parameters = value;
            }
        }

        /// <summary>
        /// A null remote array leaves Parameters as the base holds it. Otherwise each remote
        /// parameter is wrapped in order, index for index.
        /// </summary>
        private void SetParameters()
        {
            if (_remoteCallCommand.Parameters == null)
                return;

            Siemens.Communication.CallCommandParameter[] callCommandParameters = new Siemens.Communication.CallCommandParameter[_remoteCallCommand.Parameters.Length];
            for (int i = 0; i < _remoteCallCommand.Parameters.Length; i++)
            {
                callCommandParameters[i] = new VirtualCallCommandParameter(_remoteCallCommand.Parameters[i]);
            }
            Parameters = callCommandParameters;
        }

        /// <summary>
        /// Starts the remote invocation with the parent call Id, this command's Id and parameters,
        /// and no listener. Any exception from building or running the task is discarded so
        /// base.Invoke still runs afterwards. Without a parent call only base.Invoke runs.
        /// </summary>
        public override void Invoke()
        {
            try
            {
                if (_parentCall != null)
                {
                   new InvokeCallCommandTask(_parentCall.Id, Id, Parameters, null).run();
                }
            }
            catch { }
            base.Invoke();
        }

        public override bool Equals(object obj)
        {
            if (obj is RemoteControlObjects.CallCommand)
            {
                return CompareTo(obj as RemoteControlObjects.CallCommand);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
			// The hash depends on Id alone, rotated left by two bits.
			return ShiftAndWrap(Id.GetHashCode(), 2);
        }

	    /// <summary>
	    /// Rotates the 32 bits left by positions, masked to 0..31, so bits shifted out at the top
	    /// come back at the bottom. Example with 2: 0x40000001 shifted gives 0x00000004, its top
	    /// two bits give 1, and the result is 0x00000005.
	    /// </summary>
	    private int ShiftAndWrap(int value, int positions)
        {
            positions &= 0x1F; 

		    // Save the existing bit pattern, but interpret it as an unsigned integer
		    uint number = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0); 
                    
		    // Preserve the bits to be discarded
		    uint wrapped = number >> (32 - positions);                            
                    
            // Shift and wrap the discarded bits
		    return BitConverter.ToInt32(BitConverter.GetBytes(number << positions | wrapped), 0);			
	    }


        /// <summary>
        /// Matches Id, Text, Handled, Enabled and Description of the remote command against this
        /// wrapper's values, then the parameters. The first difference returns false.
        /// </summary>
        private bool CompareTo(RemoteControlObjects.CallCommand remoteCallCommand)
        {
            if (remoteCallCommand == null)
                return false;

            if (remoteCallCommand.Id.CompareTo(Id) != 0)
                return false;

            if (remoteCallCommand.Text.CompareTo(Text) != 0)
                return false;

            if (remoteCallCommand.Handled.CompareTo(Handled) != 0)
                return false;

            if (remoteCallCommand.Enabled.CompareTo(Enabled) != 0)
                return false;

            if (remoteCallCommand.Description.CompareTo(Description) != 0)
                return false;

            if (!Compare(Parameters, remoteCallCommand.Parameters))
                return false;

            return true;
        }

        /// <summary>
        /// A null array and an empty one count as equal. Otherwise the lengths must match. For each
        /// local parameter, the first remote parameter with the same Id must match it on Id, Text
        /// and Value. A local Id with no remote match, or a mismatch, returns false.
        /// </summary>
        private bool Compare(CallCommandParameter[] callCommandParameters, Siemens.OptiClient.RemoteControlObjects.CommandParameter[] remoteCommandParameters)
        {
            if (callCommandParameters == null && remoteCommandParameters == null)
                return true;

            if (remoteCommandParameters == null && callCommandParameters != null && callCommandParameters.Length == 0)
                return true;

            if (callCommandParameters == null && remoteCommandParameters != null && remoteCommandParameters.Length == 0)
                return true;

            int r = callCommandParameters.Length;

            if (r.CompareTo(remoteCommandParameters.Length) != 0)
                return false;


            foreach (CallCommandParameter callCommandParameter in callCommandParameters)
            {
                bool ok = false;
                foreach (RemoteControlObjects.CommandParameter remoteCommandParameter in remoteCommandParameters)
                {
                    if (callCommandParameter.Id.CompareTo(remoteCommandParameter.Id) == 0)
                    {
                        ok = true;
                        if (Compare(callCommandParameter, remoteCommandParameter))
                        {
                            break;
                        }
                        else
                            return false;
                    }
                }
                if (!ok)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Uses string.Compare, so two null strings count as equal.
        /// </summary>
        private bool Compare(CallCommandParameter callCommandParameter, RemoteControlObjects.CommandParameter remoteCommandParameter)
        {
            if (String.Compare(callCommandParameter.Id, remoteCommandParameter.Id) != 0)
                return false;

            if (String.Compare(callCommandParameter.Text, remoteCommandParameter.Text) != 0)
                return false;

            if (String.Compare(callCommandParameter.Value, remoteCommandParameter.Value) != 0)
                return false;

            return true;
        }
    }
}
