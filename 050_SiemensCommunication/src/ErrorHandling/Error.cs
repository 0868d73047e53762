namespace Siemens.Communication.ErrorHandling
{
    /// <summary>
    /// What went wrong in a provider, how bad it is and what should be done about it.
    /// </summary>
    public class Error
    {
        private ErrorLevel _level;
        private ErrorTreatments _treatments;
        private string _text;

        public Error(ErrorLevel level, ErrorTreatments treatments, string text)
        {
            _level = level;
            _treatments = treatments;
            _text = text;
        }

        public ErrorLevel Level
        {
            get { return _level; }
        }

        public ErrorTreatments Treatments
        {
            get { return _treatments; }
        }

        public string Text
        {
            get { return _text; }
        }

        public override string ToString()
        {
            return _level + ": " + _text;
        }
    }
}
