/*
 * Checks that enumerating an InfoItemTable yields exactly the two items that its Add calls
 * returned.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Common.ComponentInfo;
using Xunit;

namespace Siemens.OptiClient.Plugins.Tests
{
    public class InfoItemTableTests
    {
        [Fact]
        public void EnumeratingTheTableYieldsItsInfoItems()
        {
            InfoItemTable table = new InfoItemTable();
            InfoItem tapi = table.Add("tapi", ComponentStates.Error, "Not reached");
            InfoItem engine = table.Add("evrovik", ComponentStates.Ok, "Logged on");

            List<InfoItem> items = new List<InfoItem>();
            foreach (InfoItem item in table)
            {
                items.Add(item);
            }

            // The count together with both Contains checks proves that each item appears once,
            // without fixing their order.
            Assert.Equal(2, items.Count);
            Assert.Contains(tapi, items);
            Assert.Contains(engine, items);
        }
    }
}
