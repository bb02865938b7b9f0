using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.MITETEC.Helpers
{
	public class BackgroundTextHelper
	{
		public const string AddTextConfigPath = "TextConfig\\TextComposeAgg";

		private LoggingHelper _logger = new LoggingHelper("BackgroundTextHelper");
		
		private List<BackgroundTextInfo> _backgroundTextInfos = new List<BackgroundTextInfo>();

		private Color[] _addTextColors;

		private static BackgroundTextHelper _backgroundTextHelper;
		public static BackgroundTextHelper Instance
		{
			get
			{
				if (_backgroundTextHelper == null)
				{
					_backgroundTextHelper = new BackgroundTextHelper();
				}
				return _backgroundTextHelper;
			}
		}

		public bool BackgroundTextInfoExists(string backgroundId)
		{
			if (string.IsNullOrEmpty(backgroundId))
			{
				return false;
			}
			BackgroundTextInfo backgroundTextInfo =
				_backgroundTextInfos.Where(b => b.Id == backgroundId).FirstOrDefault();
			return backgroundTextInfo != null;
		}

		public void AddBackgroundTextInfo(BackgroundTextInfo backgroundTextInfo)
		{
			if (backgroundTextInfo != null)
			{
				BackgroundTextInfo existing =
					_backgroundTextInfos.Where(b => b.Id == backgroundTextInfo.Id).FirstOrDefault();
				if (existing == null)
				{
					_backgroundTextInfos.Add(backgroundTextInfo);
				}
			}
		}

		public BackgroundTextInfo GetBackgroundTextInfo(string backgroundId)
		{
			if (string.IsNullOrEmpty(backgroundId))
			{
				return null;
			}
			BackgroundTextInfo backgroundTextInfo =
				_backgroundTextInfos.Where(b => b.Id == backgroundId).FirstOrDefault();
			return backgroundTextInfo;
		}

		// the closest background text color index to the specified text color
		public int GetAddTextColorIndex(Color? textColor)
		{
			int addTextColorIndex = -1;
			if (textColor != null)
			{
				if (_addTextColors == null || _addTextColors.Length == 0)
				{
					BuildColorList();
				}

				double leastDiff = 765; // 255 + 255 + 255
				
				try
				{
					double diff;
					double rDiff;
					double gDiff;
					double bDiff;
					for (int i = 0; i < _addTextColors.Length; i++)
					{
						rDiff = _addTextColors[i].R - textColor.Value.R;
						gDiff = _addTextColors[i].G - textColor.Value.G;
						bDiff = _addTextColors[i].B - textColor.Value.B;
						
						diff = Math.Abs(rDiff) + Math.Abs(gDiff) + Math.Abs(bDiff);
						if (diff < leastDiff)
						{
							leastDiff = diff;
							addTextColorIndex = i;
						}
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("Error getting closest Add Text Color: {0}", ex);
				}
			}
			return addTextColorIndex;
		}

		// the index of the font name in the add text font list
		// if not found, the index of the default font is returned
		public int GetAddTextFontIndex(string fontName)
		{
			int fontIndex = -1;

			if (!string.IsNullOrEmpty(fontName))
			{
				fontName = RemapFontName(fontName);

				string[] addTextFonts = BuildFontList();

				if (addTextFonts != null && addTextFonts.Length > 0)
				{
					for (int i = 0; i < addTextFonts.Length; i++)
					{
						if (!string.IsNullOrEmpty(addTextFonts[i]) &&
							addTextFonts[i].Equals(fontName))
						{
							fontIndex = i;
							break;
						}
					}

					// not found, find and return the index of the default font
					if (fontIndex < 0)
					{
						string defaultFontName = Cfg.GetString(AddTextConfigPath,
							"DefaultContentReplacementFont", "Arial");
						if (!string.IsNullOrWhiteSpace(defaultFontName))
						{
							for (int i = 0; i < addTextFonts.Length; i++)
							{
								if (!string.IsNullOrEmpty(addTextFonts[i]) &&
									addTextFonts[i].Equals(defaultFontName))
								{
									fontIndex = i;
									break;
								}
							}
						}
					}
				}
			}
			return fontIndex;
		}

		private string[] BuildFontList()
		{
			// get the fonts list from config
			string fontConfigPath = null;
			string langName = Languages.Current;
			if (langName != null && langName.Length > 0)
			{
				string path = "TextConfig\\TextComposeAgg\\" + langName;
				if (Cfg.KeyExists(path))
				{	//only if there is an exact match for the langauge we will use that path, 
					//otherwise we will use the default path.
					fontConfigPath = path;
				}
			}

			if (fontConfigPath == null)
			{
				fontConfigPath = "TextConfig\\TextComposeAgg\\Default Font List";
			}

			List<string> fonts = new List<string>();
						
			string[] fontNames = Cfg.GetValueNames(fontConfigPath);
			if (fontNames != null && fontNames.Length > 0)
			{
				// sort the configurations by key
				List<string> sortedFontNames = fontNames.ToList();
				sortedFontNames.Sort(new IndexComparer());

				foreach (string fontName in sortedFontNames)
				{
					string font = Cfg.GetString(fontConfigPath, fontName);
					if (!string.IsNullOrEmpty(font))
					{
						fonts.Add(font);
					}
				}
			}
			return fonts.ToArray();
		}

		// some corel background name may be resulted in a new font name
		// for example, the NoEyeNames background resulted in "NoEyeNames-x312309038"
		// we need to remap that font name to the standard font name "NoEyeNames"
		private string RemapFontName(string fontName)
		{
			if (string.IsNullOrWhiteSpace(fontName))
			{
				return null;
			}
			const string fontNameRemap = "TextConfig\\TextComposeAgg\\Font Name Remap";
			string mappedName = null;
			string[] mappings = Cfg.GetValueNames(fontNameRemap);
			if (mappings != null && mappings.Length > 0 && mappings.Contains(fontName))
			{
				mappedName = Cfg.GetString(fontNameRemap, fontName);
			}
			if (string.IsNullOrEmpty(mappedName))
			{
				return fontName;
			}
			else
			{
				return mappedName;
			}
		}

		private void BuildColorList()
		{
			const string textComposeAggTextColors = "TextConfig\\TextComposeAgg\\Text Colors";
			string[] textColors = Cfg.GetSubKeyNames(textComposeAggTextColors);
			if (textColors != null && textColors.Length > 0)
			{
				int numberOfColors = textColors.Length;
				_addTextColors = new Color[numberOfColors];
				
				// sort the configurations by key
				List<string> sortedTextColors = textColors.ToList();
				sortedTextColors.Sort(new IndexComparer());

				int index = 0;
				foreach (string textColor in sortedTextColors)
				{
					string fullKeyName = textComposeAggTextColors + "\\" + textColor;
					byte red = Cfg.GetByte(fullKeyName, ParameterNames.Red);
					byte green = Cfg.GetByte(fullKeyName, ParameterNames.Green);
					byte blue = Cfg.GetByte(fullKeyName, ParameterNames.Blue);

					_addTextColors[index] = Color.FromArgb(red, green, blue);

					index++;
				}
			}
		}
	}

	/// <summary>
	/// compare rule for index. index value can be 1, 2, 3, etc. or null. null
	/// values are less than non-null values. index values are sorted in a numeric
	/// order so that 2 is less than 10.
	/// if two items are equal, return 0. if the first item is less than the
	/// second item, return -1. otherwise, return 1.
	/// </summary>
	class IndexComparer : IComparer<string>
	{
		public int Compare(string index1, string index2)
		{
			int result = 0;
			if (!string.IsNullOrEmpty(index1) && !string.IsNullOrEmpty(index2))
			{
				int number1;
				Int32.TryParse(index1, out number1);
				int number2;
				Int32.TryParse(index2, out number2);
				if (number1 == number2)
				{
					result = 0;
				}
				else if (number1 < number2)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}
			else if (string.IsNullOrEmpty(index1) && !string.IsNullOrEmpty(index2))
			{
				result = -1;
			}
			else if (!string.IsNullOrEmpty(index1) && string.IsNullOrEmpty(index2))
			{
				result = 1;
			} 
			return result;
		}
	}
}
