namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Send Menu Key Send-Event Argument Type
    /// </summary>
    public class SendMenuKeyInfo
    {
        /// <summary>
        /// The field has the i prefix but holds a MenuKey enum, not an int.
        /// </summary>
        private EvrovikClient.MenuKey m_iKeyNumber;
        
        public SendMenuKeyInfo(EvrovikClient.MenuKey iKeyNumber)
        {
            // The key is passed on unchanged, with no check of its range.
            m_iKeyNumber = iKeyNumber;
        }

        /// <summary>
        /// Returns the key number 0= Softkey 1 1= Softkey 2 2= Softkey 3 3= Softkey 4 4= cancel 5= Softkey 5 6= Function key range so far not being used
        /// </summary>
        public EvrovikClient.MenuKey KeyNumber { get { return m_iKeyNumber; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The key prints by its enum name.
            return "SendMenuKeyInfo - KeyNumber = " + m_iKeyNumber.ToString();
        }
    }
}
