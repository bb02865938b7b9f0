using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class TextManipulation
    {
        #region Wrap/Truncate text

        public enum BreakType { Truncate, Wrap };

        // These define the set of whitespace characters that we're going to use to break strings.
        // It matches the printing pipeline whitespace interpretation.
        private static readonly char[] _breakingChars = { '\t', '\n', '\r', (Char)0x0020, (Char)0x1680, (Char)0x180E, (Char)0x2000, (Char)0x2001,
                (Char)0x2002, (Char)0x2003, (Char)0x2004, (Char)0x2005, (Char)0x2006, (Char)0x2007, (Char)0x2008, (Char)0x2009, (Char)0x200A, (Char)0x205F, (Char)0x3000 };

        //FullText == Text that appears on a Page
        public static string[] WrapText(string text, int fieldLength)
        {
            string[] result = BreakText(text, fieldLength, BreakType.Wrap, false).ToArray();

            if (null == result)
            {
                result = new string[0];
            }
            return result;
        }

        //FullText == Text that appears on a Page
        public static string[] WrapTextRightToLeft (string text, int fieldLength)
        {
            string[] result = BreakTextRightToLeft(text, fieldLength, BreakType.Wrap).ToArray();
            
            if (null == result)
            {
                result = new string[0];
            }
            return result;
        }

        //FullText == Text that appears on a Page
        public static string TruncateText(string text, int fieldLength)
        {
            return TruncateText(text, fieldLength, true);
        }

        public static string TruncateText(string text, int fieldLength, bool includePartialWord)
        {
            string[] results = BreakText(text, fieldLength, BreakType.Truncate, includePartialWord).ToArray();
            string result = string.Empty;

            if ((null != results) && (0 < results.Length))
            {
                result = results[0];
            }

            return result;
        }

        //FullText == Text that appears on a Page
        public static string TruncateTextRightToLeft(string text, int fieldLength)
        {
            string[] results = BreakTextRightToLeft(text, fieldLength, BreakType.Truncate).ToArray();
            string result = string.Empty;

            if ((null != results) && (0 < results.Length))
            {
                result = results[0];
            }

            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Helper function for wrapping text
        /// to a maximum length of fieldLength, while
        /// maintaining word-wrap.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fieldLength"></param>
        /// <returns></returns>
        private static List<string> WrapUnbrokenText(string text, int fieldLength)
        {
            List<string> wrappedTextParts = new List<string>();
            while (fieldLength < text.Length)
            {
                wrappedTextParts.Add(text.Substring(0, fieldLength));
                text = text.Remove(0, fieldLength);
            }
            wrappedTextParts.Add(text);
            return wrappedTextParts;
        }

        //Helper Function to Wrap text to a maximum length of fieldLength, while maintaining word-wrap.
        //This function is meant for right to left text, it first breaks up the text by adding tabs into a string array
        //and then takes this string array and breaks words longer than the fieldlength and then adds them to strings with the correct fieldlength.   
        private static List<string> WrapUnbrokenTextRightToLeft(string text, int fieldLength)
        {
            List<string> wrappedTextParts = new List<string>();

            int toInsert = wrappedTextParts.Count;
            int insertMinVal = 0;
            int insertMaxVal = fieldLength;
            while (0 < text.Length)
            {
                insertMinVal = text.Length < fieldLength ? 0 : text.Length - fieldLength;
                insertMaxVal = text.Length < fieldLength ? text.Length : fieldLength;
                wrappedTextParts.Insert(toInsert, text.Substring(insertMinVal, insertMaxVal));
                text = text.Remove(insertMinVal, insertMaxVal);
            }
            return wrappedTextParts;
        }

        /// <summary>
        /// Helper function for yielding strings up to the shortest representation 
        /// containing wrappdTextParts elements, up to the aggregate limit of fieldLength
        /// </summary>
        /// <param name="wrappedTextParts"></param>
        /// <param name="fieldLength"></param>
        /// <returns></returns>
        private static List<string> AssembleBrokenText(List<string> textParts, int fieldLength, BreakType bType)
        {
            List<string> lines = new List<string>();
            try
            {
                StringBuilder line = new StringBuilder();

                for (int i = 0; i < textParts.Count; i++)
                {
                    line.Append(textParts[i]);

                    // Collapse the line if it just contains a single space
                    if (" " == line.ToString())
                    {
                        line.Remove(0, line.Length);
                    }
                    else
                    {
                        if ( ( (i + 1) == textParts.Count ) || ( fieldLength < (line.Length + textParts[i + 1].Length) ) )
                        {
                            lines.Add(line.ToString());

                            if (bType == BreakType.Truncate)
                            {
                                break;
                            }
                            line.Remove(0, line.Length);
                        }
                    }
                    
                }
            }
            catch
            {
                lines = new List<string>();
            }

            return lines;
        }

        /// <summary>
        /// Helper function for yielding strings up to the shortest representation 
        /// containing wrappdTextParts elements, up to the aggregate limit of fieldLength. In addition to the limit the parts can be 
        /// clipped to limit any partial words - the word break character(s) are retained. If the maximum characters break between broken text
        /// substrings - the remainder will be passed to the next substring.
        /// </summary>
        /// <param name="wrappedTextParts"></param>
        /// <param name="fieldLength"></param>
        /// <int></returns>
        private static List<string> AssembleBrokenTextClipped(List<string> textParts, int fieldLength, BreakType bType)
        {
            List<string> lines = new List<string>();
            try
            {
                StringBuilder line = new StringBuilder();

                for (int i = 0; i < textParts.Count; i++)
                {
                    String temp = textParts[i];
                    int length = ((temp.Length < (fieldLength - line.Length)) ? (temp.Length) : (fieldLength - line.Length));

                    line.Append(temp.Substring(0, length));

                    // Collapse the line if it just contains a single space
                    if (" " == line.ToString())
                    {
                        line.Remove(0, line.Length);
                    }
                    else
                    {
                        if ((fieldLength == line.Length) || (((i + 1) == textParts.Count)))
                        {
                            lines.Add(line.ToString());

                            if (bType == BreakType.Truncate)
                            {
                                break;
                            }
                            line.Remove(0, line.Length);
                            line.Append(temp.Remove(0, length));
                        }
                    }

                }
            }
            catch
            {
                lines = new List<string>();
            }

            return lines;
        }
        
        //Helper function for yielding strings up to the shortest representation 
        //containing wrappdTextParts elements, up to the aggregate limit of fieldLength
        private static List<string> AssembleBrokenTextRightToLeft(List<string> textParts, int fieldLength, BreakType bType)
        {
            List<string> lines = new List<string>();
            try
            {
                StringBuilder line = new StringBuilder();

                for (int i = textParts.Count - 1; 0 <= i; i--)
                {
                    line.Insert(0, textParts[i]);

                    //If the line just contains a single space then insert it in the front of the list and then Collapse the line 
                    if (" " == line.ToString())
                    {
                        line.Remove(0, line.Length);
                    }
                    else
                    {
                        //If we're done with the list of textParts - Insert the contents of the line (the rest of the text) in lines, and break.
                        //Or if the line becomes greater than the maximum Fieldlength pull it out.
                        if (((i - 1) < 0) || (fieldLength < (line.Length + textParts[i - 1].Length)))
                        {
                            lines.Insert(0, line.ToString());

                            if (bType == BreakType.Truncate)
                            {
                                break;
                            }
                            line.Remove(0, line.Length);
                        }
                    }
                }
            }
            catch
            {
                lines = new List<string>();
            }

            return lines;
        }

        //Helper function 
        private static List<string> BreakText(string text, int fieldLength, BreakType bType, bool includePartialWord)
        {
            List<string> brokenText = null;
            try
            {
                //First break the text up into words (using the breaking chars above), and add the breaking chars inbetween
                string[] words = text.Split(_breakingChars, StringSplitOptions.RemoveEmptyEntries);
                List<string> wordsWithBreaks = new List<string>();
                int i;
                for (i = 0; i < words.Length; i++)
                {
                    wordsWithBreaks.Add(words[i]);

                    if ((i + 1) < words.Length)
                    {
                        wordsWithBreaks.Add(" ");
                    }
                }

                //Call WrapUnbrokenText for each individual word (including whitespace) to get an
                //aggregate list of sub-fieldLength words
                List<string> textParts = new List<string>();
                foreach (string s in wordsWithBreaks)
                {
                    textParts.AddRange(WrapUnbrokenText(s, fieldLength));
                }

                //Call AssembleBrokenText(List<string>) to get maximal length Truncations of the aggregate list (each up to fieldLength)
                //Return the appropriate Limitation (either Wrap to all the lines, or Truncate to one).
                if (!includePartialWord)
                {
                    brokenText = AssembleBrokenText(textParts, fieldLength, bType);
                }
                else
                {
                    brokenText = AssembleBrokenTextClipped(textParts, fieldLength, bType);
                }
            }
            catch
            {
                brokenText = new List<string>();
            }
            return brokenText;
        }

        private static List<string> BreakTextRightToLeft(string text, int fieldLength, BreakType bType)
        {
            List<string> brokenText = null;
            try
            {
                //First break the text up into words (using the breaking chars above), and add the breaking chars inbetween
                string[] words = text.Split(_breakingChars, StringSplitOptions.RemoveEmptyEntries);
                List<string> wordsWithBreaks = new List<string>();
                int i;
                for (i = 0; i < words.Length; i++)
                {
                    wordsWithBreaks.Add(words[i]);

                    if ((i + 1) < words.Length)
                    {
                        wordsWithBreaks.Add(" ");
                    }
                }

                //Call WrapUnbrokenText for each individual word (including whitespace) to get an
                //aggregate list of sub-fieldLength words
                List<string> textParts = new List<string>();
                foreach (string s in wordsWithBreaks)
                {
                    if ((fieldLength < s.Length) && (bType == BreakType.Truncate))
                    {
                        textParts.AddRange(WrapUnbrokenTextRightToLeft(s, fieldLength));
                    }
                    else if ((fieldLength < s.Length) && (BreakType.Wrap == bType))
                    {
                        textParts.AddRange(WrapUnbrokenText(s, fieldLength));
                    }
                    else
                    {
                        textParts.Add(s);
                    }
                }

                //Call AssembleBrokenTextRightToLeft(List<string>) to get maximal length Truncations of the aggregate list (each up to fieldLength)
                //Return the appropriate Limitation (either Wrap to all the lines, or Truncate to one).
                if (bType == BreakType.Truncate)
                {
                    brokenText = AssembleBrokenTextRightToLeft(textParts, fieldLength, bType);
                }
                else
                {
                    brokenText = AssembleBrokenText(textParts, fieldLength, bType);
                }
            }
            catch
            {
                brokenText = new List<string>();
            }
            return brokenText;
        }
        #endregion
    }
}
