using System;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// The parameters a service provider works with. Besides its own members it carries attached
    /// parameters: sections of any type that the provider or its engines look up by type.
    /// </summary>
    public class Parameter
    {
        private List<object> _attachedParameters = new List<object>();

        /// <summary>
        /// Attaches a section; one attached earlier of the same type is replaced, so attaching a
        /// section again after changing it keeps one copy.
        /// </summary>
        public void AddAttachedParameter(object parameter)
        {
            if (parameter == null)
                return;

            _attachedParameters.RemoveAll(delegate(object item) { return item.GetType() == parameter.GetType(); });
            _attachedParameters.Add(parameter);
        }

        /// <summary>
        /// The attached section of the given type (or derived from it), null when none is attached.
        /// </summary>
        public T GetAttachedParameter<T>() where T : class
        {
            foreach (object item in _attachedParameters)
            {
                T result = item as T;
                if (result != null)
                    return result;
            }
            return null;
        }
    }
}
