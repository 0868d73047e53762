/*
 * Abstract plugin base that can offer services and carries a Lin string. GetServices yields
 * nothing unless overridden. Lin starts empty and can be changed only by derived classes, or by
 * code in the same assembly through the internal field.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins.Providers
{
    public abstract class Provider : Plugin
    {
        internal string m_sLin = "";

        public Provider(Parameter param)
            : base(param)
        {
        }


        public virtual IEnumerable<Service> GetServices()
        {
            yield break;
        }

        public string Lin
        {
            get
            {
                return m_sLin;
            }
            protected set
            {
                m_sLin = value;
            }
        }
    }
}
