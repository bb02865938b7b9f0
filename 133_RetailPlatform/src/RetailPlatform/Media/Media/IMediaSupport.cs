using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Media
{
	#region TextCategory, TextType
	public enum TextCategory
	{
		FONTCAT_NONE,

		FONTCAT_DIALOG_MESSAGE,
		FONTCAT_SCREEN_TITLE,
		FONTCAT_BUTTON_LARGE,
		FONTCAT_BUTTON_SMALL,
		FONTCAT_LABEL,
		FONTCAT_MESSAGE,
		FONTCAT_MESSAGE_LARGE,
		FONTCAT_LABEL_WARNING,
		FONTCAT_LABEL_XLARGE,
		FONTCAT_LABEL_LARGE,
		FONTCAT_SCREEN_LABEL,
		FONTCAT_LABEL_SMALL,
		FONTCAT_APP_CAPTION,
		FONTCAT_APP_EXPLANATION,
		FONTCAT_VERSION_LABEL,
		ALL_LANG_FONTCAT_DIALOG_MESSAGE,
		ALL_LANG_FONTCAT_SCREEN_TITLE,
		ALL_LANG_FONTCAT_BUTTON_LARGE,
		ALL_LANG_FONTCAT_BUTTON_SMALL,
		ALL_LANG_FONTCAT_LABEL,
		ALL_LANG_FONTCAT_MESSAGE,
		ALL_LANG_FONTCAT_MESSAGE_LARGE,
		ALL_LANG_FONTCAT_LABEL_WARNING,
		ALL_LANG_FONTCAT_LABEL_XLARGE,
		ALL_LANG_FONTCAT_LABEL_LARGE,
		ALL_LANG_FONTCAT_SCREEN_LABEL,
		ALL_LANG_FONTCAT_LABEL_SMALL,
		ALL_LANG_FONTCAT_APP_CAPTION,
		ALL_LANG_FONTCAT_APP_EXPLANATION,
		ALL_LANG_FONTCAT_VERSION_LABEL,

		FONTCAT_BUTTON_TINY,
		FONTCAT_TERMINAL
		}

	public enum TextType
	{
		DEFAULT=-1,

		FONT_DIALOG_MSG,
		FONT_SCREEN_TITLE,
		FONT_BUTTON_LARGE,
		FONT_BUTTON_SMALL,
		FONT_LABEL,
		FONT_MESSAGE,
		FONT_MESSAGE_LARGE,
		FONT_LABEL_WARNING ,
		FONT_LABEL_XLARGE ,
		FONT_LABEL_LARGE ,
		FONT_SCREEN_LABEL,
		FONT_VERSION_LABEL,
		ALL_LANG_FONT_DIALOG_MSG,
		ALL_LANG_FONT_SCREEN_TITLE,
		ALL_LANG_FONT_BUTTON_LARGE,
		ALL_LANG_FONT_BUTTON_SMALL,
		ALL_LANG_FONT_LABEL,
		ALL_LANG_FONT_MESSAGE,
		ALL_LANG_FONT_MESSAGE_LARGE,
		ALL_LANG_FONT_LABEL_WARNING ,
		ALL_LANG_FONT_LABEL_XLARGE ,
		ALL_LANG_FONT_LABEL_LARGE ,
		ALL_LANG_FONT_SCREEN_LABEL,
		ALL_LANG_FONT_VERSION_LABEL,
		FONT_BUTTON_TINY,
		FONT_TERMINAL
		}
	#endregion
		
	public enum ButtonGraphicType
	{
	UP,DOWN,HILIGHTED,DISABLED
	}
	/// <summary>
	/// Summary description for IMediaSupport.
	/// </summary>
	public interface IMediaSupport
	{
		/// <summary>
		/// Returns the button graphic for the given type (up/down)
		/// </summary>
		/// <param name="strID">ID for the media element</param>
		Bitmap GetButtonGraphic(string strID, ButtonGraphicType version);

		/// <summary>
		/// Returns the bitmap for the given name
		/// </summary>
		/// <param name="name">Name of the Bitmap you want to get</param>
		Bitmap GetBitmap(string name);
		
		/// <summary>
		/// Returns if the given name is a valid bitmap
		/// </summary>
		/// <param name="name">Name of the Bitmap you want to check</param>
		bool IsValidBitmap(string name);

		string GetTextString(string strID);
		string GetTextString(string strID, string lang);

		string GetTextStringDef(string strID, string defaultTextString);
		string GetTextStringDef(string strID, string lang, string defaultTextString);

		string GetTextStringSubst(string strID, string[] subst);
		string GetTextStringSubst(string strID, string[] subst, string lang);


		string GetMultiMedia(string strID);

		Font GetFont(TextType fontType);
		Font GetFontForCategory(TextCategory category);

		void PlayAudio(string fileName, bool sync);

		/// <summary>
		/// Play audio without blocking the thread.
		/// Allowable interruption precedence is defined using enum values.
		/// Returns the duration of audio in seconds (double).  To obtain duration,
		/// the FlagWantDuration flag must be set in audioCategory.
		/// </summary>
		/// <param name="audioName">Name of audio to play.</param>
		/// <param name="audioCategory">category for audio interrupt precedence.</param>
		/// <returns>Duration in seconds of audio being played.</returns>
		double PlayAudio(string audioName, AudioCategory audioCategory);
		double PlayAudio(string audioName, AudioCategory audioCatgory, EventHandler handler);
		double MeasureAudio(string audioName);
		
		string CurrentLanguage {get;set;}
		string GetMetricOrEnglishKey(string key);

		Rectangle GetCoords(string formID, string controlID);

		Color GetColor(string name);
		Color GetColor(string name, Color defaultColor);

		// helpers from base
		void ResetCache();
		void RemoveBitmapFromCache(string key);
		void RemoveBitmapFromCache(string key,bool dispose);
	}
}
