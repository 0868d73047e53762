using System;
using Siemens.OptiClient.Forms;


namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>
    /// Represents a menu control.
    /// </summary>
	public class MenuControl 
	{
        /// <summary>
        /// Raised when <see cref="Text"/> property changed.
        /// </summary>
        public event System.EventHandler TextChanged;

        /// <summary>
        /// Occurs when the operation is invoked.
        /// </summary>
        public event EventHandler Invoked;


        /// <summary>
        /// Occurs when the operation is invoked.
        /// </summary>
        public event MenuControlEventHandler InvokedEx;

        /// <summary>
        /// Owned child collection, created once per menu control and never replaced.
        /// </summary>
        MenuControlCollection m_collectionMenuControls = new MenuControlCollection();
		string m_sText = "";
		bool m_bEnabled = true;
		string m_sId = "";
        object m_objTag;

        /// <summary>
        /// Occurs when <see cref="Checked"/> property changed.
        /// </summary>
        public event System.EventHandler CheckedChanged;


        /// <summary>
        /// Occurs when <see cref="Image"/> property changed.
        /// </summary>
        public event System.EventHandler ImageChanged;

        System.Drawing.Image m_image;


        /// <summary>
        /// Occurs when <see cref="Enabled"/> property changed.
        /// </summary>
        public event System.EventHandler EnabledChanged;

        bool m_bChecked;


        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        public MenuControl()
        {
        }

        /// <summary>
        /// Arbitrary object
        /// </summary>
        public Object Tag
        {
            set { m_objTag = value; }
            get { return m_objTag; }
        }

        /// <summary>
        /// Return the containing menu controls.
        /// </summary>
        public MenuControlCollection MenuControls
        {
            get { return m_collectionMenuControls; }
        }

        /// <summary>
		/// Represents the text of the menu control.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]        
		public string Text
		{
			set
			{
                // Equal text is ignored, so TextChanged fires only on a real change.
                if (m_sText == value) return;
				m_sText = value;

				OnTextChanged(new System.EventArgs());
			}
			get
			{
				return m_sText;
			}
		}

		/// <summary>
		/// Raises the <see cref="TextChanged" /> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnTextChanged(System.EventArgs e)
		{
			if (this.TextChanged != null)
				this.TextChanged(this, e);
		}

        /// <summary>
        /// Gets or sets a value indicating whether tha menu item is checked.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return m_bChecked;
            }
            set
            {
                if (m_bChecked == value) return;
                m_bChecked = value;
                this.OnCheckedChanged(new EventArgs());
            }
        }

		/// <summary>
		/// Raises the <see cref="CheckedChanged" /> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnCheckedChanged(System.EventArgs e)
		{
			if (CheckedChanged != null)
				CheckedChanged(this, e);
		}

        /// <summary>
        /// Gets or sets the image of the menu item.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image Image
        {
            get
            {
                return m_image;
            }
            set
            {
                // Unlike Text and Checked, ImageChanged fires even when the same image is assigned
                // again.
                this.m_image = value;
                this.OnImageChanged(new EventArgs());
            }
        }

		/// <summary>
		/// Raises the <see cref="ImageChanged" /> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnImageChanged(System.EventArgs e)
		{
			if (ImageChanged != null)
				ImageChanged(this, e);
		}

        
		/// <summary>
		/// Represents the state of the menu control.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute(true)]        
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
                if (m_bEnabled == value) return;
				m_bEnabled = value;
				if (EnabledChanged != null)
					EnabledChanged(this, new EventArgs());
			}
		}


		/// <summary>
		/// Represents the identifier of the menu control to be distributed.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]   
		public string Id
		{
			get
			{				
				return m_sId;
			}
			set
			{
				// No event is raised for Id changes.
				if (m_sId == value) return;
				m_sId = value;
			}
		}

        /// <summary>
        /// Invoke the operation.
        /// </summary>
		public virtual void Invoke()
		{
			// Raises only Invoked. InvokedEx is raised only by the overload taking a target form.
			OnInvoked(new EventArgs());
		}

        /// <summary>
        /// Invoke the operation.
        /// </summary>
		public virtual void Invoke (TargetForm targetForm)
		{
			// The argument type selects the MenuControlEventArgs overload of OnInvoked, so only
			// InvokedEx fires.
			this.OnInvoked(new MenuControlEventArgs(this, targetForm));
		}

		/// <summary>
		/// Raises the <see cref="Invoked" /> event. 
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnInvoked(EventArgs e)
		{
			if (Invoked != null)
				Invoked(this, e);
		}

		/// <summary>
		/// Raises the <see cref="InvokedEx" /> event. 
		/// </summary>
		/// <param name="e">A <see cref="MenuControlEventArgs" /> that contains the event data.</param>
		protected virtual void OnInvoked(MenuControlEventArgs e)
		{
			if (InvokedEx != null)
                InvokedEx(this, e);
		}
	}
}
