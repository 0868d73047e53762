/*
 * Holds three settings, an enable flag, a URL and an interval, and fills the inherited name list
 * with their item names so IsItem can test a name against this group through one shared instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Siemens.OptiClient.Dlc
{
    [ComVisible(false)]
    class ItemGroupDcmp : ItemGroup
    {
        /// <summary>
        /// Created on the first IsItem call and reused by every later call.
        /// </summary>
        private static ItemGroupDcmp sm_itemChecker;

        public static bool IsItem(String item)
        {
            if (sm_itemChecker == null)
            {
                sm_itemChecker = new ItemGroupDcmp();
            }

            return sm_itemChecker.isGroupItem(item);
        }

        protected override void CreateItemList()
        {
            // Replaces any existing list with exactly the three ItemName values, in this order.
            m_itemList = new List<String>();
            m_itemList.Add(ItemName.DcmpEnable);
            m_itemList.Add(ItemName.DcmpUrl);
            m_itemList.Add(ItemName.DcmpInterval);
        }

        public struct ItemName
        {
            public const String DcmpEnable = "dcmp-enable";
            public const String DcmpUrl = "dcmp-url";
            public const String DcmpInterval = "dcmp-interval";
        }

        private bool m_dcmpEnable;
        public bool DcmpEnable
        {
            get { return m_dcmpEnable; }
            set { m_dcmpEnable = value; }
        }
        private string m_dcmpUrl;
        public string DcmpUrl
        {
            get { return m_dcmpUrl; }
            set { m_dcmpUrl = value; }
        }
        /// <summary>
        /// Starts at -1 rather than 0 until a value is set.
        /// </summary>
        private int m_dcmpInterval = -1;
        public int DcmpInterval
        {
            get { return m_dcmpInterval; }
            set { m_dcmpInterval = value; }
        }

        public ItemGroupDcmp()
        {
            // Builds the name list only when none is set yet.
            if (m_itemList == null)
                CreateItemList();
        }

        public override string ToString()
        {
            // A null URL prints as the word null, so a new instance gives dcmpEnable='False',
            // dcmpUrl='null', dcmpInterval='-1'.
            return string.Format("dcmpEnable='{0}', dcmpUrl='{1}', dcmpInterval='{2}'", DcmpEnable.ToString(), DcmpUrl == null ? "null" : DcmpUrl, DcmpInterval.ToString());
        }
    }
}
