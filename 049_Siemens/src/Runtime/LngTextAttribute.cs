using System;

namespace Siemens.Runtime
{
    /// <summary>
    /// Controls the behavior of the LngService for classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LngTextAttribute : Attribute
    {
        private bool m_bUseName;
        private string m_sName = "";
        private bool m_bTranslate = true;

        /// <summary>
        /// Creates a new LngTextAttribute initialized with the specified name.
        /// </summary>
        /// <param name="sName">Name of the LNG entry.</param>
        public LngTextAttribute(string sName)
        {
            m_sName = sName;
            // Only this constructor sets UseName. The other constructors leave the name empty and
            // UseName false.
            m_bUseName = true;
        }

        /// <summary>
        /// Creates a new LngTextAttribute.
        /// </summary>
        /// <param name="bTranslate">True to translate.</param>
        public LngTextAttribute(bool bTranslate)
        {
            m_bTranslate = bTranslate;
        }

        /// <summary>
        /// Creates a new LngTextAttribute.
        /// </summary>
        public LngTextAttribute()
        {
        }

        /// <summary>
        /// Gets the name of the LNG entry.
        /// </summary>
        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        /// <summary>
        /// Gets whether to translate.
        /// </summary>
        public bool Translate
        {
            get
            {
                return m_bTranslate;
            }
        }

        /// <summary>
        /// Gets whether to use the name in LngService.WordRegistry().
        /// </summary>
        public bool UseName
        {
            get
            {
                return m_bUseName;
            }
        }
    }
}
