/*
 * Turns order tracking items into wrapped, quote-escaped text lines for labels, builds price
 * barcodes, and decides whether a barcode should print. GetAllItems wraps each non-summary
 * hashtable entry through LineWrapSplitWord and PrepWords into a block of lines.
 * FormatOneLabelTrackingItems then fits those blocks onto one label, while
 * FormatManyLabelsTrackingItems spreads them over several. Every line those two methods return
 * passes through Sanitize, and that escaping is why LineWrapSplitWord widens its limits for words
 * holding double quotes. CreatePriceUPC joins a prefix, an item reference, a check digit from
 * CalculatePriceCheckDigit and the price digits, and BarcodeDisplayRules decides whether a barcode
 * is printed at all.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Pricing;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using Velneto.RetailPlatform.Instrumentation;

using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.LabelPrinter
{
    public class DPS900LabelMakerHelper
    {
        /// <summary>
        /// Truncate takes these three characters out of the width budget rather than adding them on
        /// top.
        /// </summary>
        static string ELIPSE = "...";

        public TraceLog TLog { get; set; }

        /// <summary>
        /// Only the translation helpers use this; FormatOneLabelTrackingItems uses the ims passed
        /// to it instead.
        /// </summary>
        private IMediaSupport m_Ims;
        public DPS900LabelMakerHelper(IMediaSupport ims)
        {
            m_Ims = ims;
        }

        /// <summary>
        /// Returns a flat list of escaped lines for a single label, cutting whole items and
        /// appending the localized more text when the wrapped items would exceed maxLines. A null
        /// hashtable returns null.
        /// </summary>
        public ArrayList FormatOneLabelTrackingItems(Hashtable itemHash, int maxWidth, int maxLines, IMediaSupport ims)
        {
            if (itemHash == null)
            {
                return null;
            }
            ArrayList al = new ArrayList();
            List<List<String>> togetherLines = null;

            int totalLineCount = 0;
            WriteTrace("FormatStdTrackingItems - maxWidth: " + maxWidth, MsgPrio.verbose);
            WriteTrace("FormatStdTrackingItems - maxLines: " + maxLines, MsgPrio.verbose);
            // togetherLines stays null when every key is a summary, and the method then returns an
            // empty list.
            totalLineCount = GetAllItems(ref itemHash, ref togetherLines, maxWidth);
            WriteTrace("FormatStdTrackingItems totalLineCount: " + totalLineCount, MsgPrio.verbose);
            if (totalLineCount > maxLines)
            {
                List<List<String>> subset = new List<List<String>>();
                WriteTrace("FormatStdTrackingItems Too many items.", MsgPrio.verbose);
                // The more text is wrapped at full width with no indent, so it can take more than
                // one line.
                string moreText = ims.GetTextString("Label.Printer.PlusMore_33charMax");
                List<string> moreLines = this.LineWrapSplitWord(moreText, maxWidth, maxWidth, 0);
                int sublines = 0;
                for (int i = 0; i < togetherLines.Count; i++)
                {
                    // Each item is kept only if there is still room for its lines plus the more
                    // text. With maxLines 6, a one-line more text and items of 2, 2 and 3 lines:
                    // 2+1+0=3 and 2+1+2=5 fit, 3+1+4=8 does not, so the label gets 5 lines.
                    if (((togetherLines[i].Count + moreLines.Count) + sublines) <= maxLines)
                    {
                        subset.Add(togetherLines[i]);
                        sublines += togetherLines[i].Count;
                        WriteTrace("add item: " + togetherLines[i], MsgPrio.verbose);
                    }
                    else
                    {
                        WriteTrace("break. can't add item: " + togetherLines[i], MsgPrio.verbose);
                        // The more text takes the place of the first item that does not fit, and
                        // later items are dropped even if a shorter one would still fit.
                        subset.Add(moreLines);
                        break;
                    }
                }
                togetherLines = subset;
            }
            if (togetherLines != null)
            {
                for (int k = 0; k < togetherLines.Count; k++)
                {
                    List<String> temp = togetherLines[k];
                    for (int k1 = 0; k1 < temp.Count; k1++)
                    {
                        // Escaping happens here, after all line counting, so counts are based on
                        // the unescaped text.
                        al.Add(Sanitize(temp[k1]));
                    }
                }
            }

            return al;
        }

        /// <summary>
        /// Packs the wrapped items greedily into as many labels as needed, keeping each item's
        /// lines together on one label. Returns null for a null hashtable and an empty list when
        /// there are no non-summary items.
        /// </summary>
        public List<List<List<String>>> FormatManyLabelsTrackingItems(Hashtable itemHash, int maxWidth, int maxLines, IMediaSupport ims)
        {

            if (itemHash == null)
            {
                return null;
            }

            List<List<List<String>>> theLabels = new List<List<List<String>>>();
            List<List<String>> togetherLines = null;

            int totalLineCount = 0;
            WriteTrace("FormatManyLabelsTrackingItems - maxWidth: " + maxWidth, MsgPrio.verbose);
            WriteTrace("FormatManyLabelsTrackingItems - maxLines: " + maxLines, MsgPrio.verbose);
            totalLineCount = GetAllItems(ref itemHash, ref togetherLines, maxWidth);
            WriteTrace("FormatManyLabelsTrackingItems totalLineCount: " + totalLineCount, MsgPrio.verbose);
            if (togetherLines == null)
            {
                return theLabels;
            }
            List<List<String>> curLabel = null;
            int nextindex = 0;
            int labelLineCount = 0;
            curLabel = new List<List<String>>();  //we are always going to have at least one to start
            for (int i = 0; i < togetherLines.Count; i++)
            {
                nextindex = i + 1; //for our peek readahead
                WriteTrace("FormatManyLabelsTrackingItems  i=" + i + " labelLineCount=" + labelLineCount, MsgPrio.verbose);
                // The first item seeds the first label unconditionally, so the loop below only
                // ever looks ahead at index i+1.
                if (i == 0)
                {
                    //we have nothing to start with so catch the first one and move on
                    WriteTrace("FormatManyLabelsTrackingItems catch 1st ", MsgPrio.verbose);
                    curLabel.Add(this.Sanitizer(togetherLines[0]));
                    labelLineCount = togetherLines[0].Count; //don't forget to initialize this running count
                }

                // The item at nextindex was already placed on the previous pass, so reaching the
                // end here means every item has been handled.
                if (nextindex >= togetherLines.Count)
                {
                    break; //we are at the end and we read the last item already 
                }

                //now lets have a peek ahead
                if (labelLineCount + togetherLines[nextindex].Count > maxLines)
                {
                    //we are going over the edge, don't add but start a new container
                    int temp = labelLineCount + togetherLines[nextindex].Count; //we already includeded the current label lines (i-1) so don't add that to the next item count
                    WriteTrace("FormatManyLabelsTrackingItems over next count is " + temp + " max is " + maxLines, MsgPrio.verbose);

                    // An item longer than maxLines still ends up alone on its own label, because
                    // it is never split.
                    theLabels.Add(curLabel);
                    curLabel = new List<List<string>>();
                    curLabel.Add(this.Sanitizer(togetherLines[nextindex]));
                    labelLineCount = togetherLines[nextindex].Count; //don't forget to initialize this running count
                    WriteTrace("FormatManyLabelsTrackingItems - start new label", MsgPrio.verbose);
                }
                else
                {
                    //we can safely add
                    WriteTrace("FormatManyLabelsTrackingItems safe to add item with total lines of " + togetherLines[nextindex].Count, MsgPrio.verbose);
                    curLabel.Add(this.Sanitizer(togetherLines[nextindex]));
                    labelLineCount += togetherLines[nextindex].Count;
                }

            }//end of process togetherLines

            //last catch for the rest if the current label has content
            if (curLabel.Count > 0)
            {
                WriteTrace("FormatManyLabelsTrackingItems dropped out with content in a label ", MsgPrio.verbose);
                theLabels.Add(curLabel);

            }
            return theLabels;
        }

        /// <summary>
        /// Returns a new list of escaped copies and leaves the input list unchanged.
        /// </summary>
        public List<String> Sanitizer(List<String> toSanitize)
        {
            List<String> temp = new List<string>();
            for (int k = 0; k < toSanitize.Count; k++)
            {
                temp.Add(Sanitize(toSanitize[k]));
            }
            return temp;
        }

        /// <summary>
        /// Wraps each non-summary entry into its own list of lines and returns the total line count
        /// across them all. Keys are the item text and values must be boxed ints. Items come out in
        /// Hashtable enumeration order, which is not insertion order. lineItems is created lazily
        /// and stays null if nothing qualifies.
        /// </summary>
        public int GetAllItems(ref Hashtable itemHash, ref List<List<String>> lineItems, int maxWidth)
        {
            int totalLineCount = 0;
            IDictionaryEnumerator iterator = itemHash.GetEnumerator();
            bool isSummary = false;
            string prefix = "";
            while (iterator.MoveNext())
            {
                // Any key containing summary in any letter case is skipped.
                isSummary = Regex.IsMatch((string)iterator.Key, "summary", RegexOptions.IgnoreCase);
                if (isSummary == false)
                {
                    if (lineItems == null)
                    {
                        lineItems = new List<List<String>>();
                    }

                    // The count becomes a prefix, so a value of 3 gives "3 - ", which is 4
                    // characters long.
                    prefix = (int)iterator.Value + " - ";
                    WriteTrace("Process item: " + prefix + iterator.Key.ToString() + " indent is " + prefix.Length, MsgPrio.verbose );
                    // Passing the prefix length as the indent lines up continuation lines under
                    // the text after the prefix.
                    List<String> theITemLines = LineWrapSplitWord(prefix + iterator.Key.ToString(), maxWidth, maxWidth, prefix.Length);

                    WriteTrace("Format Items - lines.Count: " + theITemLines.Count, MsgPrio.verbose);
                    totalLineCount += theITemLines.Count;
                    lineItems.Add(theITemLines);
                }
            }
            return totalLineCount;
        }






        /// <summary>
        /// Hard-wraps text at maxLineWidth without regard to word boundaries and prefixes each
        /// continuation with three spaces. keepTogether moves the last cut earlier so that the
        /// final piece keeps at least that many characters.
        /// </summary>
        public void LineWrapper(ref ArrayList lines, string text, int maxLineWidth, int keepTogether)
        {
            int count = 0;
            string temp = "";
            string pad = "   ";
            //loop for 1 line
            if (text.Length <= maxLineWidth)
            {
                lines.Add(text);
                return;
            }

            while (text.Length > maxLineWidth)
            {
                // For 12 characters at width 10 with keepTogether 4, 12 < 14, so the cut falls at
                // 8. That leaves 4 characters, which become "   " plus those 4 on the second line.
                count = (text.Length >= (maxLineWidth + keepTogether)) ? maxLineWidth : (text.Length - keepTogether);

                lines.Add(text.Substring(0, count));
                WriteTrace("--> " + text.Substring(0, count), MsgPrio.verbose);
                temp = text.Substring(count, text.Length - count);
                if( temp.StartsWith(" ") )
                {
                    temp = temp.Substring(1, temp.Length - 1);
                }

                // The pad counts toward the width on the next pass, so each continuation line
                // carries at most maxLineWidth-3 characters of text.
                text = pad + temp;
            }

            if (text.Length > 0)
            {
                // A continuation that still begins with a space after the single strip has one
                // leading character removed.
                if (text.StartsWith(pad + " ") )
                {
                    text = text.Substring(1, text.Length - 1);
                }
                lines.Add(text);
                WriteTrace("|--> " + text, MsgPrio.verbose);
            }
        }

        //---------------------------------------------------------
        //split lines at maxLenghtWidth and return as array of Strings FOR THE LABEL PRINTER
        //---------------------------------------------------------

        public List<String> LineWrapSplitWord(string theText, int maxWidthFirst, int maxWidthOthers, int indent)
        {
            // Word-wraps theText into lines no wider than maxWidthFirst for the first line and
            // maxWidthOthers after it. Every line after the first starts with indent spaces. Empty
            // input yields no lines.
            List<String> lines = new List<string>();

            int charactersPrinted = 0;
            string lineText = "";
            string output = "";
            string[] words = null;
            bool firstWord = true; ;

            // Later words are pre-split to fit the width that remains after the indent.
            words = PrepWords(theText, maxWidthFirst, maxWidthOthers - indent);
            //quotes get escaped with a \ so account for like words (e.g. `Baby"s 1st' from Baby's 1st xx photos)
            int quoteCnt = 0;
            // This counts words that contain a quote, not quote characters, and raises both widths
            // by that number for every line.
            foreach (String s in words)
            {
                if (s.Contains("\""))
                {
                    quoteCnt++;
                }
            }

            maxWidthFirst = maxWidthFirst + quoteCnt;
            maxWidthOthers = maxWidthOthers + quoteCnt;

            int maxWidth = maxWidthFirst;

            {
                // Take "3 - Photo Book Deluxe" at width 12 with indent 4. The first line builds to
                // "3 - Photo" (9 characters) and Book would need 0+4+9+1=14. The second line is "
                // Book", where Deluxe would need 4+6+4+1=15, and the last line is "    Deluxe".
                for (int count1 = 0; count1 < words.Length; count1++)
                {
                    // if we are about to go over max width, start a new line
                    if (!firstWord && ((charactersPrinted + words[count1].Length + lineText.Length + 1) > maxWidth))
                    {

                        // The first word on a line is never checked, so a word wider than the
                        // space left is still placed on that line.
                        for (int count2 = 0; count2 < charactersPrinted; count2++)
                        {
                            output += " ";
                        }
                        lines.Add(output + lineText);

                        // From the second line on, charactersPrinted holds the indent, so it
                        // counts toward the width test and becomes leading spaces when the line is
                        // written.
                        charactersPrinted = indent;
                        output = "";
                        lineText = "";
                        firstWord = true;
                        maxWidth = maxWidthOthers;
                    }

                    if (firstWord)
                    {
                        lineText += words[count1];
                        firstWord = false;
                    }
                    else
                    {
                        lineText = lineText + " " + words[count1];

                    }
                }

                // Adds the unfinished last line, padded with the current indent, and skips it if
                // it is empty.
                if (lineText.Length != 0)
                {
                    for (int count2 = 0; count2 < charactersPrinted; count2++)
                    {
                        output += " ";
                    }
                    lines.Add(output + lineText);

                }
                return lines;
            }
        }

        /// <summary>
        /// Splits words longer than their limit into two words at that limit: the first word uses
        /// firstMaxWordLength and the others use otherMaxWordLength. The second piece is not
        /// checked again, so a 20-character word with a limit of 8 becomes 8 and 12 characters.
        /// </summary>
        public string[] PrepWords(string text, int firstMaxWordLength, int otherMaxWordLength)
        {
            String tmp = "";
            string[] words = text.Split(' ');
            WriteTrace("PrepWords firstMaxWordLength [" + firstMaxWordLength + "] otherMaxWordLength [" + otherMaxWordLength + "]", MsgPrio.info);

            for (int i = 0; i < words.Length; i++)
            {
                int max = (i == 0) ? firstMaxWordLength : otherMaxWordLength;
                if (words[i].Length > max)
                {
                    tmp = tmp + words[i].Substring(0, max) + " ";
                    tmp = tmp + words[i].Substring(max, (words[i].Length - max)) + " ";
                }
                else
                {
                    tmp = tmp + words[i] + " ";
                }
            }
            // Only the single trailing space added by the loop is removed; empty words caused by
            // repeated spaces in the input are kept.
            if (tmp.EndsWith(" "))
            {
                tmp = tmp.Substring(0, tmp.Length - 1);
            }

            return tmp.Split(' ');
        }





        /// <summary>
        /// Scans the product's modifier rows against the value names configured under
        /// DPSPreview\ModifierToDisplayable. When a name matches, the configured label is stored in
        /// key. key is written only on a match, so the caller's value survives when nothing maps,
        /// and the return value tells whether it was changed.
        /// </summary>
        public Boolean GetModifier(IRow Product, ref string key)
        {
            Boolean bNewModifierFound = false;

            IRowCollection thecoll = (IRowCollection)Product.GetChild("ModifierCollection");
            IRow[] rows = thecoll.GetRows(true);

            if (rows != null && rows.Length > 0)
            {
                string productIdentifier = (string)Product["FulfilledProductIdentifier"];
                ArrayList modList = new ArrayList(Cfg.GetValueNames("DPSPreview\\ModifierToDisplayable"));
                foreach (IRow thisRow in rows)
                {
                    string modifierItemName = (string)thisRow["modifieritemname"];
                    WriteTrace("modifieritemname on [" + productIdentifier + "] is [" + modifierItemName + "]", MsgPrio.info);

                    foreach (string cfgValueName in modList)
                    {
                        // String.Compare with no options is case-sensitive, so names must match
                        // the configured value name exactly.
                        if (String.Compare(cfgValueName, modifierItemName) == 0)
                        {
                            string label = Cfg.GetString("DPSPreview\\ModifierToDisplayable", modifierItemName);
                            // A configured label of the literal text null means the modifier is
                            // recognized but must not change key.
                            if (label.Equals("null"))
                            {
                                WriteTrace("Found null string key so ignore it", MsgPrio.info);	// Important not to set key to the null string.
                            }
                            else
                            {
                                key = label;
                                bNewModifierFound = true;
                                WriteTrace("Found new key [" + key + "]", MsgPrio.info);
                                // This exits only the config-name loop, so a later modifier row
                                // that also matches overwrites key; the last match wins.
                                break;
                            }
                        }
                    }
                }
            }
            return bNewModifierFound;
        }

        /// <summary>
        /// Formats dt through DateTimeConverter using the named specific culture.
        /// </summary>
        public string I18Ndate(DateTime dt, String culture)
        {
            String dtStr = "";
            try
            {
                TypeConverter converter = new DateTimeConverter();
                dtStr = converter.ConvertToString(null, CultureInfo.CreateSpecificCulture(culture), (object)dt);
            }
            catch
            {
                // An invalid culture name or a conversion failure falls back to this fixed,
                // culture-independent pattern.
                dtStr = dt.ToString("hh:mm tt M/d/yy");
            }

            return dtStr;
        }

        /// <summary>
        /// Prefixes every double quote with a backslash, so Baby"s becomes Baby\"s. Null returns an
        /// empty string, and if Regex.Replace throws, the input comes back unescaped.
        /// </summary>
        public String Sanitize(String goomer)
        {
            String clean = "";
            try
            {
                if (goomer != null)
                {
                    clean = Regex.Replace(goomer, @"""", @"\""");
                    return clean;
                }
                return "";
            }
            catch (Exception e)
            {
                WriteTrace("Sanitize failed: " + e.ToString(), MsgPrio.error);
                return goomer;
            }

        }

        /// <summary>
        /// Looks up the metric-or-English variant of the key first, then translates and truncates
        /// it as GetTranslatedText does.
        /// </summary>
        public String GetTranslatedTextMorE(String text, int MaxLength, bool useElipse)
        {
            return GetTranslatedText(m_Ims.GetMetricOrEnglishKey(text), MaxLength, useElipse);
        }

        public String GetTranslatedText(String text, int MaxLength, bool useElipse)
        {
            // When no translation exists, the key itself is used as the text.
            String translatedText = m_Ims.GetTextString(text);
            if (translatedText == null)
            {
                translatedText = text;
            }

            return Truncate(translatedText, MaxLength, useElipse);
        }

        /// <summary>
        /// Shortens input to |maxlen| characters and escapes the result. A positive maxlen keeps
        /// the end of the string and a negative one keeps the start. Null input returns null. With
        /// "abcdefghij" and the ellipsis, 8 gives "...fghij" and -8 gives "abcde...".
        /// </summary>
        public String Truncate(String input, int maxlen, bool useElipse)
        {
            String stemp = "";
            String output = "";
            int inputlen = (input == null) ? 0 : input.Length;
            bool left = (maxlen > 0) ? true : false;
            maxlen = Math.Abs(maxlen);

            if (input == null)
            {
                return null;
            }

            // Length is compared before escaping, so the escaped output can be longer than maxlen.
            if (inputlen > maxlen)
            {
                if (useElipse)
                {
                    maxlen -= ELIPSE.Length;
                    if (left)
                    {
                        stemp = ELIPSE + input.Substring(input.Length - maxlen, maxlen);
                    }
                    else
                    {
                        stemp = input.Substring(0, maxlen) + ELIPSE;
                    }
                }
                else
                {
                    if (left)
                    {
                        stemp = input.Substring(input.Length - maxlen, maxlen);
                    }
                    else
                    {
                        stemp = input.Substring(0, maxlen);
                    }
                }

                output = Sanitize(stemp);
            }
            else
            {
                output = Sanitize(input);
            }
            return output;
        }

        /// <summary>
        /// Derives one check digit from the price by formatting it to fixed digit positions and
        /// summing values looked up per position in the tables below. Each digit selects the entry
        /// at its own value in the table for its position.
        /// </summary>
        private string CalculatePriceCheckDigit(decimal totalDouble, string type)
        {
            int sum = 0;
            char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            char[] evenToDigitSpaced = new char[] { '0', '2', '4', '6', '8', '9', '1', '3', '5', '7' };
            char[] evenToTheTensSpaced = new char[] { '0', '3', '6', '9', '2', '5', '8', '1', '4', '7' };
            char[] evenToTheHundsSpaced = new char[] { '0', '5', '9', '4', '8', '3', '7', '2', '6', '1' };
            char[] oddToDigitSpaced = new char[] { '0', '5', '1', '6', '2', '7', '3', '8', '4', '9' };
            char[] oddToTheTensSpaced = new char[] { '0', '2', '4', '6', '8', '9', '1', '3', '5', '7' };
            char[] oddToTheHundsSpaced = new char[] { '0', '5', '9', '4', '8', '3', '7', '2', '6', '1' };

            //format the price as UPC(00.00) or EAN(000.00)
            string fmString = null;
            switch (type)
            {
                case "UPC_A":
                    fmString = "00";
                    break;
                case "EAN_13":
                    fmString = "000";
                    break;
            }
            // UPC_A formats as 00.00 and EAN_13 as 000.00, with rounding to two decimals; 5.5
            // becomes 05.50 for UPC_A.
            fmString += ".00";
            string test = totalDouble.ToString(fmString);
            // The indices skip the separator: 0, 1, 3 and 4 for 00.00, and 0, 1, 2, 4 and 5 for
            // 000.00.
            if (type == "UPC_A")
            {
                //upc
                for (int i = 0; i < 10; i++)
                {
                    if (test[0] == digits[i])
                    {
                        sum += Convert.ToInt16(evenToDigitSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[1] == digits[i])
                    {
                        sum += Convert.ToInt16(evenToDigitSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[3] == digits[i])
                    {
                        sum += Convert.ToInt16(evenToTheTensSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[4] == digits[i])
                    {
                        sum += Convert.ToInt16(evenToTheHundsSpaced[i].ToString());
                        break;
                    }
                }
                // For UPC_A the four looked-up values are summed and tripled, and only the last
                // decimal digit of that product is kept.
                sum *= 3;
                string temp = sum.ToString();
                sum = Convert.ToInt16(temp.Substring(temp.Length - 1));
            }
            else
            {
                //ean
                for (int i = 0; i < 10; i++)
                {
                    if (test[0] == digits[i])
                    {
                        sum += Convert.ToInt16(oddToDigitSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[1] == digits[i])
                    {
                        sum += Convert.ToInt16(oddToTheTensSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[2] == digits[i])
                    {
                        sum += Convert.ToInt16(oddToTheHundsSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[4] == digits[i])
                    {
                        sum += Convert.ToInt16(oddToDigitSpaced[i].ToString());
                        break;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (test[5] == digits[i])
                    {
                        sum += Convert.ToInt16(oddToTheTensSpaced[i].ToString());
                        break;
                    }
                }

                // For EAN_13 a sum divisible by 10 gives 0. Otherwise the result is the index
                // whose entry in the last table equals the distance to the next multiple of ten.
                int temp = sum % 10;
                if (temp == 0)
                {
                    sum = 0;
                }
                else
                {
                    int toTheNextTen = (10 - temp);
                    int chksum;

                    for (int i = 0; i < 10; i++)
                    {
                        chksum = Convert.ToInt16(oddToTheHundsSpaced[i].ToString());
                        if (chksum == toTheNextTen)
                        {
                            sum = i;
                            break;
                        }
                    }
                }
            }
            WriteTrace(type + " code price check digit = " + sum, MsgPrio.info);
            return sum.ToString();
        }

        /// <summary>
        /// Builds a numeric price barcode string. Prices above 99.99 for UPC_A or 999.99 for EAN_13
        /// return an empty string, as does any exception while building.
        /// </summary>
        public string CreatePriceUPC(decimal totalDouble, string type, bool bSplitReceipt, bool bN2RPartner)
        {
            if ((type == "UPC_A") && (totalDouble > 99.99M))
            {
                return "";
            }

            if ((type == "EAN_13") && (totalDouble > 999.99M))
            {
                return "";
            }

            string systemPrefix= "";
            string countryVariant = "";
            string refID = "";
            string price = "";
            string chkdigt = "";

            try
            {
                systemPrefix = "2";
                countryVariant = type == "UPC_A" ? "0" : "1";

                // UPC_A always uses a fixed reference. EAN_13 reads one of four configured
                // references chosen by the split-receipt and partner flags.
                refID = GetItemReference(type, bSplitReceipt, bN2RPartner);

                chkdigt = CalculatePriceCheckDigit(totalDouble, type);

                //Strip grouping, decimal separator & currency symbol
                String stotal = String.Format("{0:C}", totalDouble);

                // Collects every digit of the current culture's currency text in order, so $12.34
                // becomes 1234 and grouping, symbol and separator are dropped.
                bool go = true;
                int idx;
                while (go)
                {
                    idx = stotal.IndexOfAny(new Char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
                    if (idx >= 0)
                    {
                        price += stotal.Substring(idx, 1);
                        if ((idx + 1) < stotal.Length)
                        {
                            stotal = stotal.Substring(idx + 1);
                        }
                        else
                        {
                            go = false;
                            break;
                        }
                    }
                    else
                    {
                        go = false;
                        break;
                    }
                }

                // Pads short prices with leading zeros, so 5.00 becomes 500 and then 0500 for
                // UPC_A.
                if ((type == "UPC_A") && (price.Length < 4))
                {
                    price = price.PadLeft(4, '0');
                }

                if ((type == "EAN_13") && (price.Length < 5))
                {
                    price = price.PadLeft(5, '0');
                }
            }
            catch (Exception e)
            {
                WriteTrace("Exception occurred while creating the UPC barcode." + e.ToString(), MsgPrio.alert);
                return "";
            }

            // UPC_A gives 11 characters: 2, 0, 4999, the check digit and 4 price digits. With the
            // default reference, EAN_13 gives 12 characters with 5 price digits.
            return systemPrefix + countryVariant + refID + chkdigt + price;
        }

        private string GetItemReference(String barcodeType, bool bSplitReceipt, bool bN2RPartner)
        {
            String refID = "";

            switch (barcodeType)
            {
                case "UPC_A":
                    refID = "4999";
                    break;
                case "EAN_13":
                    if (bSplitReceipt)
                    {
                        if (bN2RPartner)
                        {
                            // Each configured lookup falls back to the same default when the value
                            // is not set.
                            refID= Cfg.GetString("DPSLabelService\\EANBarcodePrefix", "SplitReceiptItemReferenceN2RPartner", "0159");
                        }
                        else
                        {
                            refID = Cfg.GetString("DPSLabelService\\EANBarcodePrefix", "SplitReceiptItemReference", "0159");
                        }
                    }
                    else
                    {
                        if (bN2RPartner)
                        {
                            refID = Cfg.GetString("DPSLabelService\\EANBarcodePrefix", "ItemReferenceN2RPartner", "0159");
                        }
                        else
                        {
                            refID = Cfg.GetString("DPSLabelService\\EANBarcodePrefix", "ItemReference", "0159");
                        }
                    }

                    break;

            }
            // Any barcode type other than the two handled returns an empty string.
            return refID;
        }

        //--------------------------------------------------------------------------------------------------------

        public String BarcodeDisplayRules(String upc, bool N2R, bool OrderTotalBarcodeEnabled, int servicelevel, FulfilledOn service, bool receiptBarcodeEnabled, String productName)
        {
                // Checks run in a fixed order and the first that applies returns an empty string,
                // meaning no barcode is printed. If none applies, upc is returned unchanged.
                WriteTrace (" BCDR - upc=" + upc + " N2R=" + N2R + " OrderTotalBarcodeEnabled=" + OrderTotalBarcodeEnabled + " ProductName=[" + productName + "]", MsgPrio.info);
                WriteTrace (" BCDR - servicelevel=" + servicelevel + " service=" + service + " receiptBarcodeEnabled=" + receiptBarcodeEnabled, MsgPrio.info);

                if (receiptBarcodeEnabled == false)
                {
                        WriteTrace ("NoPrintBcRule - !receiptBarcodeEnabled", MsgPrio.all);
                        return "";
                }

                if ((upc == null) || (upc == ""))
                {
                        WriteTrace ("NoPrintBcRule - ( upc == null ) || (upc == \"\" )", MsgPrio.all);
                        return "";
                }

                long  n = 0;

                // The barcode must parse as a long, so non-numeric text and digit strings beyond
                // the range of long suppress printing.
                if (!long.TryParse(upc, out n))
                {
                        WriteTrace ("NoPrintBcRule - not a number", MsgPrio.error);
                        return "";
                }

                // An all-zero barcode such as 0000 parses to 0 and is not printed.
                if (Int64.Parse(upc) == 0)
                {
                        return "";
                }

                if ((service == FulfilledOn.APEX_ONLY) && (servicelevel == 1))
                {
                        WriteTrace ("BNoPrintBcRule - (service == FulfilledOn.APEX_ONLY) && (servicelevel == 1)", MsgPrio.all);
                        return "";
                }

                //Determine if we should exclude from printing
                string exList = Cfg.GetString("DPSLabelService\\BarcodeExclusionList", productName, "no");

                // A per-product entry in DPSLabelService\BarcodeExclusionList with the value
                // exclude suppresses the barcode. A missing entry reads as no.
                if (exList == "exclude")
                {
                    WriteTrace ("NoPrintBcRule - item excluded: " + productName, MsgPrio.error);
                    return "";
                }


                // When the order-total barcode is enabled, item barcodes are suppressed whatever
                // the N2R flag says.
                if (OrderTotalBarcodeEnabled)
                {
                        WriteTrace("NoPrintBcRule - OrderTotalBarcodeEnabled", MsgPrio.error);
                        return "";
                }

                // An N2R order returns upc, the same result as the fall-through below.
                if (N2R)
                {
                        WriteTrace ("YES PRINT BcRule - is N2R order", MsgPrio.error);
                        return upc;
                }

                WriteTrace ("No Rules Exit so Print Barcode", MsgPrio.error);

                return upc;
        }
        //-----------------------
        //Determine if this is a skip when adjusting for ...
        //-----------------------
        public bool IsPriceIncluded(IPricingCalculator pc, int orderId, ref decimal amountDue)
        {
            // Reads the amount of the first Balance line into amountDue and reports whether it is
            // zero or more. amountDue is written back through ref whichever way the test goes.
            String tempType = "";
            String sku = "";
            String name = "";
            int qty = 0;
            decimal price = 0;
            decimal ext = 0;
            decimal amount = 0;

            int Balancecount = pc.GetNumLineItems(eLineType.Balance);
            pc.GetLineItem(eLineType.Balance, 0, out sku, out name, out tempType, out qty, out price, out ext, out amountDue);

            WriteTrace(">> IsPriceIncluded amount [" + amount + "]", MsgPrio.verbose);
            if (amountDue >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        //checks to see if the barcode is less than the required length. If yes, pads with a leading zero.
        //If barcode is greater than the required length, truncates it accordingly.
        public static string FixBarcode(string barcode, int length)
        {
            // Returns an empty string for anything long.TryParse rejects. Otherwise it pads with
            // leading zeros or keeps only the first length characters, so 12345 with length 8
            // becomes 00012345.
            long n = 0;
            if (!long.TryParse(barcode, out n))
            {
                return "";
            }

            if ((barcode == null) || (barcode == ""))
            {
                return "";
            }

            if (barcode.Length < length)
            {
                return barcode.PadLeft(length, '0');
            }
            else if (barcode.Length > length)
            {
                return barcode.Substring(0, length);
            }
            else
            {
                return barcode;
            }
        }

        public Boolean IsKioskOrder(int orderId)
        {
            // Starts as true and becomes false when the order's slot source is DPSSlot or 0, or
            // when the lookup throws; any other source yields true.
            Boolean local = true;

            try
            {
                uint source;
                String description;
                MultiheadHelper.GetSlotInfoFromBoId(orderId, out source, out description);

                if ((MultiheadHelper.DPSSlot == source) || (source == 0))
                {
                    local = false;
                }
            }
            catch (Exception e)
            {
                WriteTrace("An error occurred while determining if the order with id " + orderId + " is local : " + e.ToString(), MsgPrio.alert);
                local = false;
            }

            return local;
        }


        /// <summary>
        /// Writes nothing while TLog is null, so tracing is optional for every method here.
        /// </summary>
        void WriteTrace(String s, MsgPrio mp)
        {
            if (TLog != null)
                TLog.WriteTrace(s, mp);
        }
}
}
