/*
 * Contract for setting named boolean command values, listing command ids and triggering a button
 * selector.
 */
using Siemens.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
    public interface ICommandValue
    {
        void SetCommandValue(string sName, bool bValue);
        List<string> CommandIds { get; }

        void ClickButtonSelector();
        void ClickButtonSelector(Form form);
    }
}
