namespace Siemens.OptiClient.CredentialsService
{
    /// <summary>
    /// Credentials are fixed by derived types; outside code can only read them.
    /// </summary>
    public abstract class LoginParameter
    {
        private string m_sUserId;
        private string m_sPassword;

        /// <summary>
        /// Leaves UserId and Password null until a derived type sets them through the protected
        /// setters.
        /// </summary>
        protected LoginParameter()
        {

        }

        protected LoginParameter(string UserId, string Password)
        {
            m_sUserId = UserId;
            m_sPassword = Password;
        }

        /// <summary>
        /// Returns the UserId used for the login.
        /// </summary>
        public string UserId
        {
            get { return m_sUserId; }
            protected set { m_sUserId = value; }
        }

        /// <summary>
        /// Returns the Password used for the login.
        /// </summary>
        public string Password
        {
            get { return m_sPassword; }
            protected set { m_sPassword = value; }
        }
    }
}
