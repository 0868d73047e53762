namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the  Set Local Time Send-Event Argument Type
    /// </summary>
    public class SetLocalTimeChangedInfo
    {
        /// <summary>
        /// Hour, minute and second are stored as given, with no check against clock ranges.
        /// </summary>
        private int m_iHour;
        private int m_iMinute;
        private int m_iSecond;
        private int m_iTicks;
        private EvrovikClient.TimerMode m_eTimerMode;

        /// <summary>
        /// The timer mode comes before ticks in the parameter list, which is not the same order as
        /// the fields.
        /// </summary>
        public SetLocalTimeChangedInfo(int iHour, int iMinute, int iSecond, EvrovikClient.TimerMode eTimerMode, int iTicks)
        {
            m_iHour = iHour;
            m_iMinute = iMinute;
            m_iSecond = iSecond;
            m_eTimerMode = eTimerMode;
            // Ticks are stored with no unit conversion.
            m_iTicks = iTicks;
        }

        /// <summary>
        /// Returns the Timer mode to be changed
        /// </summary>
        public EvrovikClient.TimerMode TimerMode { get { return m_eTimerMode; } }

        /// <summary>
        /// Returns the new time hour to be disaplyed on the D800/D400 Telephone
        /// </summary>
        public int Hour { get { return m_iHour; } }

        /// <summary>
        /// Returns the new time minute to be disaplyed on the D800/D400 Telephone
        /// </summary>
        public int Minute { get { return m_iMinute; } }

        /// <summary>
        /// Returns the new time second to be disaplyed on the D800/D400 Telephone
        /// </summary>
        public int Second { get { return m_iSecond; } }

        /// <summary>
        /// Returns the new timer in ticks  to be disaplyed on the D800/D400 Telephone
        /// </summary>
        public int Ticks { get { return m_iTicks; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Ticks are left out of this string, so two timer updates that differ only in ticks
            // log the same.
            return "SetLocalTimeChangedInfo" + " - Hour = " + m_iHour.ToString() + " - Minute = " + m_iMinute.ToString() + " - Second = " + m_iSecond.ToString() + " - TimerMode = " + this.TimerMode.ToString();
        }
    }
}
