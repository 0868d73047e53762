/*
 * Keeps one application-wide colour scheme in static fields: colours for tabs, menus, title bars,
 * buttons and list views, two button colour tables, splash and logo images, and eight pre-drawn
 * background bitmaps for the main, title and command bars. The type initializer fills all of it
 * from the BlueOcean resources embedded in this assembly, then draws the bitmaps and loads the
 * default images. Load reads a scheme from a separate ColorScheme DLL, LoadXml reads one from an
 * XML file, and Reset goes back to the embedded defaults. All three run the same chain of colour
 * loaders, redraw the bitmaps and raise Changed; Load and LoadXml raise it only on success. Most
 * lookups take a value from the first non-null source among the scheme ResourceManager, the XML
 * data set and the embedded defaults, and static helpers paint the same striped bar backgrounds
 * into any Graphics.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Siemens.Runtime;
using String = System.String;
using Path = System.IO.Path;
using Siemens.Drawing;
using Diagnostics = Siemens.Diagnostics;

namespace Siemens.OptiClient.Forms
{
    /// <summary>
    /// All members shown are static, so every window shares one current scheme. The runtime runs
    /// the type initializer before the first use of any member, which means the defaults are always
    /// in place before a caller reads a colour.
    /// </summary>
    public sealed class OptiClientSchema
    {
        /// <summary>
        /// Category string passed to every Trace.WriteLine call in this class, so all scheme errors
        /// appear under one heading in the trace output.
        /// </summary>
        private const string Category = "COSMA";

        /// <summary>
        /// The prefix and suffix wrap a scheme name to form the scheme DLL file name. For scheme
        /// Night, Load joins COLORSCHEME_DLL_PATTERN_PREFIX, Night and .dll, and GetColorSchemes
        /// removes both parts again to report plain Night.
        /// </summary>
        private const string COLORSCHEME_DLL_PATTERN_PREFIX = @"Siemens.OptiClient.Forms.ColorScheme.";
        private const string COLORSCHEME_DLL_PATTERN_SUFFIX = @".dll";
        /// <summary>
        /// Wildcard form of the DLL name (prefix, star, suffix), used only as the search pattern
        /// for Directory.GetFiles in GetColorSchemes.
        /// </summary>
        private const string COLORSCHEME_DLL_PATTERN = COLORSCHEME_DLL_PATTERN_PREFIX + @"*" + COLORSCHEME_DLL_PATTERN_SUFFIX;
        /// <summary>
        /// The XML prefix holds the same text as the DLL prefix, so a DLL scheme and an XML scheme
        /// with the same name differ only in the extension. LoadXml hands prefix + name + suffix to
        /// XmlColorSchemeDataSet.LoadXml.
        /// </summary>
        private const string COLORSCHEME_XML_PATTERN_PREFIX = @"Siemens.OptiClient.Forms.ColorScheme.";
        private const string COLORSCHEME_XML_PATTERN_SUFFIX = @".xml";
        /// <summary>
        /// Search pattern that GetXmlColorSchemes passes to Directory.GetFiles to find scheme XML
        /// files next to the application.
        /// </summary>
        private const string COLORSCHEME_XML_PATTERN = COLORSCHEME_XML_PATTERN_PREFIX + @"*" + COLORSCHEME_XML_PATTERN_SUFFIX;

        /// <summary>
        /// Sizes of the pre-drawn bitmaps: title bars are 50 by 28 and main and command bars are 50
        /// by 36. cImgHeight also places the docking line in DrawMainBarImage at y = 28 + 3 = 31.
        /// </summary>
        private const int cImgWidth = 50;
        private const int cImgHeight = 28;
        private const int cMainImgHeight = 36;

        #region external events

        /// <summary>
        ///  Handler for the OptiClientSchema changed event. 
        /// </summary> 
        public static event OptiClientSchemaEventHandler Changed;

        #endregion

        #region ColorScheme

        /// <summary>
        /// Name of the scheme last applied by Load or LoadXml. It stays empty until one of them
        /// succeeds, and Reset does not clear it. LoadImage and GetImage build file and resource
        /// names from it.
        /// </summary>
        private static string sColorSchemeName = "";

        /// <summary> 
        /// Currently applied ColorSchemeName
        /// </summary> 
        public static string ColorSchemeName
        {
            get { return sColorSchemeName; }
        }

        #endregion

        #region Resources

        /// <summary>
        /// The embedded default resources, set once in InitInternalResources. Every three-way
        /// lookup ends in this manager, and Reset reads it directly by passing null for both other
        /// sources.
        /// </summary>
        private static System.Resources.ResourceManager rmBlueOcean;

        /// <summary>
        /// The order of steps matters. Colours must be loaded before the button tables, because
        /// InitButtonBackgroundColor copies the menu colours, and before the bitmaps are drawn,
        /// because the pens read the colour fields. Static field initializers, including the button
        /// arrays and m_TabSelectedColor, run before this body.
        /// </summary>
        static OptiClientSchema()
        {
            InitInternalResources();
            // Rebuilding a colour from R, G and B alone sets alpha to 255, which drops any
            // transparency in the resource string. Here only the selected, unselected and space
            // tab colours are rebuilt; LoadControlsColors later rebuilds all five tab colours.
            m_colorTabSelected = Color.FromArgb(m_colorTabSelected.R, m_colorTabSelected.G, m_colorTabSelected.B);
            m_colorTabUnselected = Color.FromArgb(m_colorTabUnselected.R, m_colorTabUnselected.G, m_colorTabUnselected.B);
            m_colorTabSpace = Color.FromArgb(m_colorTabSpace.R, m_colorTabSpace.G, m_colorTabSpace.B);
            // Passing null for both sources sends every lookup to rmBlueOcean, so the tables get
            // the same default values that InitInternalResources gives the single colour fields.
            InitButtonVerticalBorderColor(null, null);
            InitButtonBackgroundColor(null, null);

            // These are fixed-size drawing targets. DrawMainBarImage can later swap the two main
            // bar bitmaps for new ones sized to a background image, while the title and command
            // bar bitmaps keep these sizes because their drawing methods paint onto the existing
            // objects.
            m_bmpMainBarImageActive = new Bitmap(cImgWidth, cMainImgHeight);
            m_bmpMainBarImageInactive = new Bitmap(cImgWidth, cMainImgHeight);
            m_bmpTitleBarImageDockedActive = new Bitmap(cImgWidth, cImgHeight);
            m_bmpTitleBarImageDockedInactive = new Bitmap(cImgWidth, cImgHeight);
            m_bmpTitleBarImageFreeActive = new Bitmap(cImgWidth, cImgHeight);
            m_bmpTitleBarImageFreeInactive = new Bitmap(cImgWidth, cImgHeight);
            m_bmpCommandBarImageActive = new Bitmap(cImgWidth, cMainImgHeight);
            m_bmpCommandBarImageInactive = new Bitmap(cImgWidth, cMainImgHeight);

            // The empty style string selects the striped command bar. The background image fields
            // are still null at this point because InitializeImages runs next, so all eight
            // bitmaps get the drawn stripe pattern until a later Load or Reset redraws them.
            DrawBackgroundImages("");
            // Loads splash, about, logo, plus/minus and background images. Any failure is traced
            // and leaves the image fields as they were, which is null at startup.
            InitializeImages();
        }

        /// <summary>
        /// Loads the default images from Siemens.OptiClient.Forms.dll in the application folder. It
        /// is called from the static constructor and Reset, so it must not throw; every exception
        /// is caught and traced.
        /// </summary>
        private static void InitializeImages()
        {
            try
            {
                // The Forms DLL is loaded by path from AppPath, not taken from the running
                // assembly. If it is missing, LoadFrom throws, LoadImages never runs and no image
                // field changes. During Reset this means the previous scheme's images stay in
                // place.
                Assembly assemblyForms = Assembly.LoadFrom(System.IO.Path.Combine(Siemens.Runtime.Application.AppPath, "Siemens.OptiClient.Forms.dll"));
                ResourceManager rmBitmaps = new ResourceManager("Siemens.OptiClient.Forms.Bitmaps.BlueOcean", assemblyForms);
                // With the schema name BlueOcean, LoadImages first looks for files such as
                // BlueOcean.Splash in the images folder. It then fills any still-missing image
                // from the Bitmaps.BlueOcean resource set in that DLL.
                LoadImages("BlueOcean", ref rmBitmaps);
            }
            catch (Exception ex)
            {
                // Errors are written only when the diagnostics Trace.Active switch is on.
                // Otherwise the failure passes silently and the method still returns normally,
                // which the static constructor depends on.
                if (Siemens.Diagnostics.Trace.Active)
                {
                    System.Diagnostics.Trace.WriteLine(String.Format("error while generating splash bitmaps. message={0}", ex.Message), Category);
                }
            }
        }

        /// <summary>
        /// Reads the embedded defaults straight from rmBlueOcean, without the three-way lookup the
        /// load methods use. It fills every single colour field and also the EasyComColor colours.
        /// </summary>
        private static void InitInternalResources()
        {
            Assembly a = Assembly.GetExecutingAssembly();
			// The base name of the embedded scheme is found by scanning the manifest resource
			// names rather than being hard-coded, so the namespace prefix of the resource does not
			// matter.
			string[] names = a.GetManifestResourceNames();
            string blueOceanName = "";
			// The loop takes the first name that contains ColorScheme.BlueOcean. Removing
			// .resources turns a name such as X.ColorScheme.BlueOcean.resources into
			// X.ColorScheme.BlueOcean, the base name ResourceManager expects.
			foreach (string name in names)
            {
                if (name.IndexOf("ColorScheme.BlueOcean") >= 0)
                {
                    blueOceanName = name.Replace(".resources", "");
					break;
				}
			}
            rmBlueOcean = new System.Resources.ResourceManager(blueOceanName, Assembly.GetExecutingAssembly());

            // The nested EasyComColor class reads its colours from the same default manager. Its
            // fields are filled only through this call or through a later LoadColors.
            EasyComColor.InitInternalResources(rmBlueOcean);

            // Only the exact lower-case string true turns the extended design on. True, TRUE or a
            // missing key all give false, because string equality here is case-sensitive.
            m_bExtendedDesign		= (rmBlueOcean.GetString("ExtendedDesign") == "true");
			m_colorTabSelected		= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TabSelected"));
			m_colorTabUnselected	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TabUnselected"));
			m_colorTabForecolorActive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TabForecolorActive"));
			m_colorTabForecolorInactive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TabForeColorInactive"));
			// The tab space colour uses the same key as the main bar's uneven stripes. It
			// therefore matches FrameColorActive, except that the static constructor forces its
			// alpha to 255.
			m_colorTabSpace				= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleBarBackLinesUneven"));

            m_colorBtnForeColor = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ButtonForeColorEnabled"));
			m_colorBtnForeColorDisabled = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ButtonForeColorDisabled"));
			m_colorBtnPermPressedFrame = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BtnColorFramePermPressed"));
			m_colorBtnPermPressedMouseOverFrame = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BtnColorFramePermPressedMouseOver"));

			m_colorTitleForeColorActive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleForecolorActive"));
			m_colorTitleForeColorInactive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleForecolorInactive"));

			// Only the symbol forecolor passes Color.White as a second argument to
			// RealColorFromString, here and again in LoadControlsColors.
			m_colorSymbolForecolor		= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("SymbolForeColor"), Color.White);

			m_colorForeColorActive		= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ForeColorActive"));
			m_colorForeColorInactive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ForeColorInactive"));

			m_colorBackColorActive		= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BackColorActive"));
			m_colorBackColorInactive	= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BackColorInactive"));
			// At startup the gradient colours come from their own BackcolorGradient keys.
			// LoadControlsColors reads those keys only from a scheme DLL; for XML schemes and
			// Reset it reads BackColorActive and BackColorInactive instead.
			m_colorBackColorGradientFirst= ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BackcolorGradientFirst"));
			m_colorBackColorGradientLast = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("BackcolorGradientLast"));

			// This value is derived rather than read: a darker shade of the active back colour,
			// while the unselected colour is fixed RoyalBlue. No load method recalculates either
			// one, so both keep the default scheme's values after Load, LoadXml or Reset.
			m_TabSelectedColor = ControlPaint.Dark(m_colorBackColorActive);
			m_TabUnselectedColor = Color.RoyalBlue;

            m_colorMenuBackColor = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuBG"));
            m_colorMenuMouseOver = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuBGMouseOver"));
            m_colorMenuPermPressed = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuBGPermPressed"));
            m_colorMenuPermPressedMouseOver = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuBGPermPressedMouseOver"));
            m_colorMenuForeColorDisabled = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuForeColorDisabled"));
            m_colorMenuForeColorEnabled = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MenuForeColorEnabled"));


            // background
            m_ColorMainBarBackLinesEven = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleBarBackLinesEven"));
            // The main bar stripes use the TitleBarBackLines keys, so main and title bars share
            // stripe colours. DrawMainBarImage also uses the inactive title bar colours below for
            // inactive main bars.
            m_ColorMainBarBackLinesUneven = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleBarBackLinesUneven"));
            m_ColorMainBarBackDockingLine = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MainBarBackDockingLine"));
            m_ColorMainBarBackFinishingLine = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("MainBarBackFinishingLine"));
            m_ColorTitleBarBackLinesEvenInactive = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleBarBackLinesEvenInactive"));
            m_ColorTitleBarBackLinesUnevenInactive = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("TitleBarBackLinesUnevenInactive"));
            // Command bars have their own four stripe colours. DrawCommandBarImage uses them for
            // stripes or for the two ends of the gradient, and DrawCommandBarBackground uses them
            // when painting into a caller's Graphics.
            m_ColorCommandBarBackLinesEven = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("CommandBarBackLinesEven"));
            m_ColorCommandBarBackLinesUneven = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("CommandBarBackLinesUneven"));
            m_ColorCommandBarBackLinesEvenInactive = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("CommandBarBackLinesEvenInactive"));
            m_ColorCommandBarBackLinesUnevenInactive = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("CommandBarBackLinesUnevenInactive"));

            // Fiore
            m_ColorItemBackground = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewItemBackground"));
            // List-view colours read from the defaults. LoadControlsColors reloads them from a
            // scheme DLL when one is loaded; for XML schemes and Reset it reads these same
            // defaults again.
            m_ColorItemTopBorder = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewItemTopBorder"));
            m_ColorItemBottomBorder = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewItemBottomBorder"));
            m_ColorSelectedItemBack = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewSelectedItemBack"));
            m_ColorHeaderBackground = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewHeaderBackground"));
            m_ColorHeaderTopBorder = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewHeaderTopBorder"));
            m_ColorHeaderLeftBorder = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewHeaderLeftBorder"));
            m_ColorHeaderBottomBorder = ColorUtilities.RealColorFromString(rmBlueOcean.GetString("ListViewHeaderBottomBorder"));
        }
        #endregion


        #region Colors

        #region Extended Design

        /// <summary>
        /// Stays false until InitInternalResources reads ExtendedDesign. Each load method then sets
        /// it again, so it always reflects the scheme applied last.
        /// </summary>
        private static bool m_bExtendedDesign = false;

		/// <summary> 
		/// UseExtendedDesign
		/// </summary> 
        public static bool UseExtendedDesign
        {
            get { return m_bExtendedDesign; }
        }

		/// <summary> 
		/// Whether the scheme uses the refreshed client design; the same as UseExtendedDesign.
		/// </summary> 
        public static bool ClientRefreshSchema
        {
            get { return m_bExtendedDesign; }
        }

        #endregion

        #region Tab Control
        /// <summary>
        /// These are set in InitInternalResources and in LoadControlsColors. LoadControlsColors
        /// forces alpha 255 on all five; the static constructor forces it only on selected,
        /// unselected and space.
        /// </summary>
        private static Color m_colorTabSelected;
        private static Color m_colorTabUnselected;
        private static Color m_colorTabForecolorActive;
        private static Color m_colorTabForecolorInactive;
        private static Color m_colorTabSpace;

		/// <summary> 
        /// Tab Color for Selected Tab
		/// </summary> 
        public static Color TabColorSelected
        {
            get { return m_colorTabSelected; }
        }

		/// <summary> 
		/// Tab Color for Unselected Tab
		/// </summary> 
		public static Color TabColorUnselected
		{
			get { return m_colorTabUnselected; }
		}

		/// <summary> 
		/// Tab Color for Space behind the Tab
		/// </summary> 
		public static Color TabColorSpace
		{
			get { return m_colorTabSpace; }
		}

		/// <summary> 
		/// Tab Forecolor for Selected Tab
		/// </summary> 
		public static Color TabForecolorActive
		{
			get { return m_colorTabForecolorActive; }
        }

        /// <summary> 
        /// Tab Forecolor for Unselected Tab
        /// </summary> 
        public static Color TabForecolorInactive
        {
            get { return m_colorTabForecolorInactive; }
        }
        #endregion

        #region Menu Item

        /// <summary>
        /// Besides feeding their own getters, InitButtonBackgroundColor copies these colours into
        /// the MenuItemButton row of the button background table. They must therefore be loaded
        /// before that method runs, which every load path does.
        /// </summary>
        private static Color m_colorMenuBackColor;
        private static Color m_colorMenuMouseOver;
        private static Color m_colorMenuPermPressed;
        private static Color m_colorMenuPermPressedMouseOver;
        private static Color m_colorMenuForeColorDisabled;
        private static Color m_colorMenuForeColorEnabled;

        /// <summary> 
        /// Color for Menu Item background
        /// </summary> 
        public static Color MenuItemBackColor
        {
            get { return m_colorMenuBackColor; }
        }

        /// <summary> 
        /// Color for Menu Item perm pressed
        /// </summary> 
        public static Color MenuItemPermPressedColor
        {
            get { return m_colorMenuPermPressed; }
        }

        /// <summary> 
        /// Color for Menu Item perm pressed mouse over
        /// </summary> 
        public static Color MenuItemPermPressedMouseOverColor
        {
            get { return m_colorMenuPermPressedMouseOver; }
        }

        /// <summary> 
        /// Color for Menu Item mouse over
        /// </summary> 
        public static Color MenuItemMouseOverColor
        {
            get { return m_colorMenuMouseOver; }
        }

        /// <summary> 
        /// Color for Menu Item forecolor enabled
        /// </summary> 
        public static Color MenuItemForeColorEnabled
        {
            get { return m_colorMenuForeColorEnabled; }
        }

        /// <summary> 
        /// Color for Menu Item forecolor disabled
        /// </summary> 
        public static Color MenuItemForeColorDisabled
        {
            get { return m_colorMenuForeColorDisabled; }
        }

        #endregion

        #region Button

        /// <summary>
        /// Both tables are indexed as [(int)ButtonBackgroundTypes, (int)ButtonGraphStates,
        /// (int)GradientRanges]. Each dimension is sized by the Enum.GetValues count of its enum,
        /// and that count must exceed the largest cast value used: 3 for the types and 6 for the
        /// states written here. As field initializers, the arrays exist before the static
        /// constructor fills them.
        /// </summary>
        private static Color[,,] m_colorButtonVerticalBorder = new Color[Enum.GetValues(typeof(ButtonBackgroundTypes)).Length,Enum.GetValues(typeof(ButtonGraphStates)).Length,Enum.GetValues(typeof(GradientRanges)).Length];
        /// <summary>
        /// Same shape as the border table. It also fills the PermPressedMouseOver state and the
        /// MenuItemButton row, which the vertical border table leaves at default Color.
        /// </summary>
        private static Color[,,] m_colorButtonBackground = new Color[Enum.GetValues(typeof(ButtonBackgroundTypes)).Length,Enum.GetValues(typeof(ButtonGraphStates)).Length,Enum.GetValues(typeof(GradientRanges)).Length];
        private static Color m_colorBtnForeColor;
        private static Color m_colorBtnForeColorDisabled;
        private static Color m_colorBtnPermPressedFrame;
        private static Color m_colorBtnPermPressedMouseOverFrame;

		/// <summary> 
        /// Vertical border color for graphic buttons (e.g. application buttons
		/// </summary> 
        public static Color[,,] ButtonVerticalBorderColor
        {
            // Returns the live array, not a copy. A change made through it affects every button
            // that reads the table until the next Init call overwrites that entry.
            get { return m_colorButtonVerticalBorder; }
        }

		/// <summary> 
        /// Background color for graphic buttons (e.g. application buttons
		/// </summary> 
        public static Color[,,] ButtonBackgroundColor
        {
            // Also returns the live array. Load, LoadXml and Reset refill the same array object in
            // place, so a reference taken earlier sees the new colours.
            get { return m_colorButtonBackground; }
        }

        /// <summary> 
        /// Forecolor for Buttons
        /// </summary> 
        public static Color ButtonForeColorEnabled
        {
            get { return m_colorBtnForeColor; }
        }

        /// <summary> 
        /// Forecolor for disabled Buttons
        /// </summary> 
        public static Color ButtonForeColorDisabled
        {
            get { return m_colorBtnForeColorDisabled; }
        }

        /// <summary> 
        /// Framecolor for permanently pressed Buttons
        /// </summary> 
        public static Color ButtonPermPressedFrame
        {
            get { return m_colorBtnPermPressedFrame; }
        }

        /// <summary> 
        /// Framecolor for permanently pressed Buttons
        /// </summary> 
        public static Color ButtonPermPressedMouseOverFrame
        {
            // This is the frame colour for a permanently pressed button while the mouse is over
            // it, read from key BtnColorFramePermPressedMouseOver.
            get { return m_colorBtnPermPressedMouseOverFrame; }
        }

        #endregion

        #region General

        private static Color m_colorTitleForeColorActive;
        private static Color m_colorTitleForeColorInactive;

        /// <summary> 
        /// Forecolor for Title bar of the active window
        /// </summary> 
        public static Color TitleForeColorActive
        {
            get { return m_colorTitleForeColorActive; }
        }

        /// <summary> 
        /// Forecolor for Title bar of the inactive window
        /// </summary> 
        public static Color TitleForeColorInactive
        {
            get { return m_colorTitleForeColorInactive; }
        }

        /// <summary> 
		/// Frame color of active window
        /// </summary> 
		public static Color FrameColorActive
        {
            // The active frame shares the main bar's uneven stripe colour, key
            // TitleBarBackLinesUneven. One scheme entry therefore sets the frame, the stripes and
            // the tab space together.
            get { return m_ColorMainBarBackLinesUneven; }
        }

		/// <summary> 
		/// Frame color of inactive window
		/// </summary> 
		public static Color FrameColorInactive
		{
			// The inactive frame uses key TitleBarBackLinesUnevenInactive, the colour that
			// inactive main and title bars also use for their odd stripes.
			get { return m_ColorTitleBarBackLinesUnevenInactive; }
		}

		#endregion

		#region Symbol

		private static Color m_colorSymbolForecolor;

		/// <summary> 
        /// Forecolor of Symbol
		/// </summary> 
		public static Color SymbolForecolor
		{
			get { return m_colorSymbolForecolor; }
		}

		#endregion
		#region DockingWindow

		private static Color m_colorForeColorActive;
		private static Color m_colorForeColorInactive;

		/// <summary> 
        /// Forecolor for active DockingWindow / CommandBar
		/// </summary> 
		public static Color ForeColorActive
		{
			get { return m_colorForeColorActive; }
		}

		/// <summary> 
		/// Forecolor for inactive DockingWindow / CommandBar
		/// </summary> 
		public static Color ForeColorInactive
		{
			get { return m_colorForeColorInactive; }
        }
        #endregion

        #region Symbol

        private static Color m_colorBackColorGradientFirst;
        private static Color m_colorBackColorGradientLast;

        /// <summary> 
        /// First reference color for gradient backcolor of Symbol
        /// </summary> 
        public static Color BackColorGradientFirst
        {
            // Which key fills this value depends on the source: BackcolorGradientFirst from a
            // scheme DLL and at startup, and BackColorActive from an XML scheme or on Reset.
            get { return m_colorBackColorGradientFirst; }
        }

        /// <summary> 
        /// Last reference color for gradient backcolor of Symbol
        /// </summary> 
        public static Color BackColorGradientLast
        {
            get { return m_colorBackColorGradientLast; }
        }
        #endregion

        #region DockingWindow

        private static Color m_colorBackColorActive;
        private static Color m_colorBackColorInactive;

        /// <summary> 
        /// Background color for active DockingWindow / CommandBar
        /// </summary> 
        public static Color BackColorActive
        {
            get { return m_colorBackColorActive; }
        }

        /// <summary> 
        /// Background color for inactive DockingWindow / CommandBar
        /// </summary> 
        public static Color BackColorInactive
        {
            get { return m_colorBackColorInactive; }
        }
		#endregion

		#region easyCom Colors

		/// <summary>
		/// Holds its own static colour fields. Touching this nested class does not run the outer
		/// class's type initializer, so these properties return default Color until something has
		/// used OptiClientSchema itself.
		/// </summary>
		public sealed class EasyComColor
		{
			private static Color m_colorMeFace;
			private static Color m_colorMeBG;

			private static Color m_colorCallCircleFace;
			private static Color m_colorCallCircleBG;
			private static Color m_colorCallCircleFont;

			private static Color m_colorCallCircleOnholdFace;
			private static Color m_colorCallCircleOnholdBG;
			private static Color m_colorCallCircleOnholdFont;

			private static Color m_colorCallCircleMouseoverFace;
			private static Color m_colorCallCircleMouseOverBG;

			private static Color m_colorConference;
            private static Color m_colorIconState;
            private static Color m_colorIconAction;

            public static Color MeFace
			{
				get {return m_colorMeFace;}
			}

			public static Color MeBG
			{
				get {return m_colorMeBG;}
			}

			public static Color CallCircleFace
			{
				get {return m_colorCallCircleFace;}
			}

			public static Color CallCircleBG
			{
				get {return m_colorCallCircleBG;}
			}

			public static Color CallCircleFont
			{
				get {return m_colorCallCircleFont;}
			}

			public static Color CallCircleOnholdFace
			{
				get {return m_colorCallCircleOnholdFace;}
			}

			public static Color CallCircleOnholdBG
			{
				get {return m_colorCallCircleOnholdBG;}
			}

			public static Color CallCircleOnholdFont
			{
				get {return m_colorCallCircleOnholdFont;}
			}

			public static Color CallCircleMouseoverFace
			{
				get {return m_colorCallCircleMouseoverFace;}
			}

			public static Color CallCircleMouseOverBG
			{
				get {return m_colorCallCircleMouseOverBG;}
			}

			public static Color Conference
			{
				get {return m_colorConference;}
			}

			public static Color IconState
			{
				get {return m_colorIconState;}
            }

            public static Color IconAction
            {
                get { return m_colorIconAction; }
            }

            /// <summary>
            /// Called only from the outer InitInternalResources with the default manager. It reads
            /// each key directly, with no fallback chain.
            /// </summary>
            internal static void InitInternalResources(ResourceManager resources)
			{
                m_colorMeFace				= ColorUtilities.RealColorFromString(resources.GetString("easyComMeFace"));
				m_colorMeBG					= ColorUtilities.RealColorFromString(resources.GetString("easyComMeBG"));

                m_colorCallCircleFace		= ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleFace"));
				m_colorCallCircleBG			= ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleBG"));
				m_colorCallCircleFont		= ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleFont"));

				m_colorCallCircleOnholdFace = ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleOnholdFace"));
				m_colorCallCircleOnholdBG	= ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleOnholdBG"));
				m_colorCallCircleOnholdFont = ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleOnholdFont"));

				m_colorCallCircleMouseoverFace = ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleMouseoverFace"));
				m_colorCallCircleMouseOverBG   = ColorUtilities.RealColorFromString(resources.GetString("easyComCallCircleMouseOverBG"));

				m_colorConference = ColorUtilities.RealColorFromString(resources.GetString("easyComConference"));
				m_colorIconState = ColorUtilities.RealColorFromString(resources.GetString("easyComIconState"));
				m_colorIconAction = ColorUtilities.RealColorFromString(resources.GetString("easyComIconAction"));
			}

			/// <summary>
			/// Uses the same three-way lookup as the outer loaders, but the final fallback arrives
			/// as rmDefault instead of being read from rmBlueOcean. Every shown caller passes
			/// rmBlueOcean here.
			/// </summary>
			internal static void LoadColors(ref ResourceManager rmColorScheme, ref XmlColorSchemeDataSet xmlColorScheme, ref ResourceManager rmDefault)
			{
                // Load passes the scheme's manager, so easyComMeFace comes from the DLL. LoadXml
                // passes null and the data set, so it comes from the XML. Reset passes two nulls,
                // so it comes from rmDefault.
                m_colorMeFace = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComMeFace") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComMeFace") : rmDefault.GetString("easyComMeFace"));
                m_colorMeBG = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComMeBG") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComMeBG") : rmDefault.GetString("easyComMeBG"));

                m_colorCallCircleFace = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleFace") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleFace") : rmDefault.GetString("easyComCallCircleFace"));
                m_colorCallCircleBG = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleBG") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleBG") : rmDefault.GetString("easyComCallCircleBG"));
                m_colorCallCircleFont = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleFont") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleFont") : rmDefault.GetString("easyComCallCircleFont"));

                m_colorCallCircleOnholdFace = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleOnholdFace") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleOnholdFace") : rmDefault.GetString("easyComCallCircleOnholdFace"));
                m_colorCallCircleOnholdBG = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleOnholdBG") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleOnholdBG") : rmDefault.GetString("easyComCallCircleOnholdBG"));
                m_colorCallCircleOnholdFont = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleOnholdFont") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleOnholdFont") : rmDefault.GetString("easyComCallCircleOnholdFont"));

                m_colorCallCircleMouseoverFace = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleMouseoverFace") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleMouseoverFace") : rmDefault.GetString("easyComCallCircleMouseoverFace"));
                m_colorCallCircleMouseOverBG = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComCallCircleMouseOverBG") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComCallCircleMouseOverBG") : rmDefault.GetString("easyComCallCircleMouseOverBG"));

                m_colorConference = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComConference") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComConference") : rmDefault.GetString("easyComConference"));
                m_colorIconState = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComIconState") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComIconState") : rmDefault.GetString("easyComIconState"));
                m_colorIconAction = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("easyComIconAction") : (xmlColorScheme != null) ? xmlColorScheme.GetString("easyComIconAction") : rmDefault.GetString("easyComIconAction"));
            }
		}

		#endregion

		#endregion

		#region Images

		/// <summary>
		/// LoadImages fills these, each from the images folder first and from the scheme's bitmap
		/// resources second; a field stays null when neither source has the image. The two
		/// background images have no getters and only feed the bar bitmaps.
		/// </summary>
		private static Image imageSplash = null;
        private static Image imageAbout = null;
        private static Image imageLogo = null;
        private static Image imageBackgroundActive = null;
        private static Image imageBackgroundInactive = null;
        private static Image imagePlus = null;
        private static Image imageMinus = null;

        /// <summary>
        /// The getters return these same Bitmap objects. Title and command bar bitmaps are redrawn
        /// in place, so a held reference sees each redraw. DrawMainBarImage may instead swap the
        /// main bar fields for new objects.
        /// </summary>
        private static Bitmap m_bmpMainBarImageActive;
        private static Bitmap m_bmpMainBarImageInactive;
        private static Bitmap m_bmpTitleBarImageDockedActive;
        private static Bitmap m_bmpTitleBarImageDockedInactive;
        private static Bitmap m_bmpTitleBarImageFreeActive;
        private static Bitmap m_bmpTitleBarImageFreeInactive;
        private static Bitmap m_bmpCommandBarImageActive;
        private static Bitmap m_bmpCommandBarImageInactive;

		/// <summary> 
		/// LogoImage for OptiManager / Optiwindow 
		/// </summary> 
		public static Image LogoImage
		{
			// Null when neither the images folder nor the scheme resources held a logo.
			// LoadLogoImage returns this value when its own file lookup finds nothing.
			get { return imageLogo; }
		}

		/// <summary> 
		/// Splash Image for OptiManager / Optiwindow
		/// </summary> 
		public static Image SplashImage
		{
			get { return imageSplash; }
		}

		/// <summary> 
		/// Plus Image for Task Controls of OptiManager / Optiwindow
		/// </summary> 
		public static Image PlusImage
		{
			get { return imagePlus; }
		}

		/// <summary> 
		/// Minus Image for Task Controls of OptiManager / Optiwindow 
		/// </summary> 
		public static Image MinusImage
		{
			get { return imageMinus; }
		}

		/// <summary> 
		/// About Image for OptiManager / Optiwindow 
		/// </summary> 
		public static Image AboutImage
		{
			get { return imageAbout; }
		}


        /// <summary>
        /// Image for main bar with captions
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image MainBarImageActive
        {
            // The bitmap is 50 by 36 only while no active background image is set. With an image,
            // DrawMainBarImage replaces it with a bitmap the size of that image.
            get { return m_bmpMainBarImageActive; }
        }

        /// <summary>
        /// Image for inactive main bar with captions
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image MainBarImageInactive
        {
            get { return m_bmpMainBarImageInactive; }
        }

        /// <summary>
        /// Image for docked active title bar
        /// Type: Bitmap / Height: 28 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image TitleBarImageDockedActive
        {
            get { return m_bmpTitleBarImageDockedActive; }
        }

        /// <summary>
        /// Image for docked inactive title bar
        /// Type: Bitmap / Height: 28 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image TitleBarImageDockedInactive
        {
            get { return m_bmpTitleBarImageDockedInactive; }
        }

        /// <summary>
        /// Image for undocked active title bar
        /// Type: Bitmap / Height: 28 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image TitleBarImageFreeActive
        {
            get { return m_bmpTitleBarImageFreeActive; }
        }

        /// <summary>
        /// Image for undocked inactive title bar
        /// Type: Bitmap / Height: 28 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image TitleBarImageFreeInactive
        {
            get { return m_bmpTitleBarImageFreeInactive; }
        }

        /// <summary>
        /// Image for active command bar
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image CommandBarImageActive
        {
            get { return m_bmpCommandBarImageActive; }
        }

        /// <summary>
        /// Image for inactive command bar
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image CommandBarImageInactive
        {
            get { return m_bmpCommandBarImageInactive; }
        }

        /// <summary>
        /// Image for active freeform window
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image FreeFormImageActive
        {
            // Returns the command bar bitmap object itself, so free-form windows and command bars
            // always show the same background, including the gradient style.
            get { return m_bmpCommandBarImageActive; }
        }

        /// <summary>
        /// Image for inactive freeform window
        /// Type: Bitmap / Height: 36 Pixel / Width: 50 Pixel
        /// </summary>
        public static Image FreeFormImageInactive
        {
            get { return m_bmpCommandBarImageInactive; }
        }

        #endregion

        #region Logo & Splash Image Functions

        /// <summary>
        /// Redraws all eight bar bitmaps from the current colour fields and background images. Call
        /// it only after the colour loaders, since the pens read the fields while drawing. Each
        /// bitmap is passed by ref because DrawMainBarImage may assign a new one.
        /// </summary>
        private static void DrawBackgroundImages(string sCommandBarStyle)
        {
            DrawMainBarImage(ref m_bmpMainBarImageActive, true);
            DrawMainBarImage(ref m_bmpMainBarImageInactive, false);
            DrawCommandBarImage(ref m_bmpCommandBarImageActive, true, sCommandBarStyle);
            DrawCommandBarImage(ref m_bmpCommandBarImageInactive, false, sCommandBarStyle);
            DrawTitleBarImage(ref m_bmpTitleBarImageDockedActive, true, true);
            DrawTitleBarImage(ref m_bmpTitleBarImageDockedInactive, false, true);
            DrawTitleBarImage(ref m_bmpTitleBarImageFreeActive, true, false);
            DrawTitleBarImage(ref m_bmpTitleBarImageFreeInactive, false, false);
        }

        private static void DrawMainBarImage(ref Bitmap bmp, bool bActive)
        {
            // Active and inactive bars each use their own background image. A scheme that supplies
            // only the active image draws inactive main bars as stripes.
            Image img = bActive ? imageBackgroundActive : imageBackgroundInactive;

            if (img != null)
            {
                // A new bitmap of the image's own size replaces the field, so the main bar bitmap
                // takes the image's dimensions rather than 50 by 36. The image is then copied in
                // at full size.
                bmp = new Bitmap(img.Width, img.Height);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(img, 0, 0, img.Width, img.Height);
            }
            else
            {
                // Draws on whatever bitmap the field already holds. After a scheme that had a
                // background image, that is the image-sized bitmap, and the stripes then cover
                // that larger area.
                Graphics g = Graphics.FromImage(bmp);

                using (Pen DarkBlue = new Pen(ColorMainBarBackLinesEven, 2))
                using (Pen LightBlue = new Pen(ColorMainBarBackLinesUneven, 2))
                using (Pen Docking = new Pen(ColorMainBarBackDockingLine, 2))
                using (Pen Finishing = new Pen(ColorMainBarBackFinishingLine, 2))
                using (Pen GreyDark = new Pen(ColorTitleBarBackLinesEvenInactive, 2))
                using (Pen GreyLight = new Pen(ColorTitleBarBackLinesUnevenInactive, 2))
                {
                    Pen pen;

                    // Two-pixel pens at y = 1, 3, 5 and so on cover the height edge to edge, while
                    // j counts lines so the even and odd colours alternate. For the 36-pixel
                    // bitmap, i runs from 1 to 35: 18 lines with j from 0 to 17, and every even j
                    // uses the Even pen.
                    for (int i = 1, j = 0; i <= g.VisibleClipBounds.Height; i = i + 2, j++)
                    {
                        if (j % 2 == 0)
                        {
                            pen = bActive ? DarkBlue : GreyDark;
                        }
                        else
                        {
                            pen = bActive ? LightBlue : GreyLight;
                        }

                        g.DrawLine(pen, 0, i, g.VisibleClipBounds.Width, i);
                    }

                    // The docking line sits at y = cImgHeight + 3 = 31 across the full 50-pixel
                    // width. It uses the docking colour for both active and inactive bars.
                    g.DrawLine(Docking, 0, cImgHeight + 3, cImgWidth, cImgHeight + 3);
                }
            }
        }

        /// <summary>
        /// Draw TitleBar background, only lines but no shadow, for example for distinctive size bar of a multi document window
        /// </summary>
        /// <param name="bActive">Draw an active or inactive window</param>
        /// <param name="g">Graphics context in which should be drawn</param>
        /// <param name="X">X position</param>
        /// <param name="Y">Y position</param>
        /// <param name="Width">Width of the area</param>
        /// <param name="Height">Height of the area</param>
        public static void DrawTitleBarBackground(bool bActive, Graphics g, Single X, Single Y, Single Width, Single Height)
        {
            // Convenience overload that packs the four numbers into a RectangleF and draws exactly
            // like the rectangle version.
            DrawTitleBarBackground(bActive, g, new RectangleF(X, Y, Width, Height));
        }
        /// <summary>
        /// Draw TitleBar background, only lines but no shadow, for example for distinctive size bar of a multi document window
        /// </summary>
        /// <param name="bActive">Draw an active or inactive window</param>
        /// <param name="g">Graphics context in which should be drawn</param>
        /// <param name="rcBounds">Bounding rectangle of the area</param>
        public static void DrawTitleBarBackground(bool bActive, Graphics g, RectangleF rcBounds)
        {
            // Paints straight into the caller's Graphics over rcBounds, with nothing cached, using
            // the same stripe colours as the title and main bar bitmaps but starting at
            // rcBounds.Top + 1. The pens are disposed on exit, while the Graphics stays the
            // caller's.
            using (Pen DarkBlue = new Pen(ColorMainBarBackLinesEven, 2.0f))
            using (Pen LightBlue = new Pen(ColorMainBarBackLinesUneven, 2.0f))
            using (Pen Docking = new Pen(ColorMainBarBackDockingLine, 2.0f))
            using (Pen GreyDark = new Pen(ColorTitleBarBackLinesEvenInactive, 2.0f))
            using (Pen GreyLight = new Pen(ColorTitleBarBackLinesUnevenInactive, 2.0f))
            {
                Pen pen;
                // Example: Top 0 and Height 10 give f = 1, 3, 5, 7, 9, which is five lines with n
                // from 0 to 4, so the first, third and fifth lines use the even colour. The float
                // counter n still alternates because n % 2 on whole float values is 0 or 1.
                for (Single f = rcBounds.Top + 1.0f, n = 0f; f <= rcBounds.Bottom; f = f + 2.0f, n++)
                {
                    if (n % 2 == 0)
                    {
                        pen = bActive ? DarkBlue : GreyDark;
                    }
                    else
                    {
                        pen = bActive ? LightBlue : GreyLight;
                    }

                    // Each line spans from Left to Right at the float y. With a two-pixel pen, the
                    // last line can reach one pixel below Bottom.
                    g.DrawLine(pen, rcBounds.Left, f, rcBounds.Right, f);
                }
            }
        }


        /// <summary>
        /// Draws onto the existing bitmap, so the field keeps its 50 by 28 object. With a
        /// background image, the image is drawn at its own size from the origin, and any part of
        /// the bitmap outside it keeps its earlier pixels.
        /// </summary>
        private static Image DrawTitleBarImage(ref Bitmap bmp, bool bActive, bool bDocked)
        {
            Graphics g = Graphics.FromImage(bmp);
            Image img = bActive ? imageBackgroundActive : imageBackgroundInactive;

            // Uses the same background images as the main bar. Docked and free title bars differ
            // only in the stripe branch.
            if (img != null)
            {
                g.DrawImage(img, 0, 0, img.Width, img.Height);
            }
            else
            {
                using (Pen DarkBlue = new Pen(ColorMainBarBackLinesEven, 2))
                using (Pen LightBlue = new Pen(ColorMainBarBackLinesUneven, 2))
                using (Pen Docking = new Pen(ColorMainBarBackDockingLine, 2))
                using (Pen GreyDark = new Pen(ColorTitleBarBackLinesEvenInactive, 2))
                using (Pen GreyLight = new Pen(ColorTitleBarBackLinesUnevenInactive, 2))
                {
                    Pen pen;
                    // On the 28-pixel title bitmap, i runs from 1 to 27, giving 14 alternating
                    // lines with j from 0 to 13.
                    for (int i = 1, j = 0; i <= g.VisibleClipBounds.Height; i = i + 2, j++)
                    {
                        if (j % 2 == 0)
                        {
                            pen = bActive ? DarkBlue : GreyDark;
                        }
                        else
                        {
                            pen = bActive ? LightBlue : GreyLight;
                        }
                        g.DrawLine(pen, 0, i, g.VisibleClipBounds.Width, i);
                    }

                    // Only free (undocked) title bars get a docking-colour line near the top. It
                    // runs from x = -1 to width + 1 so it reaches both edges, and its ends sit at
                    // y 3 and y 2.
                    if (!bDocked)
                    {
                        g.DrawLine(Docking, -1, 3, g.VisibleClipBounds.Width + 1, 2);
                    }
                }
            }
            return bmp;
        }


		/// <summary>
		/// Draw CommandBar background, only lines but no shadow, for example for distinctive size bar of a multi document window
		/// </summary>
		/// <param name="bActive">Draw an active or inactive window</param>
		/// <param name="g">Graphics context in which should be drawn</param>
		/// <param name="x">X position</param>
		/// <param name="y">Y position</param>
		/// <param name="Width">Width of the area</param>
		/// <param name="Height">Height of the area</param>
		public static void DrawCommandBarBackground(bool bActive, Graphics g, Single x, Single y, Single Width, Single Height)
		{
			// Convenience overload that builds a RectangleF from x, y, Width and Height and
			// forwards it.
			DrawCommandBarBackground(bActive, g, new RectangleF(x, y, Width, Height));
		}
		/// <summary>
		/// Draw CommandBar background, only lines but no shadow, for example for distinctive size bar of a multi document window
		/// </summary>
		/// <param name="bActive">Draw an active or inactive window</param>
		/// <param name="g">Graphics context in which should be drawn</param>
		/// <param name="rcBounds">Bounding rectangle of the area</param>
		public static void DrawCommandBarBackground(bool bActive, Graphics g, RectangleF rcBounds)
        {
            // Uses the command bar colour keys, unlike DrawTitleBarBackground, which uses the
            // title and main bar stripe colours. The pens are disposed on exit.
            using (Pen DarkBlue = new Pen(ColorCommandBarBackLinesEven, 2.0f))
            using (Pen DarkGrey = new Pen(ColorCommandBarBackLinesEvenInactive, 2.0f))
            using (Pen LightBlue = new Pen(ColorCommandBarBackLinesUneven, 2.0f))
            using (Pen LightGrey = new Pen(ColorCommandBarBackLinesUnevenInactive, 2.0f))
            {
                Pen pen;
                // Lines are drawn while y < Bottom + 1. For Top 0 and Height 10 that gives y = 1,
                // 3, 5, 7, 9, the same five lines DrawTitleBarBackground draws for that rectangle.
                for (Single y = rcBounds.Top + 1.0f, i = 0; y < rcBounds.Bottom + 1.0f; y = y + 2.0f, i++)
                {
                    if (i % 2 == 0)
                    {
                        pen = bActive ? DarkBlue : DarkGrey;
                    }
                    else
                    {
                        pen = bActive ? LightBlue : LightGrey;
                    }

                    g.DrawLine(pen, rcBounds.Left, y, rcBounds.Right, y);
                }
            }
        }

        /// <summary>
        /// Paints the command bar bitmap in place, either as a vertical gradient or as stripes,
        /// depending on the scheme's CommandBarStyle string.
        /// </summary>
        private static Image DrawCommandBarImage(ref Bitmap bmp, bool bActive, string sCommandBarStyle)
		{
			Graphics g = Graphics.FromImage(bmp);

			// The comparison ignores case, so Gradient or GRADIENT also select the brush. Null,
			// the empty string the static constructor passes, or any other text selects stripes.
			if (sCommandBarStyle != null && sCommandBarStyle.ToLower() == "gradient")
			{
				Color cStart;
				Color cEnd;

				if (bActive)
				{
					cStart = ColorCommandBarBackLinesEven;
					cEnd = ColorCommandBarBackLinesUneven; 
				}
				else
				{	
					cStart = ColorCommandBarBackLinesEvenInactive;
					cEnd = ColorCommandBarBackLinesUnevenInactive; 
				}

				// The vertical brush covers the whole bitmap, running from the Even colour at the
				// top to the Uneven colour at the bottom; inactive bars use the two Inactive keys
				// instead.
				using (LinearGradientBrush b = new LinearGradientBrush(g.VisibleClipBounds, cStart, cEnd, LinearGradientMode.Vertical))
				{
					g.FillRectangle(b, g.VisibleClipBounds);
				}
			}
			else
			{
				using (Pen DarkBlue = new Pen(ColorCommandBarBackLinesEven, 2))
				using (Pen LightBlue = new Pen(ColorCommandBarBackLinesUneven, 2))
				using (Pen GreyDark = new Pen(ColorCommandBarBackLinesEvenInactive, 2))
				using (Pen GreyLight = new Pen(ColorCommandBarBackLinesUnevenInactive, 2))
				{
					Pen pen;
					// On the 36-pixel command bitmap this draws 18 alternating two-pixel lines,
					// the same layout as the main bar's stripe branch.
					for (int i = 1, j = 0; i <= g.VisibleClipBounds.Height; i = i + 2, j++)
					{
						if (j % 2 == 0)
						{
							pen = bActive ? DarkBlue : GreyDark;
						}
						else
						{
							pen = bActive ? LightBlue : GreyLight;
						}
						g.DrawLine(pen, 0, i, g.VisibleClipBounds.Width, i);
					}
				}
			}

			return bmp;
		}

        #endregion

        #region Folder / TaskView Controls Colors

        /// <summary>
        /// Initializers run before the static constructor, while m_colorBackColorActive still holds
        /// default Color. InitInternalResources later reassigns both fields with values from the
        /// loaded scheme.
        /// </summary>
        private static Color m_TabSelectedColor = ControlPaint.Dark(m_colorBackColorActive);
        private static Color m_TabUnselectedColor = Color.RoyalBlue;

		#endregion
		#region LoadXml

		/// <summary>
		/// Applies an XML scheme in three guarded stages: read the file, read the colours, redraw
		/// the bitmaps. A failed stage traces, returns false and skips both the event and the name
		/// update, but colours already set by earlier loaders stay set. Images are not reloaded, so
		/// splash, logo and background images remain those of the previous scheme.
		/// </summary>
		public static bool LoadXml(string sXmlColorScheme)
		{
			// Stays null, so every three-way lookup in the loaders picks the XML data set.
			ResourceManager rmClrSchm = null;
			XmlColorSchemeDataSet xmlClrSchm;

			try
			{
				xmlClrSchm = new XmlColorSchemeDataSet();
				// For scheme Night the name passed is the XML prefix followed by Night and .xml.
				// How that name is turned into a file location is up to
				// XmlColorSchemeDataSet.LoadXml.
				xmlClrSchm.LoadXml(COLORSCHEME_XML_PATTERN_PREFIX + sXmlColorScheme + COLORSCHEME_XML_PATTERN_SUFFIX);
            }
            catch (Exception ex)
            {
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while loading xml file. message={0}", ex.Message), Category);
				}
				return false;
			}

			try
			{
				// LoadControlsColors must run before InitButtonBackgroundColor, which copies the
				// freshly loaded menu colours into the MenuItemButton row.
				LoadControlsColors(ref rmClrSchm, ref xmlClrSchm);
				InitButtonBackgroundColor(rmClrSchm, xmlClrSchm);
				InitButtonVerticalBorderColor(rmClrSchm, xmlClrSchm);
				LoadButtonColors(ref rmClrSchm, ref xmlClrSchm);
				LoadBackImageColors(ref rmClrSchm, ref xmlClrSchm);
                // rmBlueOcean is passed as the explicit last fallback for the easyCom colours.
                // With rmClrSchm null, the XML data set supplies them.
                EasyComColor.LoadColors(ref rmClrSchm, ref xmlClrSchm, ref rmBlueOcean);
			}
            catch (Exception ex)
            {
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while reading xml colors. message={0}", ex.Message), Category);
				}
				return false;
			}

			string sCommandBarStyle;
			try
			{
				// Since rmClrSchm is null, the style comes from the XML entry CommandBarStyle.
				// Only the text gradient, in any case, changes the command bar drawing.
				sCommandBarStyle = ((rmClrSchm != null) ? rmClrSchm.GetString("CommandBarStyle") : (xmlClrSchm != null) ? xmlClrSchm.GetString("CommandBarStyle") : rmBlueOcean.GetString("CommandBarStyle"));
				DrawBackgroundImages(sCommandBarStyle);
            }
            catch (Exception ex)
            {
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while generating images. message={0}", ex.Message), Category);
				}
				return false;
			}

			#region Event 

			//  Raise event
			if (Changed!= null)
			{
				// Handlers run before sColorSchemeName is updated. During the event,
				// ColorSchemeName, and LoadImage and GetImage which build names from it, still use
				// the previous scheme's name.
				Changed(new System.EventArgs());
			}
			#endregion

			// The name is recorded only after every stage has succeeded, so a failed LoadXml
			// leaves the old name in place.
			sColorSchemeName = sXmlColorScheme;

			return true;
		}
		#endregion
		#region Load

		/// <summary> 
		/// Load colors for the singleton OptiClientSchema
		/// </summary> 
		public static bool Load(string schemaName)
		{
            // Takes the scheme DLL folder from the runtime AppPath. GetColorSchemes lists from the
            // WinForms StartupPath instead.
            string sPath = Siemens.Runtime.Application.AppPath;
			return Load(sPath, schemaName);
		}

		/// <summary> 
		/// Load colors and images for the singleton OptiClientSchema from the ColorScheme library in the given path
		/// </summary> 
		public static bool Load(string sPath, string schemaName)
		{
			// An empty path or name is traced and rejected with false before anything is loaded or
			// changed.
			if (String.IsNullOrEmpty(sPath))
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine("OptiClientSchema.Load with wrong Path", Category);
				}
				return false;
			}

			if (String.IsNullOrEmpty(schemaName))
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine("OptiClientSchema.Load with wrong SchemaName", Category);
				}
				return false;
			}

			Assembly assemblyColorScheme;
			try
			{
				// For scheme Night in folder P, the file loaded is P combined with the DLL prefix,
				// Night and .dll. A missing or invalid file throws here and is reported as false.
				assemblyColorScheme = Assembly.LoadFrom(System.IO.Path.Combine(sPath, COLORSCHEME_DLL_PATTERN_PREFIX + schemaName + COLORSCHEME_DLL_PATTERN_SUFFIX));
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while loading assembly. message = {0}", ex.Message), Category);
				}
				return false;
			}

			string sCommandBarStyle = "";
			ResourceManager rmClrSchm;
			XmlColorSchemeDataSet xmlClrSchm;
			try
			{
				// The colour resource set inside the DLL is named prefix + Night +
				// .ColorScheme.Night. Constructing the ResourceManager reads nothing yet; a
				// missing resource set first fails at GetString below and lands in this catch.
				rmClrSchm = new ResourceManager(COLORSCHEME_DLL_PATTERN_PREFIX + schemaName + ".ColorScheme." + schemaName, assemblyColorScheme);
				// Set to null so every lookup in the loaders takes the DLL manager.
				xmlClrSchm = null;
				// rmClrSchm has just been created and is never null here, so the first branch is
				// taken and the style is read from the DLL's CommandBarStyle entry.
				sCommandBarStyle = ((rmClrSchm != null) ? rmClrSchm.GetString("CommandBarStyle") : (xmlClrSchm != null) ? xmlClrSchm.GetString("SymbolForeColor") : rmBlueOcean.GetString("SymbolForeColor"));
				// Same loader order as LoadXml: the control colours, including the menu colours,
				// come before the button tables that copy them.
				LoadControlsColors(ref rmClrSchm, ref xmlClrSchm);
				InitButtonBackgroundColor(rmClrSchm, xmlClrSchm);
				InitButtonVerticalBorderColor(rmClrSchm, xmlClrSchm);
				LoadButtonColors(ref rmClrSchm, ref xmlClrSchm);
				LoadBackImageColors(ref rmClrSchm, ref xmlClrSchm);
				EasyComColor.LoadColors(ref rmClrSchm, ref xmlClrSchm, ref rmBlueOcean);
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while loading resources. message={0}", ex.Message), Category);
				}
				return false;
			}

			try
			{
				// The bitmaps come from the resource set prefix + Night + .Bitmaps.Night. The
				// images are loaded before DrawBackgroundImages, so the main and title bars can
				// use the scheme's background images.
				ResourceManager rmBitmaps = new ResourceManager(COLORSCHEME_DLL_PATTERN_PREFIX + schemaName + ".Bitmaps." + schemaName, assemblyColorScheme);
				LoadImages(schemaName, ref rmBitmaps);
				DrawBackgroundImages(sCommandBarStyle);
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while generating splash bitmaps. message={0}", ex.Message), Category);
				}
				return false;
			}

			#region Event 

			//  Raise event
			if (Changed != null)
			{
				// As in LoadXml, handlers see the previous ColorSchemeName because the name is
				// stored after the event.
				Changed(new System.EventArgs());
			}
			#endregion

			// Stored only after all stages succeed. A false return leaves the name of the scheme
			// loaded before.
			sColorSchemeName = schemaName;

			return true;
		}

        /// <summary>
        /// Lists scheme names by file name only and does not check that a DLL actually holds scheme
        /// resources. An empty array means no matching file exists.
        /// </summary>
        public static string[] GetColorSchemes()
        {
            // Directory.GetFiles returns full paths that begin with the folder as given, which is
            // what makes the prefix removal below work.
            string[] s = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, COLORSCHEME_DLL_PATTERN);
			for (int i = 0; i < s.Length; i++)
			{
				// Example: StartupPath\ followed by prefix + Night + .dll becomes Night once the
				// folder-plus-prefix text and then .dll are removed. Replace removes every
				// occurrence, not just the first.
				s[i] = s[i].Replace(System.Windows.Forms.Application.StartupPath + @"\" + COLORSCHEME_DLL_PATTERN_PREFIX, "");
				s[i] = s[i].Replace(COLORSCHEME_DLL_PATTERN_SUFFIX, "");
			}
			return s;
		}
		/// <summary>
		/// Same listing for XML schemes, also in StartupPath. The names returned are what LoadXml
		/// expects.
		/// </summary>
		public static string[] GetXmlColorSchemes()
		{
			string[] s = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, COLORSCHEME_XML_PATTERN);
			for (int i = 0; i < s.Length; i++)
			{
				s[i] = s[i].Replace(System.Windows.Forms.Application.StartupPath + @"\" + COLORSCHEME_XML_PATTERN_PREFIX, "");
				s[i] = s[i].Replace(COLORSCHEME_XML_PATTERN_SUFFIX, "");
			}
			return s;
		}

		#endregion

		#region ResetColors

        /// <summary> 
        /// Reset Colors and images for the singleton OptiClientSchema to Default
        /// </summary> 
        public static void Reset()
        {
			// Unlike Load and LoadXml, every step sits in one try. If a step throws, the remaining
			// steps are skipped, yet Changed is still raised. sColorSchemeName is not touched, so
			// ColorSchemeName keeps the last loaded name.
			try
			{
				// Both sources are null, so every three-way lookup falls through to rmBlueOcean.
				ResourceManager rm = null;
				XmlColorSchemeDataSet xml = null;
				LoadControlsColors(ref rm, ref xml);
				InitButtonBackgroundColor(rm, xml);
				InitButtonVerticalBorderColor(rm, xml);
				LoadButtonColors(ref rm, ref xml);
				LoadBackImageColors(ref rm, ref xml);
				EasyComColor.LoadColors(ref rm, ref xml, ref rmBlueOcean);
				// The images are reloaded before the redraw so the bars use the default background
				// images. If the Forms DLL cannot be loaded, InitializeImages swallows the error
				// and the previous scheme's images stay.
				InitializeImages();
				// The style comes straight from the defaults, so default command bars switch to a
				// gradient only if the embedded entry says gradient.
				DrawBackgroundImages(rmBlueOcean.GetString("CommandBarStyle"));
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while loading resources. message={0}", ex.Message), Category);
				}
			}

			#region Event 

			//  Raise event
			if (Changed != null)
			{
				// Raised even after a traced failure above, so listeners repaint with whatever
				// state the partly finished reset left.
				Changed(new System.EventArgs());
			}
			#endregion
		}

        #endregion
        #region LoadImage
        /// <summary>
        /// Looks in AppPath\images for a scheme-specific file first, then for the plain name. For
        /// scheme Night and name Logo.png it tries Night.Logo.png, then Logo.png; null means
        /// neither was found.
        /// </summary>
        public static Image LoadImage(string sImageName)
        {
            string sImageFolder = Path.Combine(Siemens.Runtime.Application.AppPath, "images");

            string sFileName = ColorSchemeName + "." + sImageName;
            Image img = ImageUtilities.LoadImage(sImageFolder, sFileName);
            if (img != null)
                return img;

            // Second try without the scheme prefix, so one shared file serves every scheme that
            // has no file of its own.
            return ImageUtilities.LoadImage(sImageFolder, sImageName);
        }

        /// <summary>
        /// Loads the logo of the given name from the images folder (see LoadImage); without such
        /// a file, the logo of the scheme.
        /// </summary>
        public static Image LoadLogoImage(string sImageName)
        {
            Image img = LoadImage(sImageName);
            return img != null ? img : LogoImage;
        }

		/// <summary> 
		/// Convenience function to load bitmaps from the ColorScheme library.
		/// </summary> 
		/// <param name="sImageName">complete name of the resource without "images.", for example: Account.ico</param> 
        public static Image GetImage(string sImageName)
        {
			Assembly assemblyColorScheme = null;
			try
			{
				// Loads the current scheme's DLL by path on every call. If that fails, the error
				// is traced, assemblyColorScheme stays null and execution continues into the
				// second try.
				assemblyColorScheme = Assembly.LoadFrom(System.IO.Path.Combine(Siemens.Runtime.Application.AppPath, COLORSCHEME_DLL_PATTERN_PREFIX + ColorSchemeName + COLORSCHEME_DLL_PATTERN_SUFFIX));
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while loading assembly. message = {0}", ex.Message), Category);
				}
			}

			try
			{
                // With a null assembly the ResourceManager constructor throws
                // ArgumentNullException, which the catch below turns into a null result.
                ResourceManager rmBmp = new ResourceManager(COLORSCHEME_DLL_PATTERN_PREFIX + ColorSchemeName + ".Bitmaps." + ColorSchemeName, assemblyColorScheme);
				if (rmBmp != null)
				{
					// GetObject returns null for an unknown name, so the method returns null. An
					// entry that is not an Image throws InvalidCastException, which is caught and
					// also gives null.
					return (Image)rmBmp.GetObject(sImageName);
				}
			}
			catch (Exception ex)
			{
				if (Siemens.Diagnostics.Trace.Active)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("error while getting image from the ColorScheme library. message={0}", ex.Message), Category);
				}
            }

			return null;
		}

        /// <summary> 
        /// Load bitmaps from Assembly with resources
        /// </summary> 
        private static void LoadImages(string schemaName, ref ResourceManager rmBitmaps)
        {
			#region ColorSchemeUp/images

			// File names take the form <schema>.Splash, <schema>.About and so on, inside
			// AppPath\images. Extension handling is left to ImageUtilities.LoadImage.
			string sImageFolder = Path.Combine(Siemens.Runtime.Application.AppPath, "images");

            // Every field is reassigned on each call, so no image from an earlier scheme survives.
            // The file result, which may be null, replaces the old value first.
            imageSplash = ImageUtilities.LoadImage(sImageFolder, schemaName + ".Splash");
            imageAbout = ImageUtilities.LoadImage(sImageFolder, schemaName + ".About");
            imageLogo = ImageUtilities.LoadImage(sImageFolder, schemaName + ".Logo");
            imageBackgroundActive = ImageUtilities.LoadImage(sImageFolder, schemaName + ".Background");
            imageBackgroundInactive = ImageUtilities.LoadImage(sImageFolder, schemaName + ".BackgroundInactive");
            imagePlus = ImageUtilities.LoadImage(sImageFolder, schemaName + ".Plus");
            imageMinus = ImageUtilities.LoadImage(sImageFolder, schemaName + ".Minus");
            #endregion
            #region ColorScheme Assembly

            // Resources only fill images still missing after the file lookup. With a null manager,
            // only file images are used.
            if (rmBitmaps != null)
            {
                if (imageSplash == null)
                {
                    // GetObject gives null for a name missing from an existing resource set. A
                    // missing resource set throws instead, which Load reports as false and
                    // InitializeImages only traces.
                    imageSplash = (Image)rmBitmaps.GetObject("Splash.Image");
                }

                if (imageAbout == null)
                {
                    imageAbout = (Image)rmBitmaps.GetObject("About.Image");
                }

                if (imageLogo == null)
                {
                    imageLogo = (Image)rmBitmaps.GetObject("Logo.Image");
                }

                if (imageBackgroundActive == null)
                {
                    // In the resources the background images are named Mainbackground.Image and
                    // MainbackgroundInactive.Image, unlike the file names Background and
                    // BackgroundInactive.
                    imageBackgroundActive = (Image)rmBitmaps.GetObject("Mainbackground.Image");
                }

                if (imageBackgroundInactive == null)
                {
                    imageBackgroundInactive = (Image)rmBitmaps.GetObject("MainbackgroundInactive.Image");
                }

                if (imagePlus == null)
                {
                    imagePlus = (Image)rmBitmaps.GetObject("Plus.Image");
                }

                if (imageMinus == null)
                {
                    imageMinus = (Image)rmBitmaps.GetObject("Minus.Image");
                }
            }

            #endregion	
        }


        #endregion
        #region LoadControlsColors

        /// <summary>
        /// Fixed Magenta, not read from any scheme, so every scheme uses the same colour key for
        /// transparency.
        /// </summary>
        public static Color TransparentColor
        {
            get { return Color.Magenta; }
        }

        /// <summary> 
        /// Colors for the backgound of the main bar window
        /// </summary> 
        public static Color ColorMainBarBackLinesEven
        {
            get { return m_ColorMainBarBackLinesEven; }
        }
        private static Color m_ColorMainBarBackLinesEven;

        /// <summary> 
        /// Colors for the backgound of the main bar window
        /// </summary> 
        public static Color ColorMainBarBackLinesUneven
        {
            get { return m_ColorMainBarBackLinesUneven; }
        }
        private static Color m_ColorMainBarBackLinesUneven;

        /// <summary> 
        /// Colors for the backgound of the main bar window
        /// </summary> 
        public static Color ColorMainBarBackDockingLine
        {
            get { return m_ColorMainBarBackDockingLine; }
        }
        private static Color m_ColorMainBarBackDockingLine;

        /// <summary> 
        /// Colors for the backgound of the main bar window
        /// </summary> 
        private static Color ColorMainBarBackFinishingLine
        {
            get { return m_ColorMainBarBackFinishingLine; }
        }
        private static Color m_ColorMainBarBackFinishingLine;

        /// <summary> 
        /// Colors for the backgound of the title bar window when inactive
        /// </summary> 
        private static Color ColorTitleBarBackLinesEvenInactive
        {
            get { return m_ColorTitleBarBackLinesEvenInactive; }
        }
        private static Color m_ColorTitleBarBackLinesEvenInactive;

        /// <summary> 
        /// Colors for the backgound of the title bar window when inactive
        /// </summary> 
        private static Color ColorTitleBarBackLinesUnevenInactive
        {
            get { return m_ColorTitleBarBackLinesUnevenInactive; }
        }
        private static Color m_ColorTitleBarBackLinesUnevenInactive;

        /// <summary> 
        /// Colors for the backgound of the command bar window
        /// </summary> 
        public static Color ColorCommandBarBackLinesEven
        {
            get { return m_ColorCommandBarBackLinesEven; }
        }
        private static Color m_ColorCommandBarBackLinesEven;

        /// <summary> 
        /// Colors for the backgound of the command bar window
        /// </summary> 
        public static Color ColorCommandBarBackLinesUneven
        {
            get { return m_ColorCommandBarBackLinesUneven; }
        }
        private static Color m_ColorCommandBarBackLinesUneven;

        /// <summary> 
        /// Colors for the backgound of the command bar window
        /// </summary> 
        public static Color ColorCommandBarBackLinesEvenInactive
        {
            get { return m_ColorCommandBarBackLinesEvenInactive; }
        }
        private static Color m_ColorCommandBarBackLinesEvenInactive;

        /// <summary> 
        /// Colors for the backgound of the command bar window
        /// </summary> 
        public static Color ColorCommandBarBackLinesUnevenInactive
        {
            get { return m_ColorCommandBarBackLinesUnevenInactive; }
        }
        private static Color m_ColorCommandBarBackLinesUnevenInactive;


        /// <summary> 
        /// Color for selected item / tab selected back color
        /// </summary> 
        public static Color ColorSelectedItemBack
        {
            get { return m_ColorSelectedItemBack; }
        }
        private static Color m_ColorSelectedItemBack;

        /// <summary> 
        /// Color for listview itembackground
        /// </summary>
        public static Color ColorItemBackground
        {
            get { return m_ColorItemBackground; }
        }
        private static Color m_ColorItemBackground;

        /// <summary>
        /// Color for listview item topborder
        /// </summary>
        public static Color ColorItemTopBorder
        {
            get { return m_ColorItemTopBorder; }
        }
        private static Color m_ColorItemTopBorder;

        /// <summary>
        /// Color for listview item bottomborder
        /// </summary>
        public static Color ColorItemBottomBorder
        {
            get { return m_ColorItemBottomBorder; }
        }
        private static Color m_ColorItemBottomBorder;

        /// <summary>
        /// Color for listview header background
        /// </summary>
        public static Color ColorHeaderBackground
        {
            get { return m_ColorHeaderBackground; }
        }
        private static Color m_ColorHeaderBackground;

        /// <summary>
        /// Color for listview header top border
        /// </summary>
        public static Color ColorHeaderTopBorder
        {
            get { return m_ColorHeaderTopBorder; }
        }
        private static Color m_ColorHeaderTopBorder;

        /// <summary>
        /// Color for listview header left border
        /// </summary>
        public static Color ColorHeaderLeftBorder
        {
            get { return m_ColorHeaderLeftBorder; }
        }
        private static Color m_ColorHeaderLeftBorder;

        /// <summary>
        /// Color for listview header bottom border
        /// </summary>
        public static Color ColorHeaderBottomBorder
        {
            get { return m_ColorHeaderBottomBorder; }
        }
        private static Color m_ColorHeaderBottomBorder;

        /// <summary>
        /// Fills the general colours, the tab colours, the menu colours and the list-view colours.
        /// The source is chosen once per call by null checks, so a key missing from a scheme DLL is
        /// not retried in the defaults; the null that GetString returns for a missing key goes to
        /// RealColorFromString.
        /// </summary>
        private static void LoadControlsColors(ref ResourceManager rmColorScheme, ref XmlColorSchemeDataSet xmlColorScheme)
        {
            // Only the exact lower-case true enables the extended design. Any other value,
            // including null, gives false.
            m_bExtendedDesign						= ((rmColorScheme != null) ? rmColorScheme.GetString("ExtendedDesign") : (xmlColorScheme != null) ? xmlColorScheme.GetString("ExtendedDesign") : rmBlueOcean.GetString("ExtendedDesign")) == "true";
            m_colorTitleForeColorActive             = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleForecolorActive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleForecolorActive") : rmBlueOcean.GetString("TitleForecolorActive"));
            m_colorTitleForeColorInactive           = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleForecolorInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleForecolorInactive") : rmBlueOcean.GetString("TitleForecolorInactive"));
            m_colorSymbolForecolor                  = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("SymbolForeColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("SymbolForeColor") : rmBlueOcean.GetString("SymbolForeColor"), Color.White);
            m_colorForeColorActive                  = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("ForeColorActive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("ForeColorActive") : rmBlueOcean.GetString("ForeColorActive"));
            m_colorForeColorInactive                = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("ForeColorInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("ForeColorInactive") : rmBlueOcean.GetString("ForeColorInactive"));
            m_colorBackColorActive                  = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BackColorActive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BackColorActive") : rmBlueOcean.GetString("BackColorActive"));
            m_colorBackColorInactive                = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BackColorInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BackColorInactive") : rmBlueOcean.GetString("BackColorInactive"));
            // A scheme DLL supplies BackcolorGradientFirst and BackcolorGradientLast. XML schemes
            // and the defaults supply BackColorActive and BackColorInactive here, so the gradient
            // then runs between the two back colours.
            m_colorBackColorGradientFirst           = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BackcolorGradientFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BackColorActive") : rmBlueOcean.GetString("BackColorActive"));
            m_colorBackColorGradientLast            = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BackcolorGradientLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BackColorInactive") : rmBlueOcean.GetString("BackColorInactive"));

            m_colorTabSelected						= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TabSelected") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TabSelected") : rmBlueOcean.GetString("TabSelected"));
            // Each tab colour is rebuilt with alpha 255 right after it is read, so tabs are always
            // drawn opaque whatever the scheme string holds.
            m_colorTabSelected = Color.FromArgb(m_colorTabSelected.R, m_colorTabSelected.G, m_colorTabSelected.B);
            m_colorTabUnselected					= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TabUnselected") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TabUnselected") : rmBlueOcean.GetString("TabUnselected"));
            m_colorTabUnselected = Color.FromArgb(m_colorTabUnselected.R, m_colorTabUnselected.G, m_colorTabUnselected.B);
            m_colorTabForecolorActive				= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TabForecolorActive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TabForecolorActive") : rmBlueOcean.GetString("TabForecolorActive"));
            m_colorTabForecolorActive = Color.FromArgb(m_colorTabForecolorActive.R, m_colorTabForecolorActive.G, m_colorTabForecolorActive.B);
            m_colorTabForecolorInactive				= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TabForeColorInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TabForeColorInactive") : rmBlueOcean.GetString("TabForeColorInactive"));
            m_colorTabForecolorInactive = Color.FromArgb(m_colorTabForecolorInactive.R, m_colorTabForecolorInactive.G, m_colorTabForecolorInactive.B);
            // The tab space reuses key TitleBarBackLinesUneven, which is also the active frame and
            // main bar stripe colour.
            m_colorTabSpace							= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleBarBackLinesUneven") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleBarBackLinesUneven") : rmBlueOcean.GetString("TitleBarBackLinesUneven"));
            m_colorTabSpace = Color.FromArgb(m_colorTabSpace.R, m_colorTabSpace.G, m_colorTabSpace.B);

            // The menu colours must be loaded here, before InitButtonBackgroundColor copies them
            // into the MenuItemButton table row.
            m_colorMenuBackColor                    = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuBG") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuBG") : rmBlueOcean.GetString("MenuBG"));
            m_colorMenuMouseOver                    = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuBGMouseOver") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuBGMouseOver") : rmBlueOcean.GetString("MenuBGMouseOver"));
            m_colorMenuPermPressed					= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuBGPermPressed") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuBGPermPressed") : rmBlueOcean.GetString("MenuBGPermPressed"));
            m_colorMenuPermPressedMouseOver			= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuBGPermPressedMouseOver") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuBGPermPressedMouseOver") : rmBlueOcean.GetString("MenuBGPermPressedMouseOver"));
            m_colorMenuForeColorDisabled			= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuForeColorDisabled") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuForeColorDisabled") : rmBlueOcean.GetString("MenuForeColorDisabled"));
            m_colorMenuForeColorEnabled				= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MenuForeColorEnabled") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MenuForeColorEnabled") : rmBlueOcean.GetString("MenuForeColorEnabled"));

            #region Fiore Listten

            // XML schemes are not consulted for list views. rm is the scheme DLL when there is one
            // and otherwise rmBlueOcean, which the static constructor has already set, so LoadXml
            // and Reset both take the list-view colours from the embedded defaults.
            ResourceManager rm = (rmColorScheme != null) ? rmColorScheme : rmBlueOcean;

            if (rm != null)
            {
                m_ColorItemBackground = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewItemBackground") : xmlColorScheme.GetString("ListViewItemBackground"));
                m_ColorItemTopBorder = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewItemTopBorder") : xmlColorScheme.GetString("ListViewItemTopBorder"));
                m_ColorItemBottomBorder = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewItemBottomBorder") : xmlColorScheme.GetString("ListViewItemBottomBorder"));
                m_ColorSelectedItemBack = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewSelectedItemBack") : xmlColorScheme.GetString("ListViewSelectedItemBack"));
                m_ColorHeaderBackground = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewHeaderBackground") : xmlColorScheme.GetString("ListViewHeaderBackground"));
                m_ColorHeaderTopBorder = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewHeaderTopBorder") : xmlColorScheme.GetString("ListViewHeaderTopBorder"));
                m_ColorHeaderLeftBorder = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewHeaderLeftBorder") : xmlColorScheme.GetString("ListViewHeaderLeftBorder"));
                m_ColorHeaderBottomBorder = ColorUtilities.RealColorFromString((rm != null) ? rm.GetString("ListViewHeaderBottomBorder") : xmlColorScheme.GetString("ListViewHeaderBottomBorder"));
            }

            #endregion
        }
        #endregion
        #region LoadButtonColors
        /// <summary> 
        /// Initialise the Button colors from the color scheme
        /// </summary> 
        private static void LoadButtonColors(ref ResourceManager rmColorScheme, ref XmlColorSchemeDataSet xmlColorScheme)
		{
			// Four button colours: enabled and disabled forecolour and the two permanently-pressed
			// frames. Each uses the three-way lookup with the key named in the call.
			m_colorBtnForeColor				= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("ButtonForeColorEnabled") : (xmlColorScheme != null) ? xmlColorScheme.GetString("ButtonForeColorEnabled") : rmBlueOcean.GetString("ButtonForeColorEnabled"));
			m_colorBtnForeColorDisabled		= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("ButtonForeColorDisabled") : (xmlColorScheme != null) ? xmlColorScheme.GetString("ButtonForeColorDisabled") : rmBlueOcean.GetString("ButtonForeColorDisabled"));
            m_colorBtnPermPressedFrame		= ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorFramePermPressed") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorFramePermPressed") : rmBlueOcean.GetString("BtnColorFramePermPressed"));
            m_colorBtnPermPressedMouseOverFrame = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorFramePermPressedMouseOver") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorFramePermPressedMouseOver") : rmBlueOcean.GetString("BtnColorFramePermPressedMouseOver"));
            }

        #endregion
        #region LoadBackImageColors
        /// <summary> 
        /// Initialise the colors for the background images of main, title and command bar
        /// </summary> 
        private static void LoadBackImageColors(ref ResourceManager rmColorScheme, ref XmlColorSchemeDataSet xmlColorScheme)
        {
            // Fills the ten stripe colours the bar drawings read. Every load path calls it before
            // DrawBackgroundImages, so the redraw uses the new scheme.
            m_ColorMainBarBackLinesEven = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleBarBackLinesEven") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleBarBackLinesEven") : rmBlueOcean.GetString("TitleBarBackLinesEven"));
            m_ColorMainBarBackLinesUneven = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleBarBackLinesUneven") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleBarBackLinesUneven") : rmBlueOcean.GetString("TitleBarBackLinesUneven"));
            m_ColorMainBarBackDockingLine = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MainBarBackDockingLine") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MainBarBackDockingLine") : rmBlueOcean.GetString("MainBarBackDockingLine"));
            m_ColorMainBarBackFinishingLine = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("MainBarBackFinishingLine") : (xmlColorScheme != null) ? xmlColorScheme.GetString("MainBarBackFinishingLine") : rmBlueOcean.GetString("MainBarBackFinishingLine"));
            m_ColorTitleBarBackLinesEvenInactive = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleBarBackLinesEvenInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleBarBackLinesEvenInactive") : rmBlueOcean.GetString("TitleBarBackLinesEvenInactive"));
            m_ColorTitleBarBackLinesUnevenInactive = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("TitleBarBackLinesUnevenInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("TitleBarBackLinesUnevenInactive") : rmBlueOcean.GetString("TitleBarBackLinesUnevenInactive"));
            m_ColorCommandBarBackLinesEven = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("CommandBarBackLinesEven") : (xmlColorScheme != null) ? xmlColorScheme.GetString("CommandBarBackLinesEven") : rmBlueOcean.GetString("CommandBarBackLinesEven"));
            m_ColorCommandBarBackLinesUneven = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("CommandBarBackLinesUneven") : (xmlColorScheme != null) ? xmlColorScheme.GetString("CommandBarBackLinesUneven") : rmBlueOcean.GetString("CommandBarBackLinesUneven"));
            m_ColorCommandBarBackLinesEvenInactive = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("CommandBarBackLinesEvenInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("CommandBarBackLinesEvenInactive") : rmBlueOcean.GetString("CommandBarBackLinesEvenInactive"));
            m_ColorCommandBarBackLinesUnevenInactive = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("CommandBarBackLinesUnevenInactive") : (xmlColorScheme != null) ? xmlColorScheme.GetString("CommandBarBackLinesUnevenInactive") : rmBlueOcean.GetString("CommandBarBackLinesUnevenInactive"));
        }

        #endregion
        #region InitButtonVerticalBorderAndBackColors
        private static void InitButtonVerticalBorderColor(ResourceManager rmColorScheme, XmlColorSchemeDataSet xmlColorScheme)
        {
			//BackgroundTypes.MainbarButton
			/*  ActiveFirst = 0, PermPressedFirst = 1
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordActiveFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordPermPressedFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordPermPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordTempPressedFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordTempPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordDisabledFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordDisabledFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordMouseOverFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordMouseOverFirst"));
            // The ActiveLast state reuses the ActiveFirst key, so Selected, an alias of
            // ActiveLast, starts with the same border colour as Active.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorMainBarVertBordActiveFirst"));

            // The Last gradient end of each state reads the key ending in Last. ActiveFirst and
            // ActiveLast both read BtnColorMainBarVertBordActiveLast.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordActiveLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordActiveLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordPermPressedLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordPermPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordTempPressedLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordTempPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordDisabledLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordDisabledLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordMouseOverLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordMouseOverLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarVertBordActiveLast") : rmBlueOcean.GetString("BtnColorMainBarVertBordActiveLast"));

			//BackgroundTypes.CommandBarButton
			/*  ActiveFirst = 0, PermPressedFirst = 1
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordActiveFirst"));
            // Same six-state pattern for command bar buttons. Example: the PermPressedFirst, First
            // entry reads BtnColorCommandBarVertBordPermPressedFirst.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordPermPressedFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordPermPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordTempPressedFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordTempPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordDisabledFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordDisabledFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordMouseOverFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordMouseOverFirst"));
            // As in the main bar rows, Selected copies the Active keys for both gradient ends.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorCommandBarVertBordActiveFirst"));

			//BackgroundTypes.CommandBarButton
			/*  ActiveFirst = 0, PermPressedLast = 1
			 	TempPressedLast = 3, DisabledLast = 4, MouseOverLast = 5, ActiveLast = 6 */
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordActiveLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordActiveLast"));
            // Last-end keys for command bar buttons. ActiveFirst and ActiveLast both read
            // BtnColorCommandBarVertBordActiveLast.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordPermPressedLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordPermPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordTempPressedLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordTempPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordDisabledLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordDisabledLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordMouseOverLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordMouseOverLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarVertBordActiveLast") : rmBlueOcean.GetString("BtnColorCommandBarVertBordActiveLast"));

			//  BackgroundTypes.Normal 
			/*  ActiveFirst = 0, PermPressedFirst = 1
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordActiveFirst"));
            // Normal buttons follow the same key scheme with the bar part set to Normal, for
            // example BtnColorNormalVertBordDisabledFirst.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordPermPressedFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordPermPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordTempPressedFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordTempPressedFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordDisabledFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordDisabledFirst"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordMouseOverFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordMouseOverFirst"));
            // Selected again shares the Active border key, so selected normal buttons have the
            // same border as active ones.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordActiveFirst") : rmBlueOcean.GetString("BtnColorNormalVertBordActiveFirst"));

			//  BackgroundTypes.Normal 
            //  ActiveFirst = 0, PermPressedFirst = 1
			 	//TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordActiveLast") : rmBlueOcean.GetString("BtnColorNormalVertBordActiveLast"));
            // Last-end keys for normal buttons. The ActiveLast slot reads
            // BtnColorNormalVertBordActiveLast, the same key as ActiveFirst.
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordPermPressedLast") : rmBlueOcean.GetString("BtnColorNormalVertBordPermPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordTempPressedLast") : rmBlueOcean.GetString("BtnColorNormalVertBordTempPressedLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordDisabledLast") : rmBlueOcean.GetString("BtnColorNormalVertBordDisabledLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordMouseOverLast") : rmBlueOcean.GetString("BtnColorNormalVertBordMouseOverLast"));
            m_colorButtonVerticalBorder[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalVertBordActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalVertBordActiveLast") : rmBlueOcean.GetString("BtnColorNormalVertBordActiveLast"));

        }
        /// <summary> 
		/// Initialise the button background colors for every state
		/// </summary> 
		private static void InitButtonBackgroundColor(ResourceManager rmColorScheme, XmlColorSchemeDataSet xmlColorScheme)
		{
			//BackgroundTypes.MainbarButton
			/*  ActiveFirst = 0, PermPressedFirst = 1, PermPressedMouseOver = 2
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrActiveFirst"));
            // Fills seven states at both gradient ends for MainbarButton, CommandBarButton and
            // Normal from scheme keys, 42 entries, then 14 MenuItemButton entries copied from menu
            // colours. Unlike the border table, this one also fills PermPressedMouseOver, whose
            // keys end in BGFirstColor or BGLastColor instead of First or Last.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarPermPressedMouseOverBGFirstColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarPermPressedMouseOverBGFirstColor") : rmBlueOcean.GetString("BtnColorMainBarPermPressedMouseOverBGFirstColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrPermPressedFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrPermPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrTempPressedFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrTempPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrDisabledFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrDisabledFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrMouseOverFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrMouseOverFirst"));
            // The ActiveLast (Selected) slot reads the ActiveFirst key, so a selected main bar
            // button starts with the same background as an active one.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorMainBarBackgrActiveFirst"));

            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrActiveLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrActiveLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrPermPressedLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrPermPressedLast"));
            // The PermPressedMouseOver Last entry uses the BGLastColor key, matching the
            // BGFirstColor key used for its First entry.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarPermPressedMouseOverBGLastColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarPermPressedMouseOverBGLastColor") : rmBlueOcean.GetString("BtnColorMainBarPermPressedMouseOverBGLastColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrTempPressedLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrTempPressedLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrDisabledLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrDisabledLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrMouseOverLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrMouseOverLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MainbarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorMainBarBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorMainBarBackgrActiveLast") : rmBlueOcean.GetString("BtnColorMainBarBackgrActiveLast"));

			//BackgroundTypes.CommandBarButton
			/*  ActiveFirst = 0, PermPressedFirst = 1, PermPressedMouseOver = 2
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrActiveFirst"));
            // Command bar rows repeat the main bar layout with CommandBar in each key, for example
            // BtnColorCommandBarBackgrMouseOverFirst.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrPermPressedFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrPermPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarPermPressedMouseOverBGFirstColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarPermPressedMouseOverBGFirstColor") : rmBlueOcean.GetString("BtnColorCommandBarPermPressedMouseOverBGFirstColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrTempPressedFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrTempPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrDisabledFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrDisabledFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrMouseOverFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrMouseOverFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorCommandBarBackgrActiveFirst"));

			//BackgroundTypes.CommandBarButton
			/*  ActiveFirst = 0, PermPressedLast = 1, PermPressedMouseOverLast = 2
			 	TempPressedLast = 3, DisabledLast = 4, MouseOverLast = 5, ActiveLast = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrActiveLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrActiveLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrPermPressedLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrPermPressedLast"));
            // For command bar buttons, PermPressedMouseOver at the Last end reads
            // BtnColorCommandBarPermPressedMouseOverBGLastColor.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarPermPressedMouseOverBGLastColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarPermPressedMouseOverBGLastColor") : rmBlueOcean.GetString("BtnColorCommandBarPermPressedMouseOverBGLastColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrTempPressedLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrTempPressedLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrDisabledLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrDisabledLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrMouseOverLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrMouseOverLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.CommandBarButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorCommandBarBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorCommandBarBackgrActiveLast") : rmBlueOcean.GetString("BtnColorCommandBarBackgrActiveLast"));

			//  BackgroundTypes.Normal 
			/*  ActiveFirst = 0, PermPressedFirst = 1, PermPressedMouseOver = 2
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrActiveFirst"));
            // Normal rows use keys such as BtnColorNormalBackgrPermPressedFirst, with the same
            // seven-state, two-end layout.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrPermPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrPermPressedFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrPermPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalPermPressedMouseOverBGFirstColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalPermPressedMouseOverBGFirstColor") : rmBlueOcean.GetString("BtnColorNormalPermPressedMouseOverBGFirstColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrTempPressedFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrTempPressedFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrTempPressedFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrDisabledFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrDisabledFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrDisabledFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrMouseOverFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrMouseOverFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrMouseOverFirst"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrActiveFirst") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrActiveFirst") : rmBlueOcean.GetString("BtnColorNormalBackgrActiveFirst"));

			//  BackgroundTypes.Normal 
			/*  ActiveFirst = 0, PermPressedLast = 1, PermPressedMouseOverLast = 2
			 	TempPressedLast = 3, DisabledLast = 4, MouseOverLast = 5, ActiveLast = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrActiveLast") : rmBlueOcean.GetString("BtnColorNormalBackgrActiveLast"));
            // Last-end background keys for normal buttons. ActiveFirst and ActiveLast both read
            // BtnColorNormalBackgrActiveLast.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrPermPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrPermPressedLast") : rmBlueOcean.GetString("BtnColorNormalBackgrPermPressedLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalPermPressedMouseOverBGLastColor") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalPermPressedMouseOverBGLastColor") : rmBlueOcean.GetString("BtnColorNormalPermPressedMouseOverBGLastColor"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrTempPressedLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrTempPressedLast") : rmBlueOcean.GetString("BtnColorNormalBackgrTempPressedLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrDisabledLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrDisabledLast") : rmBlueOcean.GetString("BtnColorNormalBackgrDisabledLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrMouseOverLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrMouseOverLast") : rmBlueOcean.GetString("BtnColorNormalBackgrMouseOverLast"));
            m_colorButtonBackground[(int)ButtonBackgroundTypes.Normal, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = ColorUtilities.RealColorFromString((rmColorScheme != null) ? rmColorScheme.GetString("BtnColorNormalBackgrActiveLast") : (xmlColorScheme != null) ? xmlColorScheme.GetString("BtnColorNormalBackgrActiveLast") : rmBlueOcean.GetString("BtnColorNormalBackgrActiveLast"));

			//  BackgroundTypes.MenuItemButton
			/*  ActiveFirst = 0, PermPressedFirst = 1, PermPressedMouseOver = 2
			 	TempPressed = 3, Disabled = 4, MouseOver = 5, Active = 6 */
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.First] = MenuItemBackColor;
            // Menu items get a flat fill: each state writes the same colour to both gradient ends.
            // Active items use the plain menu background.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.ActiveFirst, (int)GradientRanges.Last] = MenuItemBackColor;

            // The permanently pressed (checked) state uses MenuBGPermPressed for both gradient
            // ends.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.First] = MenuItemPermPressedColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.PermPressedFirst, (int)GradientRanges.Last] = MenuItemPermPressedColor;

            // A permanently pressed item under the mouse uses MenuBGPermPressedMouseOver.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.First] = MenuItemPermPressedMouseOverColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.PermPressedMouseOver, (int)GradientRanges.Last] = MenuItemPermPressedMouseOverColor;

            // There is no separate pressed colour for menus, so the temporarily pressed state
            // reuses the mouse-over background.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.First] = MenuItemMouseOverColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.TempPressedFirst, (int)GradientRanges.Last] = MenuItemMouseOverColor;

            // Disabled items keep the plain menu background at both ends of the gradient.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.First] = MenuItemBackColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.DisabledFirst, (int)GradientRanges.Last] = MenuItemBackColor;

            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.First] = MenuItemMouseOverColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.MouseOverFirst, (int)GradientRanges.Last] = MenuItemMouseOverColor;

            // The Selected slot (ActiveLast) takes the pressed-and-hovered menu colour, so
            // selected items look like a hovered checked item.
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.First] = MenuItemPermPressedMouseOverColor;
            m_colorButtonBackground[(int)ButtonBackgroundTypes.MenuItemButton, (int)ButtonGraphStates.ActiveLast, (int)GradientRanges.Last] = MenuItemPermPressedMouseOverColor;
        }

        #endregion

    }//end class

    /// <summary>
    /// Button graphical states
    /// </summary>
    public enum ButtonGraphStates
    {
        /// <summary>
        /// These values index the second dimension of the button tables. The Init methods write
        /// only slots 0 to 6 and pick the gradient end through GradientRanges, so slots 7 to 9 keep
        /// default Color.
        /// </summary>
        ActiveFirst = 0,
        PermPressedFirst = 1,
        PermPressedMouseOver = 2,
        TempPressedFirst = 3,
        DisabledFirst = 4,
        MouseOverFirst = 5,
        /// <summary>
        /// ActiveLast, value 6, is the slot the aliases below call Selected. The Init methods fill
        /// it from the Active keys for bar and normal buttons and from the pressed-and-hovered
        /// colour for menu items.
        /// </summary>
        ActiveLast = 6,
        TempPressedLast = 7,
        DisabledLast = 8,
        MouseOverLast = 9,
        // Names Button uses for the same slots; Selected is the slot the schema fills with the
        // selected (default or checked menu) colours.
        Active = ActiveFirst,
        PermPressed = PermPressedFirst,
        TempPressed = TempPressedFirst,
        Disabled = DisabledFirst,
        MouseOver = MouseOverFirst,
        Selected = ActiveLast
    }
    /// <summary>
    /// Button backgrounds
    /// First: ActiveFirst, PermPressedFirst, PermPressedMouseOver, TempPressedFirst, DisabledFirst, MouseOverFirst
    /// Last:  ActiveFirst, PermPressedLast, PermPressedMouseOverLast, TempPressedLast, DisabledLast, MouseOverLast
    /// </summary>
    public enum ButtonBackgroundTypes
    {
        /// <summary>
        /// The values 0 to 3 index the first dimension of the button tables. Every alias below
        /// casts to one of these, so for example (int)ButtonBackgroundTypes.Flat is 1 and reads the
        /// Normal row.
        /// </summary>
        MainbarButton,
        Normal,
        CommandBarButton,
        MenuItemButton,
        // Names Button and MenuItem use for the same backgrounds.
        MainBar = MainbarButton,
        MenuItem = MenuItemButton,
        // Buttons that show their image on a bar.
        Picture = MainbarButton,
        Image = MainbarButton,
        ObjectPicture = MainbarButton,
        TransparentPicture = MainbarButton,
        Transparent_Image = MainbarButton,
        HighlightOnMouseOver = MainbarButton,
        Rounded = MainbarButton,
        // Buttons of dialogs and option pages.
        Button = Normal,
        Standard = Normal,
        Default = Normal,
        System = Normal,
        Win = Normal,
        WinFlat = Normal,
        Flat = Normal,
        Gradient = Normal,
        Modern = Normal,
        Office2003 = Normal,
        ColorBackground = Normal,
        DropDownArrow = Normal,
        // Buttons of popup menus.
        Color = MenuItemButton,
        NoBorder = MenuItemButton,
        Shape = MenuItemButton
    };
}
