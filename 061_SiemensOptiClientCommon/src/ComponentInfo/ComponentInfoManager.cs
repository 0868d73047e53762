using System;
using System.Collections;
using System.Collections.Generic;

using Siemens.Platform.Services;

using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Common.ComponentInfo
{
    /// <summary>
    /// Static registry of ComponentItems keyed by type name. It forwards each item's events to its
    /// own static events and keeps at most one report dialog open.
    /// </summary>
    public static class ComponentInfoManager
    {
        #region Private Member 

        /// <summary>
        /// Locked on itself in ComponentItems, RegisterComponent and UnregisterComponent.
        /// </summary>
        private static readonly Dictionary<string, ComponentItem> m_hashtableComponentItems = new Dictionary<string, ComponentItem>();
        private static ComponentInfoDialog m_componentinfodialog = null;

        #endregion

        #region Public Eventhandler & Funktionen

        /// <summary>
        /// Wird angestoßen sobald eine <see cref="ComponentItem"/> hinzugefügt oder entfernt wird.
        /// </summary>
        public static event EventHandler ComponentItemCountChanged;

        /// <summary>
        /// Wird angestoßen sobald die <see cref="ComponentState"/> der <see cref="ComponentItem"/>n verändert wird.
        /// </summary>
        public static event EventHandler ComponentItemStateChanged;

        /// <summary>
        /// Wird angestoßen sobald eine <see cref="InfoItem"/> hinzugefügt oder entfernt wird.
        /// </summary>
        public static event EventHandler InfoItemCountChanged;

        /// <summary>
        /// Wird angestoßen sobald die <see cref="InfoItem"/> der <see cref="ComponentItem"/>n verändert wird.
        /// </summary>
        public static event EventHandler InfoItemChanged;

        private static void InfoItem_Changed(object sender, EventArgs e)
        {
            OnInfoItemChanged(sender as InfoItem);
        }

        private static void ComponentItem_InfoItemCountChanged(object sender, EventArgs e)
        {
            OnInfoItemCountChanged(sender as ComponentItem);
        }

        private static void ComponentItem_StateChanged(object sender, EventArgs e)
        {
            OnComponentItemStateChanged(sender as ComponentItem);
        }

        /// <summary>
        /// The copy is taken under the lock so callers can iterate without holding it. Order
        /// follows the dictionary.
        /// </summary>
        public static ComponentItem[] ComponentItems
        {
            get
            {
                lock (m_hashtableComponentItems)
                {
                    ComponentItem[] arrComponentItems = new ComponentItem[m_hashtableComponentItems.Count];
                    m_hashtableComponentItems.Values.CopyTo(arrComponentItems, 0);
                    return arrComponentItems;
                }
            }
        }

        /// <summary>
        /// Liefert alle  von <see cref="IComponentInfo"/> melden Fehler <see cref="InfoItem"/>n.
        /// </summary>
        public static InfoItem[] Errors
        {
            // Collected from a snapshot. The result is an empty array when no component has
            // errors, and the dialog uses that to close itself when shown automatically.
            get
            {
                ArrayList alInfoItemError = new ArrayList();
                foreach (ComponentItem ci in ComponentItems)
                {
                    alInfoItemError.AddRange(ci.Errors);
                }
                InfoItem[] arrInfoItemErrors = new InfoItem[alInfoItemError.Count];
                alInfoItemError.CopyTo(arrInfoItemErrors);
                return arrInfoItemErrors;
            }
        }

        /// <summary>
        /// Liefert alle von <see cref="IComponentInfo"/> melden Warnung <see cref="InfoItem"/>n.
        /// </summary>
        public static InfoItem[] Warnings
        {
            get
            {
                ArrayList alInfoItemWarnings = new ArrayList();
                foreach (ComponentItem ci in ComponentItems)
                {
                    alInfoItemWarnings.AddRange(ci.Warnings);
                }
                InfoItem[] arrInfoItemWarnings = new InfoItem[alInfoItemWarnings.Count];
                alInfoItemWarnings.CopyTo(arrInfoItemWarnings);
                return arrInfoItemWarnings;
            }
        }

        /// <summary>
        /// Liefert alle von <see cref="IComponentInfo"/> melden <see cref="InfoItem"/>n.
        /// </summary>
        public static InfoItem[] InfoItems
        {
            get
            {
                ArrayList alInfoItemInfos = new ArrayList();
                foreach (ComponentItem ci in ComponentItems)
                {
                    alInfoItemInfos.AddRange(ci.Infos);
                }
                InfoItem[] arrInfoItemInfos = new InfoItem[alInfoItemInfos.Count];
                alInfoItemInfos.CopyTo(arrInfoItemInfos);
                return arrInfoItemInfos;
            }
        }

        /// <summary>
        /// Each raiser catches subscriber exceptions so a failing handler does not reach the
        /// component that raised the change. A throwing handler still stops the handlers after it
        /// in the invocation list. A ThreadAbortException is only traced, and the runtime rethrows
        /// it at the end of the catch.
        /// </summary>
        private static void OnComponentItemCountChanged()
        {
            if (ComponentItemCountChanged != null)
            {
                try
                {
                    // The sender is the ComponentInfoManager type, because there is no instance.
                    ComponentItemCountChanged(typeof(ComponentInfoManager), new EventArgs());
                }
                catch (System.Threading.ThreadAbortException threadabortexception)
                {
                    if (Trace.IsActive)
                    {
                        Trace.WriteLine("OnComponentItemCountChanged ThreadAbortException: " + threadabortexception.Message);
                    }
                }
                catch (Exception e)
                {
                    Failure.DoException(e, "");
                }
            }
        }

        private static void OnComponentItemStateChanged(ComponentItem componentitem)
        {
            if (ComponentItemStateChanged != null)
            {
                try
                {
                    ComponentItemStateChanged(componentitem, new EventArgs());
                }
                catch (System.Threading.ThreadAbortException threadabortexception)
                {
                    if (Trace.IsActive)
                    {
                        Trace.WriteLine("OnComponentItemStateChanged ThreadAbortException: " + threadabortexception.Message);
                    }
                }
                catch (Exception e)
                {
                    Failure.DoException(e, "");
                }
            }
        }

        private static void OnInfoItemCountChanged(ComponentItem componentitem)
        {
            if (InfoItemCountChanged != null)
            {
                try
                {
                    InfoItemCountChanged(componentitem, new EventArgs());
                }
                catch (System.Threading.ThreadAbortException threadabortexception)
                {
                    if (Trace.IsActive)
                    {
                        Trace.WriteLine("OnInfoItemCountChanged ThreadAbortException: " + threadabortexception.Message);
                    }
                }
                catch (Exception e)
                {
                    Failure.DoException(e, "");
                }
            }
        }

        private static void OnInfoItemChanged(InfoItem infoItem)
        {
            if (InfoItemChanged != null)
            {
                try
                {
                    InfoItemChanged(infoItem, new EventArgs());
                }
                catch (System.Threading.ThreadAbortException threadabortexception)
                {
                    if (Trace.IsActive)
                    {
                        Trace.WriteLine("OnInfoItemChanged ThreadAbortException: " + threadabortexception.Message);
                    }
                }
                catch (Exception e)
                {
                    Failure.DoException(e, "");
                }
            }
        }

        /// <summary>
        /// Zeigt den ÜbersichtsDialog an. In diesem Dialog werden alle von den <see cref="ComponentItem"/>n registrierten Informationen über den 
        /// gerade  bestehenden Status dargestellt.
        /// </summary>
        /// <param name="owner">Beinhaltet das ModalWindow  des <see cref="ComponentItem"/>
        /// sobald der ComponentInfoDialog undZ modal angezeigt wird.</param>
        /// <param name="eComponentStates">Bestimmt welche <see cref="ComponentItem"/> mit welche <see cref="ComponentState"/> 
        /// im ComponentInfoDialog dargestellt werden.</param>
        /// <param name="bIsAutomaticShown">Bestimmt ob der Dialog automatisch, z.B. nach dem Programmstart angezeigt wird.</param>
        public static void ShowInfoDialog(System.Windows.Forms.IWin32Window owner, ComponentStates eComponentStates, bool bIsAutomaticShown)
        {
            // Services are filtered to Warning and Error unless the other overload is used.
            ShowInfoDialog(owner, eComponentStates, ServiceInfoState.Warning | ServiceInfoState.Error, bIsAutomaticShown);
        }

        /// <summary>
        /// Zeigt den ÜbersichtsDialog an. In diesem Dialog werden alle von den <see cref="ComponentItem"/>n registrierten Informationen über den 
        /// gerade  bestehenden Status dargestellt.
        /// </summary>
        /// <param name="owner">Beinhaltet das ModalWindow  des <see cref="ComponentItem"/>
        /// sobald der ComponentInfoDialog undZ modal angezeigt wird.</param>
        /// <param name="eComponentStates">Bestimmt welche <see cref="ComponentItem"/> mit welche <see cref="ComponentState"/> 
        /// im ComponentInfoDialog dargestellt werden.</param>
        /// <param name="bIsAutomaticShown">Bestimmt ob der Dialog automatisch, z.B. nach dem Programmstart angezeigt wird.</param>
        public static void ShowInfoDialog(System.Windows.Forms.IWin32Window owner, ComponentStates eComponentStates, ServiceInfoState eServiceInfoState, bool bIsAutomaticShown)
        {
            // Only one dialog exists at a time. While it is open, new filter arguments are ignored
            // and the existing dialog is only brought to the front.
            if (m_componentinfodialog == null)
            {
                m_componentinfodialog = new ComponentInfoDialog(eComponentStates, eServiceInfoState, bIsAutomaticShown);
                m_componentinfodialog.Closed += new EventHandler(Componentinfodialog_Closed);
                m_componentinfodialog.ShowInTaskbar = true;
                m_componentinfodialog.Show();
            }
            System.Windows.Forms.Form OwnerForm = m_componentinfodialog.FindForm();
            if (OwnerForm != null)
            {
                WindowManager.BringFormToFront(OwnerForm);
            }
        }

        private static void Componentinfodialog_Closed(object sender, EventArgs e)
        {
            // Clearing the field lets the next ShowInfoDialog create a fresh dialog with the new
            // filters.
            m_componentinfodialog.Closed -= new EventHandler(Componentinfodialog_Closed);
            m_componentinfodialog = null;
        }

        public static bool IsDialogShown()
        {
            return m_componentinfodialog != null;
        }

        /// <summary>
        /// Registriert eine AnwendungsKomponente dessen Name <paramref name="sComponentName"/> und die Typinfo <paramref name="sTypeName"/> im
        /// ComponentInfoDialog dargestellt werden soll.
        /// </summary>
        /// <param name="sTypeName">Beinhaltet die Typinfo der Klasse.</param>
        /// <param name="sComponentName">Beinhaltet den Namen der AnwendungsKomponente.</param>
        public static ComponentItem RegisterComponent(string sTypeName, string sComponentName)
        {
            // A name that is already registered returns the existing item, and sComponentName from
            // this call is ignored. The check is repeated under the lock so the dictionary never
            // receives the same key twice.
            if (m_hashtableComponentItems.ContainsKey(sTypeName))
            {
                return m_hashtableComponentItems[sTypeName];
            }
            ComponentItem componentitem = null;
            bool bAdded = false;
            try
            {
                componentitem = new ComponentItem(sTypeName, sComponentName);
                lock (m_hashtableComponentItems)
                {
                    if (componentitem != null && !m_hashtableComponentItems.ContainsKey(sTypeName) && !m_hashtableComponentItems.ContainsValue(componentitem))
                    {
                        if (Trace.IsActive)
                        {
                            Trace.WriteLine("ComponentInfoManager.RegisterComponent: " + sTypeName);
                        }
                        componentitem.InfoItemChanged += new EventHandler(InfoItem_Changed);
                        componentitem.InfoItemCountChanged += new EventHandler(ComponentItem_InfoItemCountChanged);
                        componentitem.StateChanged += new EventHandler(ComponentItem_StateChanged);
                        m_hashtableComponentItems.Add(sTypeName, componentitem);
                        bAdded = true;
                    }
                }
                if (bAdded)
                {
                    OnComponentItemCountChanged();
                }
            }
            catch (Exception exception)
            {
                // After an exception, the item created so far is returned, which is null if its
                // constructor threw.
                Failure.DoException(exception, "");
            }
            return componentitem;
        }

        /// <summary>
        /// Entfernt eine AnwendungsKomponente dessen Typinfo registriert ist.
        /// </summary>
        /// <param name="sTypeName">Beinhaltet die Typinfo der AnwendungsKomponente.</param>
        public static void UnregisterComponent(string sTypeName)
        {
            // Unknown type names are ignored. The handlers are detached before removal so the
            // removed item no longer drives the manager events.
            bool bRemoved = false;
            lock (m_hashtableComponentItems)
            {
                if (m_hashtableComponentItems.ContainsKey(sTypeName))
                {
                    ComponentItem componentitem = m_hashtableComponentItems[sTypeName];
                    if (componentitem != null)
                    {
                        if (Trace.IsActive)
                        {
                            Trace.WriteLine("UnregisterComponent: " + sTypeName);
                        }
                        componentitem.InfoItemChanged -= new EventHandler(InfoItem_Changed);
                        componentitem.InfoItemCountChanged -= new EventHandler(ComponentItem_InfoItemCountChanged);
                        componentitem.StateChanged -= new EventHandler(ComponentItem_StateChanged);
                        m_hashtableComponentItems.Remove(sTypeName);
                        bRemoved = true;
                    }
                }
            }
            if (bRemoved)
            {
                OnComponentItemCountChanged();
            }
        }

        /// <summary>
        /// Entfernt eine AnwendungsKomponente dessen Typinfo von Typ <see cref="ComponentItem"/> ist.
        /// </summary>
        public static void UnregisterComponent(ComponentItem componentitem)
        {
            // A null argument is ignored. Removal goes by TypeName, so whatever item is registered
            // under that name is removed.
            if (componentitem != null)
            {
                UnregisterComponent(componentitem.TypeName);
            }
        }

        #endregion
    }
}
