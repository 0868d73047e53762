/*
 * Carries the outcome of an operation as event data: a success flag, an optional exception, and
 * problem and solution texts. Constructors set the first state, derived classes can reset it later
 * through the protected ChangeTo overloads, and ToString builds a one-line summary from the
 * current state.
 */
using System;


namespace Siemens.Runtime
{

    public class ResultArgs : EventArgs
    {

    public ResultArgs()
    {
    }

    /// <summary>
    /// Only this constructor and ChangeTo can set the success flag; every other constructor leaves
    /// it false.
    /// </summary>
    public ResultArgs(bool bSuccesful)
    {
        m_bSuccessful  = bSuccesful;
    }

    /// <summary>
    /// A null exception gives an empty problem text, so Message is read only when an exception
    /// exists.
    /// </summary>
    public ResultArgs(Exception exception)
    :   this(exception, exception == null ? "" : exception.Message)
    {
    }

    public ResultArgs(Exception exception, string sProblemText)
    :   this(exception, sProblemText, "")
    {
    }

    public ResultArgs(string sProblemText)
    :   this(null, sProblemText, "")
    {
    }

    public ResultArgs(string sProblemText, string sSolutionText)
    :   this(null, sProblemText, sSolutionText)
    {
    }

    /// <summary>
    /// Texts are stored exactly as passed, so a null stays null here, while ChangeTo turns an empty
    /// solution text into "".
    /// </summary>
    public ResultArgs(Exception exception, string sProblemText, string sSolutionText)
    {
        m_exception     = exception;

        m_sProblemText  = sProblemText;
        m_sSolutionText = sSolutionText;
    }

    public bool Successful
    {
        get
        {
            return m_bSuccessful;
        }
    }

    public Exception Exception
    {
        get
        {
            return m_exception;
        }
    }

    public string ProblemText
    {
        get
        {
            return m_sProblemText;
        }
    }

    public string SolutionText
    {
        get
        {
            return m_sSolutionText;
        }
    }


    protected void ChangeTo(Exception exception, string sProblemText, string sSolutionText)
    {
        // Success is derived rather than passed: for example, (null, "", null) gives true, while
        // (null, "Disk full", "") gives false.
        m_bSuccessful   = exception == null  &&  string.IsNullOrEmpty(sProblemText)  &&  string.IsNullOrEmpty(sSolutionText);
        m_exception     = exception;

        // An empty problem text falls back to the exception message, or to "" when there is no
        // exception.
        if (string.IsNullOrEmpty(sProblemText))
        {
            if (m_exception == null)
            {
                m_sProblemText  = "";
            }
            else
            {
                m_sProblemText  = m_exception.Message;
            }
        }
        else
        {
            m_sProblemText  = sProblemText;
        }

        m_sSolutionText = string.IsNullOrEmpty(sSolutionText) ? "" : sSolutionText;
    }

    protected void ChangeTo(bool bSuccessful)
    {
        m_exception     = null;

        m_sProblemText  = "";
        m_sSolutionText = "";

        m_bSuccessful   = bSuccessful;
    }

    public override string ToString()
    {
        if (m_bSuccessful) return "Successful";
        
        var sb  = new System.Text.StringBuilder("Unsuccessful");

        if (m_exception != null)
        {
            sb.Append(" - ");
            sb.Append(m_exception.GetType().ToString());
            sb.Append("=");
            sb.Append(m_exception.Message);
        }

        if (!string.IsNullOrEmpty(m_sProblemText))
        {
            sb.Append(" - ProblemText = '");
            sb.Append(m_sProblemText);
            sb.Append("'");

            // A solution text is printed only together with a problem text.
            if (!string.IsNullOrEmpty(m_sSolutionText))
            {
                sb.Append(" - SolutionText = '");
                sb.Append(m_sSolutionText);
                sb.Append("'");
            }
        }

        return sb.ToString();
    }   // ToString

    private bool        m_bSuccessful   = false;
    private Exception   m_exception     = null;
    private string      m_sProblemText  = "";
    private string      m_sSolutionText = "";
    } // class ResultArgs

}
