/*
 * Builds System.Drawing fonts for named text roles, shrinking them on screens shorter than 768
 * pixels, and maps text categories to group-name strings. MakeFont takes family, size and style
 * from a fixed table indexed by the TextType value, or from a default entry, and scales the size
 * through AdjustFontSize. AdjustFontSize gets its height from GetScreenHeight, which reads the
 * height once, lets an app setting replace it and keeps the result in static fields.
 * GetTextCategory works separately, looking names up in a hashtable built when the type
 * initializes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Configuration;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Media
{
	public sealed class FontAccessor
	{
		#region Data members
		/// <summary>
		/// Passed as the GDI character set to every Font that MakeFont creates.
		/// </summary>
		private const byte DEFAULT_CHARSET=1;

		// input strings must match GroupName strings (i.e. category items like FontCat_Label)
		// in Fonts.mdb
		private static readonly Hashtable CategoryMap=InitCategoryMap();
		/// <summary>
		/// A struct, so copying an entry into a local gives an independent value that can be
		/// changed without touching the table.
		/// </summary>
		private struct FontParams
		{
			public string familyName;
			public float emSize;
			public FontStyle style;

			public FontParams(string fam,float size,FontStyle s)
			{					
				familyName = fam;
				emSize=size;
				style=s;
			}
		}
		private static FontParams fdefault = new FontParams("arial",13.0f,FontStyle.Bold);
		/// <summary>
		/// MakeFont reads entry i for TextType value i, so this order must follow the enum; the
		/// trailing comments name the member each position serves. A value outside 0 to 25 throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static FontParams[] fparams = new FontParams[]
			{
				new FontParams("arial",16.0f,FontStyle.Bold),	// FONT_DIALOG_MSG
				new FontParams("arial",13.0f,FontStyle.Bold),	// FONT_SCREEN_TITLE
				new FontParams("arial",13.0f,FontStyle.Bold),	// FONT_BUTTON_LARGE
				new FontParams("arial",10.0f,FontStyle.Bold),	// FONT_BUTTON_SMALL
				new FontParams("arial",13.0f,FontStyle.Bold),	// FONT_LABEL
				new FontParams("arial",16.0f,FontStyle.Bold),	// FONT_MESSAGE
				new FontParams("arial",18.0f,FontStyle.Bold),	// FONT_MESSAGE_LARGE
				new FontParams("arial",13.0f,FontStyle.Bold),	// FONT_LABEL_WARNING
				new FontParams("arial",24.0f,FontStyle.Bold),	// FONT_LABEL_XLARGE
				new FontParams("arial",14.0f,FontStyle.Bold),	// FONT_LABEL_LARGE
				new FontParams("arial",13.0f,FontStyle.Bold),	// FONT_SCREEN_LABEL
				new FontParams("arial",10.0f,FontStyle.Regular),	// FONT_VERSION_LABEL
				new FontParams("arial unicode ms",16.0f,FontStyle.Bold),	// ALL_LANG_FONT_DIALOG_MSG
				new FontParams("arial unicode ms",13.0f,FontStyle.Bold),	// ALL_LANG_FONT_SCREEN_TITLE
				new FontParams("arial unicode ms",13.0f,FontStyle.Bold),	// ALL_LANG_FONT_BUTTON_LARGE
				new FontParams("arial unicode ms",10.0f,FontStyle.Bold),	// ALL_LANG_FONT_BUTTON_SMALL
				new FontParams("arial unicode ms",13.0f,FontStyle.Bold),	// ALL_LANG_FONT_LABEL
				new FontParams("arial unicode ms",16.0f,FontStyle.Bold),	// ALL_LANG_FONT_MESSAGE
				new FontParams("arial unicode ms",18.0f,FontStyle.Bold),	// ALL_LANG_FONT_MESSAGE_LARGE
				new FontParams("arial unicode ms",13.0f,FontStyle.Bold),	// ALL_LANG_FONT_LABEL_WARNING
				new FontParams("arial unicode ms",24.0f,FontStyle.Bold),	// ALL_LANG_FONT_LABEL_XLARGE
				new FontParams("arial unicode ms",14.0f,FontStyle.Bold),	// ALL_LANG_FONT_LABEL_LARGE
				new FontParams("arial unicode ms",13.0f,FontStyle.Bold),	// ALL_LANG_FONT_SCREEN_LABEL
				new FontParams("arial unicode ms",10.0f,FontStyle.Bold),	// ALL_LANG_FONT_VERSION_LABEL
				new FontParams("arial",8f,FontStyle.Regular),				// FONT_BUTTON_TINY
				new FontParams("Courier New",10.0f,FontStyle.Regular)		// FONT_TERMINAL
			};

		/// <summary>
		/// Cached height shared by all callers; meaningful only once the flag below is true.
		/// </summary>
		private static int _screenHeight = 0;
		private static bool _screenHeightInitialized = false;
		#endregion


		#region Helper functions
		private FontAccessor()
		{
		}

        /// <summary>
        /// The Hashtable indexer yields null for an unmapped key, so such a category falls back to
        /// its enum name; FONTCAT_LABEL gives "Label".
        /// </summary>
        public static string GetTextCategory(TextCategory cat)
        {
            return (string)CategoryMap[cat] ?? cat.ToString();
        }

		/// <summary>
		/// Called once to fill the static readonly CategoryMap, keyed by boxed TextCategory values.
		/// </summary>
		private static Hashtable InitCategoryMap()
		{
			Hashtable c=new Hashtable();
			c[TextCategory.FONTCAT_DIALOG_MESSAGE]="DialogMessage";
			c[TextCategory.FONTCAT_SCREEN_TITLE]="ScreenTitle";
			c[TextCategory.FONTCAT_BUTTON_LARGE]="ButtonLarge";
			c[TextCategory.FONTCAT_BUTTON_SMALL]="ButtonSmall";
			c[TextCategory.FONTCAT_LABEL]="Label";
			c[TextCategory.FONTCAT_MESSAGE]="Message";
			c[TextCategory.FONTCAT_MESSAGE_LARGE]="MessageLarge";
			c[TextCategory.FONTCAT_LABEL_WARNING]="LabelWarning";
			c[TextCategory.FONTCAT_LABEL_XLARGE]="LabelXLarge";
			c[TextCategory.FONTCAT_LABEL_LARGE]="LabelLarge";
			c[TextCategory.FONTCAT_SCREEN_LABEL]="ScreenLabel";
			c[TextCategory.FONTCAT_LABEL_SMALL]="LabelSmall";
			c[TextCategory.FONTCAT_APP_CAPTION]="AppCaption";
			c[TextCategory.FONTCAT_APP_EXPLANATION]="AppExplanation";
			c[TextCategory.FONTCAT_VERSION_LABEL]="VersionLabel";
			c[TextCategory.ALL_LANG_FONTCAT_DIALOG_MESSAGE]="AllLangDialogMessage";
			c[TextCategory.ALL_LANG_FONTCAT_SCREEN_TITLE]="AllLangScreenTitle";
			c[TextCategory.ALL_LANG_FONTCAT_BUTTON_LARGE]="AllLangButtonLarge";
			c[TextCategory.ALL_LANG_FONTCAT_BUTTON_SMALL]="AllLangButtonSmall";
			c[TextCategory.ALL_LANG_FONTCAT_LABEL]="AllLangLabel";
			c[TextCategory.ALL_LANG_FONTCAT_MESSAGE]="AllLangMessage";
			c[TextCategory.ALL_LANG_FONTCAT_MESSAGE_LARGE]="AllLangMessageLarge";
			c[TextCategory.ALL_LANG_FONTCAT_LABEL_WARNING]="AllLangLabelWarning";
			c[TextCategory.ALL_LANG_FONTCAT_LABEL_XLARGE]="AllLangLabelXLarge";
			c[TextCategory.ALL_LANG_FONTCAT_LABEL_LARGE]="AllLangLabelLarge";
			c[TextCategory.ALL_LANG_FONTCAT_SCREEN_LABEL]="AllLangScreenLabel";
			c[TextCategory.ALL_LANG_FONTCAT_LABEL_SMALL]="AllLangLabelSmall";
			c[TextCategory.ALL_LANG_FONTCAT_APP_CAPTION]="AllLangAppCaption";
			c[TextCategory.ALL_LANG_FONTCAT_APP_EXPLANATION]="AllLangAppExplanation";
			c[TextCategory.ALL_LANG_FONTCAT_VERSION_LABEL]="AllLangVersionLabel";
			c[TextCategory.FONTCAT_BUTTON_TINY]="ButtonTiny";
			c[TextCategory.FONTCAT_TERMINAL]="Terminal";
			
			return c;
		}
		#endregion

		#region Public methods
		public static Font MakeFont(TextType fontType)
		{
			FontParams f;

			// DEFAULT skips the table and uses fdefault.
			if ( fontType==TextType.DEFAULT)
				f=fdefault;
			else
				f=fparams[(int)fontType];

			// Changes only the local copy, so the table keeps its base sizes and each call scales
			// from them again.
			f.emSize = AdjustFontSize(f.emSize);
			return new Font(f.familyName,f.emSize,f.style,GraphicsUnit.Point,DEFAULT_CHARSET);
		}
		
		[Obsolete("Moved to ImageMaker",false)]
		public static float AdjustFontSize(float fontSize)
		{
			// Screen height is scanned from 'System.Windows.Forms
			//  Note: ScreenHeight will return only Primary monitor value even on dual monitors. 
			// If target QC machine has dual monitors and font is not displayed correctly for order description,
			// set user.config to add override
			// "Getting the primary screen dimensions only:" - Microsoft site articleID: q257405
			int screenHeight = GetScreenHeight( );
			if( screenHeight < 768 )
			{
                // Scales in proportion to 768 and rounds half up through the +0.5 and int cast;
                // 16pt at height 600 gives 16*600/768 = 12.5, then 13.0 truncated to 13. Heights
                // of 768 or more leave the size as it is.
                fontSize = (int)(0.5 + fontSize * screenHeight / 768.0F);
			}

			return fontSize;
		}

		/// <summary>
		/// Return the screen height from either the UserSettings (if configured)
		/// or the Windows API
		/// </summary>
		private static int GetScreenHeight( )
		{
			// Note: Value cached during first execution for better performance
			if ( !_screenHeightInitialized )
			{
				// Bounds of the primary monitor only, used when no setting overrides it.
				int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

				string screenFromSettings = System.Configuration.ConfigurationSettings.AppSettings["FontAccessorScreenHeight"];

				// A missing or empty setting keeps the measured height.
				if( screenFromSettings != null && screenFromSettings.Length > 0 )
				{
					try
					{
						// Text that is not an integer or overflows Int32 throws here and lands in
						// the catch, leaving the measured height.
						int heightFromSettings = Int32.Parse( screenFromSettings );

						screenHeight = heightFromSettings;
					}
					catch(Exception e)
					{
                        string exceptionString = e.Message; // The user.config is not properly configured so we can not do anything here
					}
				}

				// Stored before the flag is set, and read from cache after that, so later changes
				// to the setting or the screen are not seen.
				_screenHeight = screenHeight;

				_screenHeightInitialized = true;
			}

			return _screenHeight;
		}

		#endregion
	}
}
