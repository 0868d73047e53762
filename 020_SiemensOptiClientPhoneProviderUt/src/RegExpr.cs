/*
 * Supplies regular expressions as raw pattern strings for callers to compile.
 */
namespace Siemens.OptiClient.PhoneProviderUtils
{
    public class RegExpr
    {
        #region Constructor -----------------------------------

        public RegExpr()
        {
        }

        #endregion Constructor --------------------------------
        #region Methods ---------------------------------------

        public static string GetCanonical(bool bRestrictedToE164)
        {
            // With true, the pattern covers only a leading "+", digits and one bracketed or
            // space-delimited group. It is anchored at the start but not the end, so anything may
            // follow; for example, "+49 (89) 1234" matches.
            if (bRestrictedToE164)
            {
                return @"(^(\+[1-9][0-9]*([\ \(]|\ \()([0-9]*([\)\ ]|(\)\ )))))";
            }

            return @"(^(\+[1-9][0-9]*([\ \(]|\ \()([0-9]*([\)\ ]|(\)\ ))|-[0-9]*-))?[0]*?[1-9A-Za-z#* ][0-9\- A-Za-z#*/]*$)|(^\+[1-9][\w#*]*$)";
        }

        public static string Sip
        {
            get
            {
                return @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            }
        }
        #endregion Methods ------------------------------------
    } //end class RegExpr
} //end namespace PhoneProviderUtils
