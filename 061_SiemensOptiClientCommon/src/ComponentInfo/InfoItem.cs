/*
 * Holds one status entry (id, state, main text and additional text) and raises events when
 * ChangeTo alters it, while InfoItemComparer orders such entries by state. Callers change an item
 * through ChangeTo and its shorter overloads. These compare each new value with the stored one and
 * raise StateChanged, then Changed, so subscribers such as the item's display control can refresh.
 * Exceptions thrown by handlers are caught and reported through the diagnostics Failure class
 * rather than passed back to the caller of ChangeTo. ToString gives a one-line trace form and
 * ToText a multi-line display form.
 */
using System;
using System.Collections;
using System.Text;

using Siemens.Diagnostics;

namespace Siemens.OptiClient.Common.ComponentInfo {
    /// <summary>
    /// Class to encapsulate ComponentInfo stuff
    /// </summary>	
    public class InfoItem {		
        // Data



        // Object to lock for thread safety;
        private object m_LockObject = new object();

        // Events

        public event System.EventHandler Changed;
        /// <summary>
        /// Raised only when ChangeTo stores a different state, and within that call it is raised
        /// before Changed.
        /// </summary>
        public event System.EventHandler StateChanged;

		
        // Constructor

        public InfoItem( string sId, ComponentStates eComponentState, string sText, string sAdditionalText ) {
            // Values are stored as given; unlike ChangeTo, the constructor does not turn null
            // texts into empty strings.
            m_sId = sId;
            m_eComponentState = eComponentState;
            m_sText = sText;
            m_sAdditionalText = sAdditionalText;
        }
		
        // Properties
        private ComponentStates m_eComponentState = ComponentStates.Ok;
        /// <summary>
        /// Get the state assigned to the item
        /// </summary>
        public ComponentStates State {
            get {
                return m_eComponentState;
            }
        }
        private string m_sId = "";
        /// <summary>
        /// Get Id assigned to the item
        /// </summary>
        public string Id {
            get {
                return m_sId;
            }
        }
        private string m_sText = "";
        /// <summary>
        /// Get Text assigned to the item
        /// </summary>
        public string Text {
            get {
                return m_sText;
            }
        }
        private string m_sAdditionalText = "";
        /// <summary>
        /// Get additional Text assigned to the item
        /// </summary>
        public string AdditionalText {
            get {
                return m_sAdditionalText;
            }
        }

        /// <summary>
        /// Change the infoitem
        /// </summary>
        public void ChangeTo( ComponentStates eState, string sText, string sAdditonalText ) {
            // Each differing field is written and marks the item changed, yet Changed fires at
            // most once per call however many fields differ.
            bool bChanged = false;
            // Null texts become empty strings first, so passing null or an empty string has the
            // same effect and the comparisons below never see null.
            if (sText == null) sText = "";
            if (sAdditonalText == null) sAdditonalText = "";
			
            if (m_sText != sText ) {
                m_sText = sText;
                bChanged = true;
            }

            if (m_sAdditionalText != sAdditonalText) {
                m_sAdditionalText = sAdditonalText;
                bChanged = true;
            }
					
            // Example: an Ok item set to Warning with unchanged texts raises StateChanged here and
            // then Changed below; a call with identical values raises nothing.
            if (m_eComponentState != eState) {
                m_eComponentState = eState;
                bChanged = true;
                OnStateChanged();
            }
			
            if (bChanged) {
                OnChanged();
            }
			
        }
        /// <summary>
        /// Change the infoitem
        /// </summary>
        public void ChangeTo( ComponentStates eState, string sText ) {
            // Passes an empty additional text, so this overload clears any existing additional
            // text rather than keeping it.
            ChangeTo( eState, sText, "" );
        }
        /// <summary>
        /// Change the infoitem
        /// </summary>
        public void ChangeTo( ComponentStates eState ) {
            // Both texts become empty, so this overload clears the text and the additional text as
            // well as setting the state.
            ChangeTo( eState, "", "" );
        }
		
        public override string ToString()
        {
            return "InfoItem - Id = '" + m_sId + "' - State = " + this.State.ToString() + " - Text = '" + this.Text + "' - AdditionalInfo = '" + this.AdditionalText + "'";
        }
		
        /// <summary>
        /// Builds a header line of the form &lt;Id:State&gt;, e.g. &lt;X:Warning&gt; for id X in
        /// state Warning, then the text and the additional text on separate lines using the
        /// platform newline.
        /// </summary>
        public string ToText() {
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("<");
            oStringBuilder.Append(m_sId);
            oStringBuilder.Append(":");
            oStringBuilder.Append(m_eComponentState.ToString());
            oStringBuilder.Append(">");
            oStringBuilder.Append(System.Environment.NewLine);
            oStringBuilder.Append(this.m_sText);
            oStringBuilder.Append(System.Environment.NewLine);
            oStringBuilder.Append(this.m_sAdditionalText);
            return oStringBuilder.ToString();
        }
		
        #region Event handling methods.

        /// <summary>
        /// This method calls the delegates.
        /// </summary>
        private void OnChanged() {
            // The trace line is written before any handler runs, so it records the new values even
            // if a handler then fails.
            if (Siemens.Diagnostics.Trace.Active) {
                Siemens.Diagnostics.Trace.WriteLine("InfoItem.Changed - " + this.ToString());
            }
							
            // An exception from any handler is caught here, so ChangeTo completes and nothing
            // reaches its caller; a thread abort is only traced, not reported.
            if ( this.Changed != null ) {
                try {
                    Changed.Invoke(this, new EventArgs());
                } catch( System.Threading.ThreadAbortException) {
                    if (Siemens.Diagnostics.Trace.Active) {
                        Siemens.Diagnostics.Trace.WriteLine("InfoItem.Changed - ThreadAbortException");
                    }
                } catch( System.Exception ex ) {
                    Siemens.Diagnostics.Failure.DoException( ex );
                }
            }
        }
		
        /// <summary>
        /// This method calls the delegates.
        /// </summary>
        private void OnStateChanged() {
            if (Siemens.Diagnostics.Trace.Active) {
                Siemens.Diagnostics.Trace.WriteLine("InfoItem.StateChanged - " + this.ToString());
            }
			
            // Unlike OnChanged, every exception, a thread abort included, goes to
            // Failure.DoException.
            if ( this.StateChanged != null ) {
                try {
                    StateChanged.Invoke(this, new EventArgs());
                } catch( System.Exception ex ) {
                    Siemens.Diagnostics.Failure.DoException( ex );
                }
            }
        }

        #endregion

        #region internal methods - should not be used in plugins
        /// <summary>
        /// Replaces the id without raising Changed or StateChanged; being internal, it can be
        /// called only from within this assembly.
        /// </summary>
        internal void SetId( string id ) {
            m_sId = id;
        }

        #endregion
    }

    class InfoItemComparer : IComparer {
        // Methods
            internal InfoItemComparer() {
        }

        /// <summary>
        /// Sorts by descending state value: an item whose State is greater comes first (returns
        /// -1). Equal states, and any argument that is null or not an InfoItem, compare as 0.
        /// </summary>
        public int Compare(Object x, Object y) {
            int iReturn = 0;
            InfoItem a = x as InfoItem;
            InfoItem b = y as InfoItem;
            if (a == null || b == null) return 0;
            if (a.State < b.State) iReturn = 1;
            if (a.State > b.State) iReturn = -1;
            if (a.State == b.State) iReturn = 0;
            return iReturn;
        }

    }
}
