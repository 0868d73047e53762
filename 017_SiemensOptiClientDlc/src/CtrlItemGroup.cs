using System;
using System.Windows.Forms;
using Siemens.OptiClient.Dlc.Utils;

namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// Item Group class to handle item-related functions on ctrl-layer of DLCs.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CtrlItemGroup
    {
        ///<summary>
        ///The trace wrapper.
        /// </summary>
        internal TraceWrapper m_tw;

        /// <summary>
        /// The utilities instance provides DLC-specific helper functions.
        /// </summary>
        protected Utilities m_dlcUtils;

        /// <summary>
        /// The item group contains the item list of the DLC.
        /// </summary>
        protected ItemGroup m_itemGroup;

        /// <summary>
        /// Method to check if all item-values of this DLC are valid.
        /// </summary>
        /// <returns>The value is true if all items of this DLC have valid values.</returns>
        public virtual bool AreItemsValid()
        {
            // Every base method throws, so a derived DLC has to override each one it is called
            // through; calling one that is not overridden fails at runtime with the concrete type
            // in the message.
            throw new InvalidOperationException("Method 'bool AreItemsValid()' is not implemented for class " + this.GetType().ToString());
        }

        /// <summary>
        /// Method to write a value from DLC to ClientFW transformer.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns>The value is true if successfully.</returns>
        public virtual bool SetItem(string item, string index, string value)
        {
            // The indexed overload is separate from the two-argument one, so overriding only one
            // of them leaves the other throwing.
            throw new InvalidOperationException("Method 'bool SetItem(String item, String index, String value)' is not implemented for class " + this.GetType().ToString());
        }

        /// <summary>
        /// Method to write a value from DLC to ClientFW transformer.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">The value.</param>
        /// <returns>The value is true if successfully.</returns>
        public virtual bool SetItem(string item, string value)
        {
             // The message names the method and the concrete class, so the trace shows which DLC
             // lacks the override.
             throw new InvalidOperationException("Method 'bool SetItem(String item, String value)' is not implemented for class " + this.GetType().ToString());
        }

        /// <summary>
        /// Method to write transformer values into DLC items.
        /// </summary>
        /// <param name="transformer">The transformer.</param>
        /// <returns>The value is true if successfully.</returns>
        public virtual bool WriteItems(XmlTransformer transformer)
        {
            // The transformer is passed by value even though the message text says "ref"; an
            // override gets the caller's reference and cannot replace it.
            throw new InvalidOperationException("Method 'bool WriteItems(ref XmlTransformer transformer)' is not implemented for class " + this.GetType().ToString());
        }

        /// <summary>
        /// Method to read DLC items and write them to transformer.
        /// </summary>
        /// <param name="transformer">The transformer.</param>
        /// <returns>The value is true if successfully.</returns>
        public virtual bool ReadItems(XmlTransformer transformer)
        {
            // This is the reverse of WriteItems: values flow from the DLC items into the
            // transformer.
            throw new InvalidOperationException("Method 'bool ReadItems(ref XmlTransformer transformer)' is not implemented for class " + this.GetType().ToString());
        }

        /// <summary>
        /// Protected, so only derived DLC classes can create an instance; m_tw, m_dlcUtils and
        /// m_itemGroup stay null until the derived class assigns them.
        /// </summary>
        protected CtrlItemGroup()
        {
        }


    }
}
