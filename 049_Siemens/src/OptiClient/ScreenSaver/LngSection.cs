/*
 * Two small types: ByPassNumber pairs a description with a number and shows both as "description:
 * number", and LngSectionAttribute marks a class with a Recursive flag that it stores and returns
 * unchanged.
 */
using System;

namespace Siemens.OptiClient.ScreenSaver {
    public class ByPassNumber {
        private string m_sDescription = "";
        private string m_sNumber = "";

        public ByPassNumber(string sDescription, string sNumber) {
            m_sDescription = sDescription;
            m_sNumber = sNumber;
        }
        public string Description {
            get {
                return m_sDescription;
            }
        }
        public string Number {
            get {
                return m_sNumber;
            }
        }

        public override string ToString() {
            // Example: description "Service" and number "123" give "Service: 123".
            return m_sDescription + ": " + m_sNumber;
        }
    }
}
namespace Siemens.Runtime {
    [AttributeUsage(AttributeTargets.Class)]
    public class LngSectionAttribute : Attribute {
        private bool m_bRecursive;

        public LngSectionAttribute(bool bRecursive) {
            m_bRecursive = bRecursive;
        }
        public bool Recursive {
            get {
                return m_bRecursive;
            }
        }
    }
}
