namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Send Function Key Send-Event Argument Type
    /// </summary>
    public class SendFunctionKeyInfo
    {
        private int m_iModuleNumber;
        private int m_iKeyAddress;
        private EvrovikClient.KeyState m_eKeyState;

        /// <summary>
        /// Module number and key address are kept as raw integers, with no mapping to column and
        /// row.
        /// </summary>
        public SendFunctionKeyInfo(int iModuleNumber, int iKeyAddress, EvrovikClient.KeyState eKeyState)
        {
            m_iModuleNumber = iModuleNumber;
            m_iKeyAddress = iKeyAddress;
            m_eKeyState = eKeyState;
        }

        /// <summary>
        /// Returns the key data as received from the local OptiPoints keypad module number
        /// </summary>
        public int ModuleNumber { get { return m_iModuleNumber; } }

        /// <summary>
        /// Returns the key data key address
        /// </summary>
        public int KeyAdress { get { return m_iKeyAddress; } }

        /// <summary>
        /// Returns the KeyStateOn or KeyStateOff
        /// </summary>
        public EvrovikClient.KeyState KeyState { get { return m_eKeyState; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The key address is printed with the spelling KeyAddress, which is not the same as
            // the property name.
            return "SendFunctionKeyInfo - ModuleNumber = " + m_iModuleNumber.ToString() + " - KeyAddress = " + m_iKeyAddress.ToString() + " - eKeyState = " + m_eKeyState.ToString();
        }
    }
}
