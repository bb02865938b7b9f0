using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Base class for text accessors. Handle localized text.
	/// </summary>
	public class TextAccessor : BaseAccessor 
	{
		private bool m_ReplaceNewlines;

		/// <summary>
		/// Default CTOR
		/// </summary>
		public TextAccessor()
		{	
		}

		public bool ReplaceNewlines
		{	set
			{	m_ReplaceNewlines = value;
			}
		}

		/// <summary>
		/// Name of the font tables without the language ("Text Category_" + language).
		/// </summary>
		public string TextCategoryTablePrefix { get; set; } = "Text Category_";

		/// <summary>
		/// Open Database.
		/// </summary>
		/// <param name="dbname">Filename (with path) for database to open.</param>
		public override void OpenDataBase(string dbname)
		{
			base.OpenDataBase(dbname);
		}

		/// <summary>
		/// Returns a single row from the messages table. 
		/// </summary>
		/// <param name="key">The key into the Message table</param>
		/// <param name="language">The language index, should match languages defined in config</param>
		/// <returns></returns>
		public string this[string key, string language]
		{
			get {return GetTextFromDatabase(key, language);}
		}

		private string GetTextFromDatabase(string key, string language)
		{
			string value = GetValueFromDatabaseDef("Messages", "Message Description",key,language,null);
			if(value == null || value.Length == 0)
				{return null;}

			if(m_ReplaceNewlines)
				value = value.Replace("\\n", System.Environment.NewLine);
				

			return value;
		}

		/// <summary>
		/// Return Font from "Text Category" table
		/// </summary>
		/// <param name="category">the category in the database"Text Category" table, see "FontProperties.TextCategory.[...]" for legal value</param>
		/// <param name="language">for Localization language settings</param>
		/// <returns></returns>
        public Font MakeFontForCategory(TextCategory category, string language)
		{
			return MakeFontForCategory(FontAccessor.GetTextCategory(category), language);
		}
		public Font MakeFontForCategory(string category, string language)
		{
			string table = TextCategoryTablePrefix + language ; 

			string[] cols;
			object[] values;
			GetRowFromDatabase(table, "Text Category", category, out cols, out values);

			if(cols == null)
				return FontAccessor.MakeFont(TextType.DEFAULT);

			string fontName = values[TextAccessor.GetValueIndex("Font Name",cols)].ToString();
			float fontSize = float.Parse(values[TextAccessor.GetValueIndex("Font Size",cols)].ToString());
			int fontWeight = int.Parse( values[TextAccessor.GetValueIndex("Font Weight",cols)].ToString());
			bool fontItalic = bool.Parse(values[TextAccessor.GetValueIndex("Font Italic",cols)].ToString());
			bool fontUnderline = bool.Parse(values[TextAccessor.GetValueIndex("Font Underline",cols)].ToString());
			bool fontStrikethrough = bool.Parse(values[TextAccessor.GetValueIndex("Font Strikethrough",cols)].ToString());

			fontSize = FontAccessor.AdjustFontSize(fontSize);
			if(fontSize < 2.0f)
				fontSize = 2.0f;

			FontStyle fs = FontStyle.Regular;
			if(fontWeight > 400)
				fs = fs | FontStyle.Bold;
			if(fontItalic)
				fs = fs | FontStyle.Italic;
			if(fontUnderline)
				fs = fs | FontStyle.Underline;
			if(fontStrikethrough)
				fs = fs | FontStyle.Strikeout;

			return new Font(fontName, fontSize, fs);
		}
	}
}
