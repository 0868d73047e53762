/*
 * Draws a custom button. Each state is painted into an off-screen bitmap that is shown as
 * BackgroundImage, rounded ends come from a clipping Region, and an optional drop-down menu opens
 * from an arrow strip on the right. Setters and the mouse, key and focus handlers change flags,
 * then call ChangeButtonImage, which picks a ButtonGraphStates value and paints it through
 * DrawButtonBitmap, DrawButtonImage and DrawArrow. Colours come from tables indexed by background
 * type, state and gradient end, and are reloaded when the schema raises Changed. Under the Windows
 * window style a docked standard button takes over the painting, and its events are passed to the
 * base Control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using Siemens.Runtime;
using String = System.String;

namespace Siemens.OptiClient.Forms
{
    /// <summary>
    /// Implements IButtonControl so a form can use it as its accept or cancel button. NotifyDefault
    /// switches the Selected look on and off. PerformClick goes through OnClick, so it is silenced
    /// while m_bFireClick is false.
    /// </summary>
    [LngText]
    public class Button : Control, IButtonControl
    {
        #region MatrixColor
        /// <summary>
        /// Identity 5x5 colour matrix. Wrapped in colorMatrix and set on imageAttr in the
        /// constructor, it maps each RGBA component to itself.
        /// </summary>
        private float[][] matrixItems = {new float[] {1f, 0f, 0f, 0f, 0f},
				new float[] {0f, 1f, 0f, 0f, 0f},
				new float[] {0f, 0f, 1f, 0f, 0f},
				new float[] {0f, 0f, 0f, 1f, 0f},
				new float[] {0f, 0f, 0f, 0f, 1f}};
        private ColorMatrix colorMatrix;
        /// <summary>
        /// Created in the constructor and disposed in Dispose(true).
        /// </summary>
        private ImageAttributes imageAttr;
        #endregion

        #region fields
        // bitmaps to hold the different states
        private Bitmap m_bmpButtonDisabled = null;
        private Bitmap m_bmpButtonTempPressed = null;
        private Bitmap m_bmpButtonPermPressed = null;
        private Bitmap m_bmpButtonMouseOver = null;
        private Bitmap m_bmpButtonSelected = null;
        private Bitmap m_bmpButtonNormal = null;
        /// <summary>
        /// Bitmap of the current state. DrawButtonBitmap disposes and recreates it on every state
        /// change, and the BackgroundImage setter stores a clone of it, so this instance stays
        /// owned by this field.
        /// </summary>
        private Bitmap m_bmpToDraw = null;

        private Container components = null;

        // vertical border lines colors
        private Color[,,] colorVerticalBorder = new Color[System.Enum.GetValues(typeof(ButtonBackgroundTypes)).Length,
													System.Enum.GetValues(typeof(ButtonGraphStates)).Length,
													System.Enum.GetValues(typeof(GradientRanges)).Length];
        // background colors
        private Color[,,] colorBackground = new Color[System.Enum.GetValues(typeof(ButtonBackgroundTypes)).Length,
													System.Enum.GetValues(typeof(ButtonGraphStates)).Length,
													System.Enum.GetValues(typeof(GradientRanges)).Length];
        /// <summary>
        /// Enabled text colour. It is also used for the drop-down arrow when no arrow colour is
        /// set, and ColorScheme_Changed reloads it from the schema.
        /// </summary>
        private Color m_ForeColor = OptiClientSchema.ButtonForeColorEnabled;
        private Color m_ForeColorDisabled = OptiClientSchema.ButtonForeColorDisabled;

        /// <summary>
        /// True selects the PermPressed look, or PermPressedMouseOver while hovered (see
        /// ChangeButtonImage).
        /// </summary>
        private bool m_bChecked = false;
        /// <summary>
        /// Set by the GotFocus and LostFocus handlers. DrawButtonImage draws the dotted focus frame
        /// only while it is true.
        /// </summary>
        private bool m_bFocus = false;

        /// <summary>
        /// Private clone of the value given to BackImage. DrawButtonImage clones it again for each
        /// paint, so MakeTransparent never changes this copy.
        /// </summary>
        private Bitmap m_bmpBackImage;
        /// <summary>
        /// True while ImageAnimator is animating m_bmpBackImage. It also makes DrawButtonImage skip
        /// MakeTransparent and lets AnimatedImageFrameChanged redraw.
        /// </summary>
        private bool m_bBackImageAnimated = false;
        private DateTime lastFrameTime = DateTime.Now;
        /// <summary>
        /// Pixels of this colour in a non-animated back image are made transparent when drawn, and
        /// also in the copy given to the standard button.
        /// </summary>
        private Color m_BackImageTransparentColor = Color.Magenta;

        /// <summary>
        /// Set only by NotifyDefault. Together with TabStop and a non-menu background it selects
        /// the Selected state, and it adds the white bottom line in DrawButtonImage.
        /// </summary>
        private bool m_IsDefault;
        private DialogResult m_DialogResult;

        private MouseButtons m_MouseDownButton;
        /// <summary>
        /// Hover flag. It is set on enter or on the first move and cleared on leave;
        /// ChangeButtonImage checks it after the disabled and pressed cases.
        /// </summary>
        private bool m_bMouseOver = false;
        /// <summary>
        /// Pressed flag. It is set by a press outside the arrow strip and cleared on mouse up or
        /// leave, so moving off the button drops the pressed look.
        /// </summary>
        private bool m_bMouseDown = false;
        /// <summary>
        /// Set by any KeyDown and cleared by every KeyUp. Button_KeyUp clicks only while it is set,
        /// so a Space or Enter release whose press went to another control does nothing here.
        /// </summary>
        private bool m_bKeyDown = false;
        /// <summary>
        /// Cleared by a right-button press and set again in OnMouseUp. While it is false, OnClick
        /// does not raise Click.
        /// </summary>
        private bool m_bFireClick = true;


        private ButtonBackgroundTypes m_eBackgroundType;
        private ButtonRoundedCornerModes m_eRoundedCornerMode;

        private ContentAlignment m_TextAlign = ContentAlignment.MiddleCenter;
        private ContentAlignment m_ImageAlign = ContentAlignment.MiddleCenter;

        /// <summary>
        /// Point where the left button went down, in client coordinates. OnMouseMove measures the
        /// drag distance from here, and OnMouseUp resets it to Point.Empty.
        /// </summary>
        private Point m_MouseLeftDownPos = Point.Empty;
        /// <summary>
        /// Distance on either axis that a left-button move must reach before DragStart is raised.
        /// It starts at the system drag size.
        /// </summary>
        private Size m_DragSize = SystemInformation.DragSize;

        /// <summary>
        /// Clamped to 0..1 by RoundedRatio. The width of each rounded end is ratio * (Width -
        /// Height) + Height: for an 80 x 24 button, 0 gives 24 (a semicircle), 0.75 gives 66 and 1
        /// gives 80.
        /// </summary>
        private float m_fRoundedRatio = 0.75f;

        private EventHandler mPopupEventHandler;
        private EventHandler mToolTipTextChanged;
        private EventHandler mDragStartEventHandler;
        private EventHandler mBackImageChanged;


        // This Flag indicate if the downbar (and the expand menu button) must be drawn.
        private bool m_bWithDownBar = false;

        // Thsi is the drop down context menu.
        private ContextMenu m_contextmenuDownBar = null;
        /// <summary>
        /// Backing store for Text. It is never null, because the setter turns null into an empty
        /// string.
        /// </summary>
        private string m_sText = "";
        private string m_sToolTipText = "";

        /// <summary>
        /// This class is a Standard Button from class System.Windows.Forms.Button
        /// It will only be used when the CurrentWindowStyle is different to Siemens
        /// </summary>
        private System.Windows.Forms.Button buttonStandard;

        /// <summary>
        /// When false, DrawArrow draws nothing, but a press on the right-hand strip still opens the
        /// menu.
        /// </summary>
        private bool m_bShowDropDownArrow = true;

        private Color m_DropDownArrowColor = Color.Empty;

        /// <summary>
        /// Size of the Area assigned to draw the arrow button
        /// given to pick the context menu.
        /// </summary>
        private const int cArrowRightArea = 16;

        /// <summary>
        /// When true and the button has menu items, a press anywhere on the button opens the menu
        /// instead of pressing the button.
        /// </summary>
        private bool m_bOnlyPopupMenu = false;

        // Windows message sent when a menu modal loop is left.
        private const int WM_EXITMENULOOP = 0x0212;
        #endregion

        #region events
        /// <summary>
        /// Raised when the drop-down menu pops up, but only while the button has menu items. The
        /// sender passed on is the menu, not this button.
        /// </summary>
        public event EventHandler Popup
        {
            add
            {
                mPopupEventHandler += value;
            }
            remove
            {
                mPopupEventHandler -= value;
            }
        }


        /// <summary>
        /// Raised by every ToolTipText assignment, even when the new text equals the old one.
        /// </summary>
        public event EventHandler ToolTipTextChanged
        {
            add
            {
                mToolTipTextChanged += value;
            }
            remove
            {
                mToolTipTextChanged -= value;
            }
        }

        /// <summary>
        /// Raised when the user moves the Mouse while the Left Button of the Mouse is down.
        /// This event is usefull when the button is added to a control which must start the DragnDrop 
        /// operation or simply start to allow the button to be moved on the DragnDrop Operation.
        /// </summary>
        public event EventHandler DragStart
        {
            add
            {
                mDragStartEventHandler += value;
            }
            remove
            {
                mDragStartEventHandler -= value;
            }
        }
        /// <summary>
        /// Raised by OnBackImageChanged after each BackImage change, and once when the standard
        /// button is created.
        /// </summary>
        public event EventHandler BackImageChanged
        {
            add
            {
                mBackImageChanged += value;
            }
            remove
            {
                mBackImageChanged -= value;
            }
        }

        #endregion

        #region Properties


        [Browsable(true),
        Category("Misc"),
        Description("Flago to define if the Arrow must be drawn when the button has dropdown items."),
        DefaultValue(true)]
        public bool ShowDropDownArrow
        {
            get { return m_bShowDropDownArrow; }
            set { m_bShowDropDownArrow = value; Refresh(); }
        }

        /// <summary>
        /// The colour of the drop-down arrow; Empty draws it white on the main bar and in
        /// ForeColor elsewhere.
        /// </summary>
        public Color DropDownArrowColor
        {
            get { return m_DropDownArrowColor; }
            set { m_DropDownArrowColor = value; Invalidate(); }
        }
        #region DragSize

        /// <summary>
        /// Threshold for DragStart in OnMouseMove. The distance is taken from the press point, axis
        /// by axis, so 4 x 4 fires once the mouse has moved 4 pixels in either direction.
        /// </summary>
        [Category("Behavior"),
        Description("Ruft die Abmessungen des Rechtecks in Pixel ab, das bei einem Ziehvorgang überschritten werden muss, damit dieser als Ziehvorgang erkannt wird. Das Rechteck wird auf einen Ziehpunkt zentriert.")]
        public Size DragSize
        {
            get
            {
                return m_DragSize;
            }

            set
            {
                m_DragSize = value;
            }
        }

        public void ResetDragSize()
        {
            DragSize = SystemInformation.DragSize;
        }

        /// <summary>
        /// True when DragSize differs from the system drag size.
        /// </summary>
        public bool ShouldSerializeDrawSize()
        {
            return DragSize != SystemInformation.DragSize;
        }

        #endregion

        #region Miscs properties
        /// <summary>
        /// Setting it redraws at once: PermPressed or PermPressedMouseOver when true, and the state
        /// decided by the other flags when false.
        /// </summary>
        [Browsable(true), Category("Appearance"),
        Description("Shows the button as pressed button"),
         DefaultValue(false)]
        public bool Checked
        {
            set
            {
                m_bChecked = value;
                ChangeButtonImage();
                Invalidate();
            }
            get
            {
                return m_bChecked;
            }
        }

        [DefaultValue(ButtonRoundedCornerModes.None)]
        [Description("Define wich side of the button is rounded.")]
        [Browsable(true)]
        [Category("Appearance")]
        public ButtonRoundedCornerModes RoundedCornerMode
        {
            get { return m_eRoundedCornerMode; }
            set
            {
                m_eRoundedCornerMode = value;
                // OnResize rebuilds the clipping Region for the new corner mode before the bitmap
                // is repainted.
                OnResize(new EventArgs());
                RepaintBitmap(Size);
                Invalidate();
            }
        }

        /// <summary>
        /// Values outside 0..1 are clamped, so 1.5 is stored as 1 and -0.2 as 0. The Region and
        /// bitmap are then rebuilt, as for RoundedCornerMode.
        /// </summary>
        [DefaultValue(0.75f)]
        [Description("Define the ellipse ratio of the rounded corners." +
        "\nValid values are from 0 to 1." +
        "\nRoundedRatio 0 draw a semicircle and 1 draw an ellipse until the middle of the button.")]
        [Browsable(true)]
        [Category("Appearance")]
        public float RoundedRatio
        {
            get { return m_fRoundedRatio; }
            set
            {
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                m_fRoundedRatio = value;
                OnResize(new EventArgs());
                RepaintBitmap(Size);
                Invalidate();
            }
        }


        /// <summary>
        /// Private drop-down menu, created on first access, so this getter never returns null. A
        /// new menu takes the current button width as its minimum width and forwards its Popup
        /// through m_contextmenuDownBar_Popup.
        /// </summary>
        private ContextMenu ContextMenu
        {
            get
            {
                //this method must always return a ContextMenu precased 
                if (m_contextmenuDownBar == null)
                {
                    m_contextmenuDownBar = new ContextMenu();
                    // Set here from the width at creation time; OnSizeChanged keeps it equal to
                    // the width afterwards.
                    m_contextmenuDownBar.MinimumWidth = this.Width;
                    m_contextmenuDownBar.Popup += new EventHandler(m_contextmenuDownBar_Popup);
                }
                return m_contextmenuDownBar;
            }
        }
        /// <summary>
        /// Background color.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            // Any assigned colour is ignored and Transparent is stored, so the back colour always
            // stays transparent.
            set { base.BackColor = Color.Transparent; }
        }

        /// <summary>
        /// Clips the control to its rounded shape by setting Region. Width1 is the width of the
        /// ellipse box used for each rounded end: at 80 x 24 with ratio 0.75 it is 66, so in Left
        /// mode the arc spans x -1 to 65 and the rectangle covers x 33 to 80, overlapping the right
        /// half of the arc.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // With a zero width or height, the Region is left as it was.
            if (Width != 0 && Height != 0)
            {
                GraphicsPath gp = new GraphicsPath();
                float Width1 = this.m_fRoundedRatio * (this.Width - this.Height) + this.Height;
                switch (this.m_eRoundedCornerMode)
                {
                    // The arc covers the left half of its box, sweeping from the bottom (90
                    // degrees) round to the top (270). The box starts at -1 and is one pixel
                    // larger, so the curve reaches the control's edges.
                    case ButtonRoundedCornerModes.Left:
                        gp.AddArc(-1, -1,
                            Width1 + 1,				//radius
                            this.Height + 1,			//height of the arc
                            90,						//startangle
                            180						//sweepangle
                            );
                        //width of the rectangle and the arc must overlap
                        gp.AddRectangle(new RectangleF(Width1 / 2, 0, this.Width - Width1 / 2, this.Height + 1));
                        this.Region = new Region(gp);
                        break;
                    // Right mirrors Left. At 80 x 24 with ratio 0.75 the arc box starts at x 13,
                    // and the rectangle covers x 0 to 46.
                    case ButtonRoundedCornerModes.Right:
                        gp.AddArc(
                            this.Width - Width1 - 1,	//place the arc at the most right
                            -1,                     //height
                            Width1 + 1,				//radius
                            this.Height + 1,			//height of the arc
                            270,						//startangle
                            180						//sweepangle
                            );
                        //width of the rectangle and the arc must overlap
                        gp.AddRectangle(new RectangleF(0, 0, this.Width - Width1 / 2 - 1, this.Height + 1));
                        this.Region = new Region(gp);
                        break;
                    // Both arcs are in one figure, so GraphicsPath joins the top of the left arc
                    // to the top of the right arc with a straight line, and the region fill closes
                    // the bottom. With ratio 1 both boxes span the whole width and the shape
                    // becomes an ellipse.
                    case ButtonRoundedCornerModes.Both:
                        gp.AddArc(-1, -1,
                            Width1 + 1,				//radius
                            this.Height + 1,			//height of the arc
                            90,						//startangle
                            180						//sweepangle
                            );
                        // The right arc box is exactly Width1 wide and ends at the right edge. It
                        // sweeps from the top (270 degrees) round the right side to the bottom.
                        gp.AddArc(
                            this.Width - Width1,		//place the arc at the most right
                            -1,
                            Width1,                     //same than the first arc_width
                            this.Height + 1,			// same height
                            270,						//startangle
                            180						//sweepangle
                            );
                        //width of the rectangle and the arc are equal so no rectangle need to be added
                        this.Region = new Region(gp);
                        break;
                    // Square mode still sets a Region, replacing any rounded one left from an
                    // earlier mode.
                    default:
                        // no corners so define a width-x-height rect
                        Region = new Region(new System.Drawing.Rectangle(0, 0, this.Width, this.Height));
                        break;
                }
            }
            // The base handler runs after the Region is set, and also for zero sizes.
            base.OnResize(e);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set
            {
                // Each new value is cloned and the old image is disposed. This means the bitmap
                // passed by ChangeButtonImage is copied here, and setting the same instance again
                // is a no-op so it is not disposed.
                if (value == this.BackgroundImage)
                    return;
                // The previous image is disposed before the clone replaces it. An image read from
                // the getter therefore becomes invalid after the next state change.
                if (base.BackgroundImage != null)
                    base.BackgroundImage.Dispose();
                if (value != null)
                    base.BackgroundImage = (Image)((Bitmap)value).Clone();
                else
                    base.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Image drawn on the button. The setter keeps a clone, so later changes to the caller's
        /// image are not seen here.
        /// </summary>
        [DefaultValue(null)]
        [Description("Define the image to be shown on the button.")]
        [Category("Appearance")]
        public Image BackImage
        {
            get { return m_bmpBackImage; }
            set
            {
                if (value == m_bmpBackImage)
                    return;
                // Stop animation 
                if (m_bmpBackImage != null && m_bBackImageAnimated == true)
                {
                    // The old animation is stopped with a handler for the same method and instance
                    // it was started with, because ImageAnimator removes handlers by delegate
                    // equality.
                    ImageAnimator.StopAnimate(m_bmpBackImage, new EventHandler(this.AnimatedImageFrameChanged));
                    m_bBackImageAnimated = false;
                }

                if (value == null)
                {
                    m_bmpBackImage = null;
                }
                else
                {
                    m_bmpBackImage = (Bitmap)((Bitmap)(value)).Clone();
                    // Multi-frame images such as animated GIFs start animating here, and each
                    // frame change calls AnimatedImageFrameChanged.
                    if (ImageAnimator.CanAnimate(m_bmpBackImage))
                    {
                        m_bBackImageAnimated = true;
                        lastFrameTime = DateTime.Now;
                        ImageAnimator.Animate(m_bmpBackImage, new EventHandler(this.AnimatedImageFrameChanged));
                    }
                }
                RepaintBitmap(this.Size);
                // Also updates the standard button's image when one is shown, and raises
                // BackImageChanged.
                OnBackImageChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// Read by DrawButtonImage for non-animated images and by OnBackImageChanged for the
        /// standard button's copy.
        /// </summary>
        [Browsable(false),
           DefaultValue(typeof(Color), "Magenta"),
           Description("Define the color to be transparent on BackImage.")]
        [Category("Appearance")]
        public Color BackImageTransparentColor
        {
            get { return m_BackImageTransparentColor; }
            set { m_BackImageTransparentColor = value; RepaintBitmap(this.Size); Invalidate(); }
        }

        /// <summary>
        /// Stored in m_sText instead of the base Text. A null value becomes an empty string, and
        /// setting the current text again returns before any event or repaint.
        /// </summary>
        public override string Text
        {
            get
            {
                return m_sText;
            }
            set
            {
                if (value == null) 
                    value = "";
                if (m_sText == value)
                    return;
                m_sText = value;
                // OnTextChanged also copies the text to the standard button when it exists.
                OnTextChanged(new EventArgs());
                RepaintBitmap(this.Size);
                Invalidate();
            }
        }


        /// <summary>
        /// Kept in a field rather than in the base property, so the getter never reports a colour
        /// inherited from the parent.
        /// </summary>
        [Browsable(false),
        Category("Appearance")]
        public override Color ForeColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;
                RepaintBitmap(this.Size);
                Invalidate();
            }
        }

        /// <summary>
        /// Text colour for the Disabled state on non-menu backgrounds. Menu item backgrounds use
        /// the schema's menu colours instead.
        /// </summary>
        [Browsable(false),
        Category("Appearance")]
        public Color ForeColorDisabled
        {
            get
            {
                return m_ForeColorDisabled;
            }
            set
            {
                m_ForeColorDisabled = value;
                RepaintBitmap(this.Size);
                Invalidate();
            }
        }

        public void ResetForeColorDisabled()
        {
            ForeColorDisabled = OptiClientSchema.ButtonForeColorDisabled;
        }
        /// <summary>
        /// True only when the value differs from the schema default.
        /// </summary>
        private bool ShouldSerializeForeColorDisabled()
        {
            return (m_ForeColorDisabled != OptiClientSchema.ButtonForeColorDisabled);
        }

        /// <summary>
        /// Turned into StringFormat alignment by SetStringFormatAlignment. Changing it redraws at
        /// once.
        /// </summary>
        [Category("Appearance")]
        public ContentAlignment TextAlign
        {
            get { return m_TextAlign; }
            set { m_TextAlign = value; RepaintBitmap(this.Size); Invalidate(); }
        }
        public void ResetTextAlign()
        {
            m_TextAlign = ContentAlignment.MiddleCenter;
        }
        public bool ShouldSerializeTextAlign()
        {
            return !(m_TextAlign == ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// Positions the back image in SetImagePosition. Left and right values also narrow the text
        /// rectangle in SetTextPosition.
        /// </summary>
        [Category("Appearance")]
        public ContentAlignment ImageAlign
        {
            get { return m_ImageAlign; }
            set { m_ImageAlign = value; RepaintBitmap(this.Size); Invalidate(); }
        }
        public void ResetImageAlign()
        {
            m_ImageAlign = ContentAlignment.MiddleCenter;
        }
        public bool ShouldSerializeImageAlign()
        {
            return !(m_ImageAlign == ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// Chooses the first index into the colour tables. MenuItem also changes the drawing: the
        /// fill is inset by one pixel, no borders or focus frames are drawn, the Selected state is
        /// not used for a default button, and text uses the schema's menu colours. The setter also
        /// re-reads the window style.
        /// </summary>
        [DefaultValue(ButtonBackgroundTypes.MainBar)]
        [Description("Define which type of background must be paint on the button.")]
        [Browsable(true)]
        [Category("Appearance")]
        public ButtonBackgroundTypes BackgroundType
        {
            get { return m_eBackgroundType; }
            set
            { m_eBackgroundType = value; SetWindowStyle(); RepaintBitmap(Size); Invalidate(); }
        }


        /// <summary>
        /// Only takes effect while the button has menu items.
        /// </summary>
        [DefaultValue(false)]
        public bool OnlyPopupMenu
        {
            get
            {
                return m_bOnlyPopupMenu;
            }

            set
            {
                m_bOnlyPopupMenu = value;
            }
        }
        #endregion
        #endregion

        #region constructor
        /// <summary>
        /// Turns on user painting with double buffering and support for a transparent back colour.
        /// It turns off StandardDoubleClick, so a fast second press raises another Click instead of
        /// DoubleClick.
        /// </summary>
        public Button()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // I don't want a DoubleClick so Don't send me the DoubleClick
            SetStyle(ControlStyles.StandardDoubleClick, false);

            this.BackColor = Color.Transparent;
            Size = new Size(80, 24);

            // The identity matrix is applied to imageAttr for bitmaps only
            // (ColorAdjustType.Bitmap).
            colorMatrix = new System.Drawing.Imaging.ColorMatrix(this.matrixItems);
            imageAttr = new System.Drawing.Imaging.ImageAttributes();
            imageAttr.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // Wires the mouse, key, UI cue and TabStop handlers, and replaces the colour tables
            // with the schema's.
            InitializeComponent();
            GotFocus += new EventHandler(Button_GotFocus);
            LostFocus += new EventHandler(Button_LostFocus);
            EnabledChanged += new EventHandler(Button_EnabledChanged);
            // The schema's static Changed event keeps a reference to this button until Dispose
            // removes the handler.
            OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);
            // May dock a standard button over this control, depending on WindowManager's style.
            SetWindowStyle();
        }

        public Button(string sText) : this()
        {
            this.Text = sText;
            this.Size = new Size(80, 24);
        }
        #endregion

        #region protected overrides
        /// <summary>
        /// Removes the schema handler first, then disposes components, imageAttr and whichever
        /// state bitmaps are set.
        /// </summary>
        protected override void Dispose(bool disposing)
        // here the event handler and all bitmaps must
        // be disposed
        {
            if (disposing)
            {
                OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
                if (components != null)
                    components.Dispose();
                if (imageAttr != null)
                    imageAttr.Dispose();
                if (m_bmpButtonDisabled != null)
                    m_bmpButtonDisabled.Dispose();
                if (m_bmpButtonTempPressed != null)
                    m_bmpButtonTempPressed.Dispose();
                if (m_bmpButtonPermPressed != null)
                    m_bmpButtonPermPressed.Dispose();
                if (m_bmpButtonMouseOver != null)
                    m_bmpButtonMouseOver.Dispose();
                if (m_bmpButtonSelected != null)
                    m_bmpButtonSelected.Dispose();
                if (m_bmpButtonNormal != null)
                    m_bmpButtonNormal.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Event Handling
        /// <summary>
        /// Invalidates when focus or keyboard cue visibility changes. DrawButtonImage reads the cue
        /// setting through ShowKeyboardCues.
        /// </summary>
        private void Button_ChangeUICues(object sender, UICuesEventArgs e)
        {
            if (buttonStandard != null)
                return;
            if (e.ChangeFocus || e.ChangeKeyboard)
                this.Invalidate();
        }
        /// <summary>
        /// The focus frame is part of the state bitmap, so the bitmap is rebuilt before
        /// invalidating.
        /// </summary>
        private void Button_GotFocus(object sender, EventArgs e)
        {
            if (buttonStandard != null)
                return;
            m_bFocus = true;
            RepaintBitmap(Size);
            Invalidate();
        }
        private void Button_LostFocus(object sender, EventArgs e)
        {
            if (buttonStandard != null)
                return;
            m_bFocus = false;
            RepaintBitmap(Size);
            Invalidate();
        }
        /// <summary>
        /// Subscribed to MouseDown, which base.OnMouseDown raises. A press that opens the drop-down
        /// menu returns before that call, so it neither focuses the button nor reaches this
        /// handler.
        /// </summary>
        public virtual void Button_MouseDown(object sender, MouseEventArgs e)
        {
            if (buttonStandard != null)
                return;
            // Selectable follows TabStop (see Button_TabStopChanged), so a button outside the tab
            // order does not take focus when clicked.
            if (GetStyle(ControlStyles.Selectable))
                Focus();
            m_MouseDownButton = e.Button;

            Invalidate();
        }
        /// <summary>
        /// Space or Enter released with no modifier clicks the button, but only if a key press was
        /// seen first. OnClick still honours m_bFireClick.
        /// </summary>
        protected virtual void Button_KeyUp(object sender, KeyEventArgs e)
        {

            if (!e.Alt && !e.Control && !e.Shift)
            {
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
                {
                    if (m_bKeyDown)
                    {
                        OnClick(e);
                        e.Handled = true;
                    }
                }
            }
            // Cleared for every released key, whether or not a click happened.
            m_bKeyDown = false;
        }

        /// <summary>
        /// Any key, modifiers included, sets the flag.
        /// </summary>
        protected virtual void Button_KeyDown(object sender, KeyEventArgs e)
        {
            m_bKeyDown = true;
        }


        /// <summary>
        /// Keeps the Selectable style equal to TabStop, and redraws because TabStop decides the
        /// Selected look of a default button.
        /// </summary>
        private void Button_TabStopChanged(object sender, EventArgs e)
        {
            if (buttonStandard != null)
                return;
            this.ChangeButtonImage();
            SetStyle(ControlStyles.Selectable, this.TabStop);
        }

        /// <summary>
        /// Handles the schema's Changed event. The background table is swapped before the colour
        /// setters run, because each setter repaints using that table.
        /// </summary>
        protected virtual void ColorScheme_Changed(System.EventArgs e)
        {
            this.colorBackground = OptiClientSchema.ButtonBackgroundColor;
            ForeColor = OptiClientSchema.ButtonForeColorEnabled;
            ForeColorDisabled = OptiClientSchema.ButtonForeColorDisabled;
        }

        /// <summary>
        /// Rebuilds the bitmap so ChangeButtonImage can switch to or from the Disabled state.
        /// </summary>
        private void Button_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonStandard != null)
                return;
            RepaintBitmap(Size);
        }

        /// <summary>
        /// ImageAnimator reports frame changes from its own thread, so the call is sent back to the
        /// UI thread with BeginInvoke before the image is touched.
        /// </summary>
        private void AnimatedImageFrameChanged(Object o, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(this.AnimatedImageFrameChanged), o, e);
                return;
            }

            if (m_bmpBackImage != null && m_bBackImageAnimated == true)
            {
                // UpdateFrames moves every animating image to its current frame, and the state
                // bitmap is then redrawn with that frame.
                ImageAnimator.UpdateFrames();
                this.ChangeButtonImage();
                Invalidate();
            }
        }

        #endregion
        #region Initialize
        /// <summary>
        /// Wires the base events to the handlers above and assigns the schema's colour tables,
        /// replacing the arrays allocated with the fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.MouseDown += new MouseEventHandler(this.Button_MouseDown);
            this.KeyUp += new KeyEventHandler(this.Button_KeyUp);
            this.KeyDown += new KeyEventHandler(this.Button_KeyDown);
            this.ChangeUICues += new UICuesEventHandler(Button_ChangeUICues);
            this.TabStopChanged += new EventHandler(Button_TabStopChanged);
            // init global colors from the schema
            colorVerticalBorder = OptiClientSchema.ButtonVerticalBorderColor;
            colorBackground = OptiClientSchema.ButtonBackgroundColor;

        }
        #endregion
        /// <summary>
        /// Raises DragStart on every left-button move once the distance from the press point
        /// reaches DragSize on either axis. With DragSize 4 x 4 and a press at (10, 10), a move to
        /// (11, 14) gives 1 x 4 and fires, while (12, 13) gives 2 x 3 and does not.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (buttonStandard != null)
            {
                base.OnMouseMove(e);
                return;
            }

            // The first move after entering only invalidates; the hover bitmap itself is built in
            // OnMouseEnter.
            if (!m_bMouseOver)
            {
                m_bMouseOver = true;
                Invalidate();
            }
            base.OnMouseMove(e);
            // DragStart needs a subscriber and the left button held; moves with other buttons
            // never start it.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && mDragStartEventHandler != null)
            {

                // calc the size of the area between the drag and the current point
                // we must do this by hand because I don't
                // know if the DragSize is defined as Center
                // because I cannot found a official documenation about the feature
                Size szArea = new Size(Math.Abs(e.X - m_MouseLeftDownPos.X),
                    Math.Abs(e.Y - m_MouseLeftDownPos.Y));
                if (m_DragSize.Width <= szArea.Width
                    || m_DragSize.Height <= szArea.Height)
                {
                    // raise the event
                    mDragStartEventHandler(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Ends a press: the pressed look goes, clicks are allowed again and the drag origin is
        /// reset. In standard mode the child's MouseUp also arrives here and goes straight to the
        /// base.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (buttonStandard != null)
            {
                base.OnMouseUp(e);
                return;
            }

            m_bMouseDown = false;
            m_bFireClick = true;
            m_MouseLeftDownPos = Point.Empty;
            ChangeButtonImage();
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// A left press records the drag origin, and a right press blocks Click until mouse up.
        /// With menu items, a press in the arrow strip (64 &lt; X &lt; 80 on an 80-pixel-wide
        /// button), or anywhere when OnlyPopupMenu is set, opens the menu and returns before the
        /// pressed look and base.OnMouseDown. Other presses show TempPressed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (buttonStandard != null)
            {
                base.OnMouseDown(e);
                return;
            }

            switch (e.Button)
            {
                case MouseButtons.Left:
                    m_MouseLeftDownPos = new Point(e.X, e.Y);
                    break;
                case MouseButtons.Right:
                    m_bFireClick = false;
                    break;
            }

            // Here get a little bit messed up, when the Mouse button must be draw 
            // in the pressed state. 

            if (m_bWithDownBar)
            {
                // Check if the Right button must be clicked.
                if (m_bOnlyPopupMenu ||
                    (e.X > this.ClientRectangle.X + this.ClientRectangle.Width - cArrowRightArea &&
                    e.X < this.ClientRectangle.X + this.ClientRectangle.Width))
                {
                    // it is possibile that when you close a menu with
                    // a DropDownMenu the onMouseDown try to draw the 
                    // drow down menu so I need to controll this
                    // because the only fact to open the menu should give back
                    // the defocus of this button and then 
                    // make it notpressed.

                    // m_iExitMenuLoopTickCount is reset after a WM_EXITMENULOOP

                    int iTimeExpired = Environment.TickCount - m_iExitMenuLoopTickCount;
                    // TickCount is in milliseconds, and the int subtraction is unchecked by
                    // default, so the difference stays correct when the counter wraps. A press
                    // within 100 ms of the last menu loop exit is taken as the press that closed
                    // the menu, and does not reopen it.
                    if (iTimeExpired > 100)
                    {
                        // The menu opens at the button's bottom-left corner, in client
                        // coordinates.
                        Point loc = new Point(0, Height);
                        // The Popup event is raised by the menu's own Popup event on Show.

                        this.ContextMenu.Show(this, loc);
                    }
                    // Returns whether or not the menu opened, so a press on the strip never shows
                    // the pressed look.
                    return;
                }
            }

            // change to pressed if the mouse is 
            m_bMouseDown = true;
            ChangeButtonImage();
            Invalidate();
            base.OnMouseDown(e);

        }

        /// <summary>
        /// Switches to the hover look, or to PermPressedMouseOver for a checked button.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (buttonStandard != null)
            {
                base.OnMouseEnter(e);
                return;
            }

            m_bMouseOver = true;
            ChangeButtonImage();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Clears both hover and pressed, so leaving with the button held shows the normal look.
        /// The press stays cancelled even if the mouse comes back before release.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (buttonStandard != null)
            {
                base.OnMouseLeave(e);
                return;
            }

            m_bMouseOver = false;
            m_bMouseDown = false;
            ChangeButtonImage();
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Reading ContextMenu here creates the menu if needed and keeps its minimum width equal to
        /// the button width. The custom look is redrawn at the new size; when the standard button
        /// exists, it is resized instead.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // update width
            if (this.ContextMenu != null)
                this.ContextMenu.MinimumWidth = this.Width;

            if (buttonStandard == null)
            {
                RepaintBitmap(Size);
                Invalidate();
            }
            else
            {
                this.buttonStandard.Size = this.Size;
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Text is measured and shortened with Font, so the bitmap is rebuilt.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            if (buttonStandard == null)
                RepaintBitmap(Size);
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Checks if the pressed keys are the keys assigned to this button and selects the button.
        /// </summary>
        /// <param name="charCode">Der Tastencode für die zu prüfenden Tasten.</param>
        /// <returns>true, wenn der Tastencode für die Mnemonic-Taste auf diesem Steuerelement festgelegt ist, andernfalls false.</returns>
        protected override bool ProcessMnemonic(char charCode)
        {
            // Tests the mnemonic against this control's own Text, so an ampersand in Text marks
            // the key. OnClick still honours m_bFireClick.
            if (Enabled && Visible && Control.IsMnemonic(charCode, this.Text))
            {
                Focus();
                Invalidate();
                OnClick(new EventArgs());
                return true;
            }
            return false;
        }

        #region GetColors
        protected void GetColors(ref Color colBackFirst,
            ref Color colBackLast,
            ref Color colVertBordFirst,
            ref Color colVertBordLast)
        {
        }
        #endregion

        /// <summary>
        /// Disposes the previous bitmap and paints the given state into a new one of size szBmp;
        /// the arrow is added only when the button has menu items. Returns false, leaving bmpToDraw
        /// null, when either dimension is zero or less; ChangeButtonImage then keeps the current
        /// BackgroundImage.
        /// </summary>
        protected bool DrawButtonBitmap(ref Bitmap bmpToDraw,
            Size szBmp,
            ButtonGraphStates state)
        {

            if (bmpToDraw != null)
            {
                bmpToDraw.Dispose();
                bmpToDraw = null;
            }

            if (szBmp.Width > 0 && szBmp.Height > 0)
            {
                bmpToDraw = new Bitmap(szBmp.Width, szBmp.Height);
                Graphics g = Graphics.FromImage(bmpToDraw);
                try
                {
                    if (bmpToDraw != null)
                    {
                        if (m_bWithDownBar)
                        {
                            DrawButtonImage(g, 0, state);
                            DrawArrow(g);
                        }
                        else
                        {
                            DrawButtonImage(g, 0, state);
                        }
                    }
                }
                finally
                {
                    g.Dispose();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Paints one state in layers: gradient fill, side borders, permanent-press frame, focus or
        /// default line, back image, then text, so later layers cover earlier ones.
        /// iRightAreaToReserve narrows the rectangle used for image and text.
        /// </summary>
        protected void DrawButtonImage(Graphics g,
            int iRightAreaToReserve,
            ButtonGraphStates state)
        {
            Color colBackFirst;
            Color colBackLast;
            Color colVertBordFirst;
            Color colVertBordLast;
            // A disabled, checked menu item takes its background from the Selected row instead of
            // the Disabled row. Its border colours still follow the given state.
            if (m_eBackgroundType == ButtonBackgroundTypes.MenuItem
                && Enabled == false && Checked == true)
            {
                colBackFirst = colorBackground[(int)m_eBackgroundType, (int)ButtonGraphStates.Selected, (int)GradientRanges.First];
                colBackLast = colorBackground[(int)m_eBackgroundType, (int)ButtonGraphStates.Selected, (int)GradientRanges.Last];
                colVertBordFirst = colorVerticalBorder[(int)m_eBackgroundType, (int)state, (int)GradientRanges.First];
                colVertBordLast = colorVerticalBorder[(int)m_eBackgroundType, (int)state, (int)GradientRanges.Last];
            }
            else
            {
                colBackFirst = colorBackground[(int)m_eBackgroundType, (int)state, (int)GradientRanges.First];
                colBackLast = colorBackground[(int)m_eBackgroundType, (int)state, (int)GradientRanges.Last];
                colVertBordFirst = colorVerticalBorder[(int)m_eBackgroundType, (int)state, (int)GradientRanges.First];
                colVertBordLast = colorVerticalBorder[(int)m_eBackgroundType, (int)state, (int)GradientRanges.Last];
            }

            // The gradient runs from top to bottom, from the First to the Last colour of the
            // chosen row.
            using (LinearGradientBrush flb = new LinearGradientBrush(ClientRectangle, colBackFirst, colBackLast, LinearGradientMode.Vertical))
            {
                // Menu items leave a one-pixel margin unfilled on every side.
                if (m_eBackgroundType != ButtonBackgroundTypes.MenuItem)
                    g.FillRectangle(flb, ClientRectangle);
                else
                    g.FillRectangle(flb,
                        ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2,
                        ClientRectangle.Height - 2);
            }
            // left and right vertical borderline
            if (m_eRoundedCornerMode == ButtonRoundedCornerModes.None
                && state != ButtonGraphStates.PermPressed
                && state != ButtonGraphStates.PermPressedMouseOver
                && m_eBackgroundType != ButtonBackgroundTypes.MenuItem
                )
            {
                // Only square, non-menu buttons outside the permanently pressed states get
                // one-pixel gradient lines at the left and right edges.
                Rectangle rcVerticalLeft = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, 1, ClientRectangle.Height);
                Rectangle rcVerticalRight = new Rectangle(ClientRectangle.Left +
                    ClientRectangle.Width - 1, ClientRectangle.Top, 1, ClientRectangle.Height);
                using (LinearGradientBrush pens1 = new LinearGradientBrush(rcVerticalLeft,
                    colVertBordFirst, colVertBordLast, LinearGradientMode.Vertical))
                using (LinearGradientBrush pens2 = new LinearGradientBrush(rcVerticalRight,
                    colVertBordFirst, colVertBordLast, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(pens1, rcVerticalLeft);
                    g.FillRectangle(pens2, rcVerticalRight);
                }
            }

            // draw frame of the permanently pressed state
            if (state == ButtonGraphStates.PermPressed
                || state == ButtonGraphStates.PermPressedMouseOver
                )
            {
                // Width - 1 and Height - 1 keep the frame on the last pixel column and row,
                // because DrawRectangle draws one pixel past the given size. Menu items get no
                // frame.
                if (m_eBackgroundType != ButtonBackgroundTypes.MenuItem)
                {
                    Rectangle rcOutside = new Rectangle(this.ClientRectangle.Left,
                        this.ClientRectangle.Top,
                        ClientRectangle.Width - 1,
                        ClientRectangle.Height - 1);
                    // The frame colour depends on whether the pointer is over the checked button.
                    using (Pen penOutside = new Pen(state == ButtonGraphStates.PermPressed ?
                        OptiClientSchema.ButtonPermPressedFrame : OptiClientSchema.ButtonPermPressedMouseOverFrame))
                    {

                        g.DrawRectangle(penOutside, rcOutside);
                    }
                }
            }



            // focus rectangle plus dotted border 
            if (!OptiClientSchema.UseExtendedDesign
                &&
                m_eRoundedCornerMode == ButtonRoundedCornerModes.None
                && this.m_bFocus == true
                && TabStop == true
                && m_eBackgroundType != ButtonBackgroundTypes.MenuItem)
            {
                // Classic design only: a square, focused, tab-stop, non-menu button gets a white
                // dashed frame (2 pixels on, 2 off) plus a dashed line along its bottom edge.
                using (Pen penFocusRect = new Pen(Color.White, 1))
                {
                    penFocusRect.DashStyle = DashStyle.Custom;
                    penFocusRect.DashPattern = new float[] { 2, 2 };
                    g.DrawRectangle(penFocusRect, ClientRectangle.X, ClientRectangle.Y,
                        ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                    g.DrawLine(penFocusRect, ClientRectangle.X + 1, ClientRectangle.Height - 1,
                        ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }
            // standard border ( got focus because it is default rect )
            else if (m_eRoundedCornerMode == ButtonRoundedCornerModes.None
                && m_IsDefault
                     && m_eBackgroundType != ButtonBackgroundTypes.MenuItem)
            {
                // Otherwise a square, non-menu default button gets a solid white line along its
                // bottom edge.
                using (Pen penFocusRect = new Pen(Color.White, 1))
                {
                    g.DrawLine(penFocusRect, ClientRectangle.X + 1, ClientRectangle.Height - 1,
                        ClientRectangle.Width - 2, ClientRectangle.Height - 1);
                }
            }
            // calc the position of the text
            StringFormat sf = new StringFormat();
            // TextAlign becomes the StringFormat's horizontal and vertical alignment.
            SetStringFormatAlignment(ref sf, m_TextAlign);
            // Enable hidden keyboard highlight cues only if defined so.
            if (ShowKeyboardCues == true)
                sf.HotkeyPrefix = HotkeyPrefix.Show;
            else
                sf.HotkeyPrefix = HotkeyPrefix.Hide;

            // create a rect and remove the width used to draw the arrow.
            Rectangle rc = new Rectangle(ClientRectangle.Location, ClientRectangle.Size);
            // DrawButtonBitmap passes 0 here, so image and text use the full client width.
            rc.Width = rc.Width - iRightAreaToReserve;
            // The text rectangle leaves room for a back image aligned left or right.
            Rectangle rcText = SetTextPosition(rc);
            String sTextToDraw = Text;

            int iWidth, iHeigth;

            // now reduce the Text until it fits into a single line
            // of the text rectangle
            g.MeasureString(sTextToDraw, Font,
                new SizeF(rcText.Width, rcText.Height),
                sf, out iWidth, out iHeigth);

            // This MeasureString overload puts the number of characters fitted in iWidth and the
            // number of lines filled in iHeigth. While the text wraps onto more than one line, one
            // character is dropped and the rest is measured with "..." appended; "Configuration"
            // that is too wide for one line may end as "Config...". The last remaining character
            // is never removed.
            while (iHeigth > 1 && sTextToDraw.Length > 1)
            {
                sTextToDraw = sTextToDraw.Substring(0, sTextToDraw.Length - 1);
                g.MeasureString(sTextToDraw + "...", Font,
                    new SizeF(rcText.Width, rcText.Height),
                    sf, out iWidth, out iHeigth);
            }

            // Compares against the length of Text, so the dots are added only when characters were
            // dropped; a one-character result still gets them.
            if (sTextToDraw.Length != Text.Length)
            {
                // add three dots but only if we got removed something of the string.
                sTextToDraw = sTextToDraw + "...";
            }

            // draw background image if set and visible
            if (m_bmpBackImage != null)
            {
                Rectangle rcImage = new Rectangle(0, 0, 0, 0);
                // Each paint works on a clone, so MakeTransparent leaves m_bmpBackImage unchanged;
                // the clone is disposed after drawing.
                Bitmap bmpImage = (Bitmap)m_bmpBackImage.Clone();
                // The image is placed in the full rectangle rc, not in the narrowed text
                // rectangle.
                rcImage = SetImagePosition(ref bmpImage, rc, m_ImageAlign);
                // Animated images are drawn without the transparency key.
                if (!m_bBackImageAnimated)
                    bmpImage.MakeTransparent(BackImageTransparentColor);
                // Drawn before the text, so the text lies on top of the image.
                g.DrawImage(bmpImage, rcImage);
                bmpImage.Dispose();
            }

            // get the forecolor
            Color colForeColorToUse;
            // Menu item backgrounds take their text colours from the schema; other backgrounds use
            // ForeColor or ForeColorDisabled.
            if (state == ButtonGraphStates.Disabled)
                if (m_eBackgroundType == ButtonBackgroundTypes.MenuItem)
                    colForeColorToUse = OptiClientSchema.MenuItemForeColorDisabled;
                else
                    colForeColorToUse = this.ForeColorDisabled;
            else
                if (m_eBackgroundType == ButtonBackgroundTypes.MenuItem)
                colForeColorToUse = OptiClientSchema.MenuItemForeColorEnabled;
            else
                colForeColorToUse = this.ForeColor;

            // draw text
            using (SolidBrush solBrush = new SolidBrush(colForeColorToUse))
                g.DrawString(sTextToDraw, Font, solBrush, rcText, sf);
        }

        /// <summary>
        /// Delegates to ChangeButtonImage, which always draws at the control's current Size.
        /// </summary>
        protected void RepaintBitmap(Size szBmp)
        {
            ChangeButtonImage();
        }
        /// <summary>
        /// Chooses one state by priority: disabled, then pressed, then hovered
        /// (PermPressedMouseOver if checked, else MouseOver), then checked (PermPressed), then
        /// default with TabStop on a non-menu background (Selected), else Active. A checked button
        /// that is being pressed therefore shows TempPressed. The new bitmap goes to
        /// BackgroundImage, whose setter stores a clone.
        /// </summary>
        protected void ChangeButtonImage()
        {
            // disabled (no more interaction)	
            if (Enabled == false)
            {
                if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.Disabled))
                {
                    BackgroundImage = m_bmpToDraw;
                }
            }
            else
                // mouse click (Button pressed)
                if (m_bMouseDown == true)
            {
                if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.TempPressed))
                {
                    BackgroundImage = m_bmpToDraw;
                }
            }
            else
                    if (m_bMouseOver)
            {
                if (m_bChecked == true)
                {
                    if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.PermPressedMouseOver))
                    {
                        BackgroundImage = m_bmpToDraw;
                    }
                }
                else
                {
                    // mouse cursor is over button
                    if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.MouseOver))
                    {
                        BackgroundImage = m_bmpToDraw;
                    }
                }
            }
            else
                        if (m_bChecked == true)
            {
                if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.PermPressed))
                {
                    BackgroundImage = m_bmpToDraw;
                }
            }
            else
                            if (m_IsDefault && TabStop
                && m_eBackgroundType != ButtonBackgroundTypes.MenuItem)
            {
                if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.Selected))
                {
                    BackgroundImage = m_bmpToDraw;
                }
            }
            else
            {
                if (DrawButtonBitmap(ref m_bmpToDraw, this.Size, ButtonGraphStates.Active))
                {
                    BackgroundImage = m_bmpToDraw;
                }
            }
        }

        #region Button Miscs
        /// <summary>
        /// Kept for IButtonControl; this class only stores the value.
        /// </summary>
        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult
        {
            get { return m_DialogResult; }
            set { m_DialogResult = value; }
        }

        /// <summary>
        /// PerformClick, key presses and mnemonics also come through here, so a held right button
        /// blocks them all until mouse up. The standard button's Click calls base.OnClick and skips
        /// this check.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (m_bFireClick)
                base.OnClick(e);
        }


        public void PerformClick()
        {
            OnClick(new EventArgs());
        }

        /// <summary>
        /// Called through IButtonControl when the button becomes, or stops being, a form's default
        /// button. It redraws the Selected look at once.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            m_IsDefault = value;
            ChangeButtonImage();
        }

        [DefaultValue("")]
        [Description("Sets or gets the Text for a ToolTip")]
        public string ToolTipText
        {
            get { return m_sToolTipText; }
            // The value is stored as given, null included, and ToolTipTextChanged is raised after
            // every assignment.
            set
            {
                m_sToolTipText = value;
                if (mToolTipTextChanged != null)
                    mToolTipTextChanged(this, new EventArgs());
            }
        }
        #endregion

        #region SetStringFormatAlignment
        /// <summary>
        /// Left, Center and Right become Near, Center and Far for Alignment; Top, Middle and Bottom
        /// become Near, Center and Far for LineAlignment. Any other value leaves the format
        /// unchanged.
        /// </summary>
        private void SetStringFormatAlignment(ref StringFormat strFormat, ContentAlignment contentAlignment)
        {
            switch (contentAlignment)
            {
                case ContentAlignment.BottomCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Narrows the rectangle by the back image width when the image sits left or right. A
        /// 16-pixel-wide image turns (0, 0, 80, 24) into (16, 0, 64, 24) with MiddleLeft and into
        /// (0, 0, 64, 24) with MiddleRight. Centre alignments keep the full rectangle, so the text
        /// is drawn over the image.
        /// </summary>
        private Rectangle SetTextPosition(Rectangle rc)
        {
            Rectangle rcNew = new Rectangle();
            rcNew = rc;
            if (m_bmpBackImage != null)
            {
                switch (m_ImageAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        rcNew.Width -= m_bmpBackImage.Width;
                        rcNew.X += m_bmpBackImage.Width;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        rcNew.Width -= m_bmpBackImage.Width;
                        break;
                }
            }
            return rcNew;
        }

        #region SetImagePosition
        /// <summary>
        /// Returns the image's own size placed inside rc by the alignment. A 16 x 16 image in (0,
        /// 0, 80, 24) gets (32, 4, 16, 16) with MiddleCenter and (64, 8, 16, 16) with BottomRight.
        /// The image is never scaled; if it is larger than rc the offsets go negative and the parts
        /// outside the bitmap are cut off.
        /// </summary>
        private Rectangle SetImagePosition(ref Bitmap bmpImage, Rectangle rc, ContentAlignment ImageAlignment)
        {
            Rectangle rcImage = new Rectangle();

            rcImage.Width = bmpImage.Width;
            rcImage.Height = bmpImage.Height;

            switch (ImageAlignment)
            {
                case ContentAlignment.BottomCenter:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width) / 2;
                    rcImage.Y = rc.Top + rc.Height - bmpImage.Height;
                    break;
                case ContentAlignment.BottomLeft:
                    rcImage.X = rc.Left;
                    rcImage.Y = rc.Top + rc.Height - bmpImage.Height;
                    break;
                case ContentAlignment.BottomRight:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width);
                    rcImage.Y = rc.Top + rc.Height - bmpImage.Height;
                    break;
                case ContentAlignment.MiddleCenter:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width) / 2;
                    rcImage.Y = rc.Top + (rc.Height - bmpImage.Height) / 2;
                    break;
                case ContentAlignment.MiddleLeft:
                    rcImage.X = rc.Left;
                    rcImage.Y = rc.Top + (rc.Height - bmpImage.Height) / 2;
                    break;
                case ContentAlignment.MiddleRight:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width);
                    rcImage.Y = rc.Top + (rc.Height - bmpImage.Height) / 2;
                    break;
                case ContentAlignment.TopCenter:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width) / 2;
                    rcImage.Y = rc.Top;
                    break;
                case ContentAlignment.TopLeft:
                    rcImage.X = rc.Left;
                    rcImage.Y = rc.Top;
                    break;
                case ContentAlignment.TopRight:
                    rcImage.X = rc.Left + (rc.Width - bmpImage.Width);
                    rcImage.Y = rc.Top;
                    break;

                // Any other value places the image at the top-left corner.
                default:
                    rcImage.X = rc.Left;
                    rcImage.Y = rc.Top;
                    break;
            }
            return rcImage;
        }
        #endregion





        /// <summary>
        /// Draws a dotted outline in ForeColor, two pixels inside the rounded shape built by
        /// OnResize and using the same end width. It returns at once under the extended design.
        /// </summary>
        protected void DrawDottedBorder(Graphics g)
        {
            if (OptiClientSchema.UseExtendedDesign == true)
                return;

            // Same formula as Width1 in OnResize: 66 for an 80 x 24 button with ratio 0.75.
            float fAsidePart = this.m_fRoundedRatio * (this.Width - this.Height) + this.Height;
            using (Pen pnDashBorderLine = new Pen(this.ForeColor))
            using (GraphicsPath path = new GraphicsPath())
            {
                pnDashBorderLine.DashStyle = DashStyle.Dot;
                PointF[] pnDashLines;

                switch (this.m_eRoundedCornerMode)
                {
                    case ButtonRoundedCornerModes.Left:
                        // The arc runs from the bottom round the left to the top; the lines then
                        // continue along the top, down the right side and along the bottom, and
                        // the path is left open.
                        path.AddArc(2, 2, fAsidePart, this.Height - 4, 90, 180);
                        pnDashLines = new PointF[]   //.....###
						{										//   ...#..#
							new PointF(fAsidePart/2,2),			//  0 #...#
							new PointF(this.Width-1, 2),		//    #...#
							new PointF(this.Width-1,this.Height-2),	//    ###...
							new PointF(fAsidePart/2,this.Height-2)
						};										//
                        path.AddLines(pnDashLines);
                        g.DrawPath(pnDashBorderLine, path);
                        break;
                    case ButtonRoundedCornerModes.Right:
                        pnDashLines = new PointF[]  // ###....
						{										// #..#...
							new PointF(this.Width-fAsidePart/2,this.Height-2), // #...#...
							new PointF(1,this.Height-2),		// #...#...
							new PointF(1,2),					// ###....	 
							new PointF(this.Width-fAsidePart/2,2)
						};										//
                        // The arc runs from the top round the right to the bottom; the lines then
                        // go along the bottom, up the left side and along the top.
                        path.AddArc(this.Width - fAsidePart - 2, 2, fAsidePart, this.Height - 4, 270, 180);
                        path.AddLines(pnDashLines);
                        g.DrawPath(pnDashBorderLine, path);
                        break;
                    case ButtonRoundedCornerModes.Both:
                        // Both ends and the two straight edges are drawn as separate strokes, not
                        // as one path.
                        g.DrawArc(pnDashBorderLine, 2, 2, fAsidePart, this.Height - 4, 90, 180);
                        g.DrawLine(pnDashBorderLine, fAsidePart / 2, 2,
                            this.Width - fAsidePart / 2, 2);
                        g.DrawArc(pnDashBorderLine, this.Width - fAsidePart - 2, 2, fAsidePart, this.Height - 4, 270, 180);
                        g.DrawLine(pnDashBorderLine, fAsidePart / 2, this.Height - 2,
                            this.Width - fAsidePart / 2, this.Height - 2);
                        break;
                    default:
                        g.DrawRectangle(pnDashBorderLine, ClientRectangle.X, ClientRectangle.Y,
                            ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                        break;
                }
            }
        }
        #endregion

        #region exposed functions

        /// <summary>
        /// Adds a text-only item in the schema's enabled button colour.
        /// </summary>
        public void AddMenuItem(string sCaption)
        {
            this.AddMenuItem(sCaption, OptiClientSchema.ButtonForeColorEnabled, null);
        }

        public void AddMenuItem(string sCaption, Color colorCaption)
        {
            this.AddMenuItem(sCaption, colorCaption, null);
        }

        /// <summary>
        /// Wraps the caption and image in the custom MenuItem, adds it, turns on the drop-down
        /// strip and repaints so the arrow appears in the state bitmap.
        /// </summary>
        public void AddMenuItem(string sCaption, Color colorCaption, System.Drawing.Image imgItem)
        {
            Siemens.OptiClient.Forms.MenuItem mn = new Siemens.OptiClient.Forms.MenuItem(sCaption, imgItem);
            mn.ForeColor = colorCaption;
            this.ContextMenu.MenuItems.Add(mn);

            // After an Add the count is at least one, so this branch always sets m_bWithDownBar.
            if (this.ContextMenu.MenuItems.Count > 0)
                m_bWithDownBar = true;
            else
                m_bWithDownBar = false;

            RepaintBitmap(this.Size);
            Invalidate();
        }

        /// <summary>
        /// Accepts any WinForms menu item, with the same effect on the arrow and repaint as the
        /// other overloads.
        /// </summary>
        public void AddMenuItem(System.Windows.Forms.MenuItem item)
        {
            this.ContextMenu.MenuItems.Add(item);
            if (this.ContextMenu.MenuItems.Count > 0)
                m_bWithDownBar = true;
            else
                m_bWithDownBar = false;

            RepaintBitmap(this.Size);
            Invalidate();
        }

        public void AddMenuItem(Siemens.OptiClient.Forms.MenuItem item)
        {
            this.ContextMenu.MenuItems.Add(item);
            if (this.ContextMenu.MenuItems.Count > 0)
                m_bWithDownBar = true;
            else
                m_bWithDownBar = false;

            RepaintBitmap(this.Size);
            Invalidate();
        }

        /// <summary>
        /// removes a MenuItem.
        /// </summary>
        /// <param name="item">Siemens.OptiClient.Forms.MenuItem item</param>
        public void RemoveItem(Siemens.OptiClient.Forms.MenuItem item)
        {
            // Recomputes m_bWithDownBar, so removing the last item stops presses from opening the
            // menu.
            this.ContextMenu.MenuItems.Remove(item);
            if (this.ContextMenu.MenuItems.Count > 0)
                m_bWithDownBar = true;
            else
                m_bWithDownBar = false;
        }

        /// <summary>
        /// Removes a MenuItem.
        /// </summary>
        /// <param name="item">System.Windows.Forms.MenuItem item</param>
        public void RemoveItem(System.Windows.Forms.MenuItem item)
        {
            if (this.ContextMenu != null)
            {
                this.ContextMenu.MenuItems.Remove(item);
                if (this.ContextMenu.MenuItems.Count > 0)
                    m_bWithDownBar = true;
                else
                    m_bWithDownBar = false;
            }
        }

        /// <summary>
        /// Removes a MenuItem.
        /// </summary>
        /// <param name="index">Gets the index of the MenuItem at the position specified by index.</param>
        public void RemoveItemAt(int index)
        {
            // The index follows the menu's own order, which counts items added by any overload or
            // through MenuItems.
            if (this.ContextMenu != null)
            {
                this.ContextMenu.MenuItems.RemoveAt(index);
                if (this.ContextMenu.MenuItems.Count > 0)
                    m_bWithDownBar = true;
                else
                    m_bWithDownBar = false;
            }
        }

        /// <summary>
        /// Reading this creates the menu if needed. Items added straight to this collection do not
        /// set m_bWithDownBar, so they neither draw the arrow nor open the menu on a press; the
        /// AddMenuItem overloads do set it.
        /// </summary>
        [Browsable(false)]
        public Menu.MenuItemCollection MenuItems
        {
            get
            {
                return this.ContextMenu.MenuItems;
            }
        }

        /// <summary>
        /// Lets outside code set the hover and pressed flags, and Refresh paints the result at
        /// once. Later mouse events change these flags again as usual.
        /// </summary>
        public void ForceMouseState(bool bMouseOver, bool bMouseDown)
        {
            m_bMouseOver = bMouseOver;
            m_bMouseDown = bMouseDown;
            ChangeButtonImage();
            Refresh();
        }


        #endregion

        /// <summary>
        /// Forwards the menu's Popup to Popup subscribers only while the button has items.
        /// </summary>
        private void m_contextmenuDownBar_Popup(object sender, EventArgs e)
        {
            if (mPopupEventHandler != null && m_bWithDownBar == true)
                mPopupEventHandler(sender, e);
        }

        /// <summary>
        /// Reads WindowManager's global style on each call. Under the Windows style it creates a
        /// standard button the first time and gives it the current back image; under any other
        /// style it removes an existing one and moves its TabStop back to this control. Called from
        /// the constructor and from the BackgroundType setter.
        /// </summary>
        private void SetWindowStyle()
        {
            if (Siemens.Windows.Forms.WindowManager.WindowStyle ==
                Siemens.Windows.Forms.WindowManager.WindowStyles.Windows)
            {
                if (buttonStandard == null)
                {
                    InitializeButtonStandard();
                    OnBackImageChanged();
                }
            }
            else
            {
                if (buttonStandard != null)
                {
                    // The child's TabStop is copied back before removal, because
                    // InitializeButtonStandard turned this control's TabStop off.
                    this.TabStop = buttonStandard.TabStop;
                    this.Controls.Remove(buttonStandard);
                    buttonStandard = null;
                }
            }
        }

        /// <summary>
        /// Builds the docked standard button from this control's text, cursor, size and tab order,
        /// and forwards its events. This control's TabStop is turned off, so only the child is in
        /// the tab order.
        /// </summary>
        private void InitializeButtonStandard()
        {
            this.SuspendLayout();
            buttonStandard = new System.Windows.Forms.Button();
            buttonStandard.ForeColor = SystemColors.ControlText;
            buttonStandard.Text = Text;
            buttonStandard.Cursor = this.Cursor;
            buttonStandard.Dock = DockStyle.Fill;
            buttonStandard.Size = this.Size;
            buttonStandard.TabStop = this.TabStop;
            this.TabStop = false;
            buttonStandard.TabIndex = this.TabIndex;
            buttonStandard.Text = Text;
            buttonStandard.BackColor = SystemColors.Control;

            // Clicks from the child go to base.OnClick, outside the m_bFireClick check.
            buttonStandard.Click += new EventHandler(buttonStandard_Click);
            // Mouse down and up go to this control's overrides, which in standard mode pass them
            // to the base. Coordinates need no translation because the docked child fills this
            // control from its origin.
            buttonStandard.MouseDown += new MouseEventHandler(buttonStandard_MouseDown);
            buttonStandard.MouseUp += new MouseEventHandler(buttonStandard_MouseUp);
            buttonStandard.DoubleClick += new EventHandler(buttonStandard_DoubleClick);
            buttonStandard.DragDrop += new DragEventHandler(buttonStandard_DragDrop);
            buttonStandard.DragEnter += new DragEventHandler(buttonStandard_DragEnter);
            buttonStandard.DragLeave += new EventHandler(buttonStandard_DragLeave);
            buttonStandard.DragOver += new DragEventHandler(buttonStandard_DragOver);
            buttonStandard.Enter += new EventHandler(buttonStandard_Enter);
            buttonStandard.GiveFeedback += new GiveFeedbackEventHandler(buttonStandard_GiveFeedback);
            buttonStandard.GotFocus += new EventHandler(buttonStandard_GotFocus);
            buttonStandard.HelpRequested += new HelpEventHandler(buttonStandard_HelpRequested);
            buttonStandard.KeyDown += new KeyEventHandler(buttonStandard_KeyDown);
            buttonStandard.KeyPress += new KeyPressEventHandler(buttonStandard_KeyPress);
            buttonStandard.KeyUp += new KeyEventHandler(buttonStandard_KeyUp);
            buttonStandard.Leave += new EventHandler(buttonStandard_Leave);
            buttonStandard.LostFocus += new EventHandler(buttonStandard_LostFocus);
            buttonStandard.MouseCaptureChanged += new EventHandler(buttonStandard_MouseCaptureChanged);
            buttonStandard.MouseClick += new MouseEventHandler(buttonStandard_MouseClick);
            buttonStandard.MouseDoubleClick += new MouseEventHandler(buttonStandard_MouseDoubleClick);
            buttonStandard.MouseEnter += new EventHandler(buttonStandard_MouseEnter);
            buttonStandard.MouseHover += new EventHandler(buttonStandard_MouseHover);
            buttonStandard.MouseLeave += new EventHandler(buttonStandard_MouseLeave);
            buttonStandard.MouseMove += new MouseEventHandler(buttonStandard_MouseMove);
            buttonStandard.MouseWheel += new MouseEventHandler(buttonStandard_MouseWheel);
            buttonStandard.PreviewKeyDown += new PreviewKeyDownEventHandler(buttonStandard_PreviewKeyDown);
            buttonStandard.QueryContinueDrag += new QueryContinueDragEventHandler(buttonStandard_QueryContinueDrag);
            // The child is added after all its properties and handlers are set.
            this.Controls.Add(buttonStandard);
            this.ResumeLayout(false);
        }

        // Store last exit menu loop tickcount. Ticks are incremented in ms.
        // This is useful to detect if the OnMouseDown event was fired
        // when a menu was closed.
        int m_iExitMenuLoopTickCount = Environment.TickCount;
        /// <summary>
        /// Records when a menu's modal loop ends, so OnMouseDown can compare that time with the
        /// time of a press. The message is always passed on to the base.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // check if a exit msg is detected.
            int Msg = m.Msg;
            if (Msg == WM_EXITMENULOOP)
                m_iExitMenuLoopTickCount = Environment.TickCount;

            base.WndProc(ref m);
        }

        /// <summary>
        /// Keeps the child's cursor in step with this control's cursor.
        /// </summary>
        protected override void OnCursorChanged(EventArgs e)
        {
            if (buttonStandard != null)
                buttonStandard.Cursor = this.Cursor;
            base.OnCursorChanged(e);
        }

        /// <summary>
        /// When the standard button exists, it gets its own copy of BackImage with the transparency
        /// colour applied. BackImageChanged is raised in both modes.
        /// </summary>
        private void OnBackImageChanged()
        {
            if (buttonStandard != null)
            {
                if (this.BackImage == null)
                {
                    buttonStandard.Image = null;
                }
                else
                {
                    // new Bitmap(Image) makes a separate bitmap, so MakeTransparent does not touch
                    // the stored back image.
                    Bitmap bmpNew = new Bitmap(this.BackImage);
                    bmpNew.MakeTransparent(this.BackImageTransparentColor);
                    buttonStandard.Image = bmpNew;
                }
            }

            // Raise the event
            if (mBackImageChanged != null)
                mBackImageChanged(this, new EventArgs());
        }

        /// <summary>
        /// Keeps the child's tab index in step with this control's.
        /// </summary>
        protected override void OnTabIndexChanged(EventArgs e)
        {
            if (buttonStandard != null)
                buttonStandard.TabIndex = this.TabIndex;
            base.OnTabIndexChanged(e);
        }

        /// <summary>
        /// Keeps the child's caption in step with this control's Text.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (buttonStandard != null)
                buttonStandard.Text = this.Text;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// This and most buttonStandard_ handlers below call the base Control method directly, so
        /// the child's events are raised as this control's events without running this class's
        /// overrides; only MouseDown and MouseUp go through the overrides.
        /// </summary>
        private void buttonStandard_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        private void buttonStandard_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);
        }

        private void buttonStandard_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        private void buttonStandard_MouseWheel(object sender, MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        private void buttonStandard_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        private void buttonStandard_MouseLeave(object sender, EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        private void buttonStandard_MouseHover(object sender, EventArgs e)
        {
            base.OnMouseHover(e);
        }

        private void buttonStandard_MouseEnter(object sender, EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        private void buttonStandard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        private void buttonStandard_MouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        private void buttonStandard_MouseCaptureChanged(object sender, EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
        }

        private void buttonStandard_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
        }

        private void buttonStandard_Leave(object sender, EventArgs e)
        {
            base.OnLeave(e);
        }

        private void buttonStandard_KeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        private void buttonStandard_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        private void buttonStandard_KeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void buttonStandard_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            base.OnHelpRequested(hlpevent);
        }

        private void buttonStandard_GotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);
        }

        private void buttonStandard_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
        }

        private void buttonStandard_Enter(object sender, EventArgs e)
        {
            base.OnEnter(e);
        }

        private void buttonStandard_DragOver(object sender, DragEventArgs e)
        {
            base.OnDragOver(e);
        }

        private void buttonStandard_DragLeave(object sender, EventArgs e)
        {
            base.OnDragLeave(e);
        }

        private void buttonStandard_DragEnter(object sender, DragEventArgs e)
        {
            base.OnDragEnter(e);
        }

        private void buttonStandard_DragDrop(object sender, DragEventArgs e)
        {
            base.OnDragDrop(e);
        }

        private void buttonStandard_DoubleClick(object sender, EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Goes through this control's override, which in standard mode only calls the base.
        /// </summary>
        private void buttonStandard_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void buttonStandard_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// Fills a small downward triangle in the right 16-pixel strip, centred vertically. On an
        /// 80 x 24 button the points are (68, 12), (76, 12) and (72, 16): 8 pixels wide and 4 high.
        /// </summary>
        private void DrawArrow(Graphics g)
        {
            if (ShowDropDownArrow)
            {
                Point p1, p2, p3;

                // On MainBar backgrounds the default arrow colour is white; elsewhere it is
                // ForeColor. A set DropDownArrowColor overrides both.
                if (BackgroundType == ButtonBackgroundTypes.MainBar)
                {
                    using (SolidBrush Brush = new SolidBrush(m_DropDownArrowColor.IsEmpty ? Color.White : m_DropDownArrowColor))
                    {
                        // The triangle starts 4 pixels into the strip at half the height and
                        // points down.
                        p1 = new Point(this.ClientRectangle.X + this.ClientRectangle.Width
                            - cArrowRightArea + 4, this.ClientRectangle.Y + this.ClientRectangle.Height / 2);
                        p2 = new Point(p1.X + 8, p1.Y);
                        p3 = new Point(p1.X + 4, p1.Y + 4);

                        Point[] points = new Point[] { p1, p2, p3 };

                        g.FillPolygon(Brush, points);
                    }
                }
                else
                {
                    using (SolidBrush Brush = new SolidBrush(m_DropDownArrowColor.IsEmpty ? m_ForeColor : m_DropDownArrowColor))
                    {
                        p1 = new Point(this.ClientRectangle.X + this.ClientRectangle.Width
                            - cArrowRightArea + 4, this.ClientRectangle.Y + this.ClientRectangle.Height / 2);
                        p2 = new Point(p1.X + 8, p1.Y);
                        p3 = new Point(p1.X + 4, p1.Y + 4);

                        Point[] points = new Point[] { p1, p2, p3 };

                        g.FillPolygon(Brush, points);
                    }
                }
            }
        }
    }
}
