/*
 * Wraps a remote CommandParameter as a CallCommandParameter. Id and Text go through the base
 * constructor, and Value is copied afterwards. A null remote parameter gives empty Id and Text and
 * leaves Value at the base default. Equality with a remote CommandParameter compares Id, Text and
 * Value, while the hash uses only Id and Text.
 */
using System;
using System.Text;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    internal class VirtualCallCommandParameter : CallCommandParameter
    {

        public VirtualCallCommandParameter(Siemens.OptiClient.RemoteControlObjects.CommandParameter remoteCommandParameter)
            : base(remoteCommandParameter == null ? string.Empty : remoteCommandParameter.Id, remoteCommandParameter == null ? string.Empty : remoteCommandParameter.Text)
        {
            if (remoteCommandParameter != null)
                this.Value = remoteCommandParameter.Value;
        }

        public override int GetHashCode()
        {
            // Id's hash is rotated before the XOR, so an equal Id and Text do not cancel to zero
            // as a plain h ^ h would. Value is left out of the hash.
            return ShiftAndWrap(Id.GetHashCode(), 2) ^ Text.GetHashCode();
        }

        /// <summary>
        /// Rotates left with wrap-around, for example 0xC0000001 by 2 gives 0x00000004 | 0x3 =
        /// 0x00000007. With positions 0, C# masks the shift by 32 to 0, so the value comes back
        /// unchanged.
        /// </summary>
        private int ShiftAndWrap(int value, int positions)
        {
            positions = positions & 0x1F;

            // Save the existing bit pattern, but interpret it as an unsigned integer. 
            uint number = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            // Preserve the bits to be discarded. 
            uint wrapped = number >> (32 - positions);
            // Shift and wrap the discarded bits. 
            return BitConverter.ToInt32(BitConverter.GetBytes((number << positions) | wrapped), 0);
        }

        public override bool Equals(object obj)
        {
            // Only a remote CommandParameter is compared field by field, and any other object
            // falls back to base.Equals.
            OptiClient.RemoteControlObjects.CommandParameter parameter = obj as OptiClient.RemoteControlObjects.CommandParameter;
            if (parameter != null)
                return CompareTo(parameter);

            return base.Equals(obj);
        }

        private bool CompareTo(OptiClient.RemoteControlObjects.CommandParameter parameter)
        {
            if (parameter == null)
            {
                return false;
            }

            // String.Compare treats two nulls as equal and a null against a string as unequal, and
            // it compares by the current culture.
            if (String.Compare(this.Id, parameter.Id) != 0)
            {
                return false;
            }

            if (String.Compare(this.Text, parameter.Text) != 0)
            {
                return false;
            }

            if (String.Compare(this.Value, parameter.Value) != 0)
            {
                return false;
            }

            return true;
        }
    }
}
