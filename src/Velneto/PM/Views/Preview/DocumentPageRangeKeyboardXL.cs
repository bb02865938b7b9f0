/*
 * Specializes the numeric keyboard for typing a page selection such as 1-3,5 and checking it
 * against a document's page count. ChangeText handles each key press, editing PageRange one
 * character at a time through AddDigit and RemoveDigit, up to MaxDigits characters. On confirm,
 * FinalValidate accepts empty input and rejects input with no digits. Other input must pass
 * evaluate's syntax and bounds check, and IsAscending must find the expanded pages strictly
 * increasing; GetRange does the expansion for both checks. A rejection shows a modal alert before
 * returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Preview
{
    public class DocumentPageRangeKeyboardXL : NumericKeyboardXL
    {
        public DocumentPageRangeKeyboardXL()
        {
            // Up to 25 characters are accepted; once this length is reached, ChangeText ignores
            // every key except backspace.
            MaxDigits = 25;
            EnableExtraButtons = true;
        }

        /// <summary>
        /// Typed selection text. Null means nothing has been entered, and the value "All" is
        /// replaced by the first typed character.
        /// </summary>
        public string PageRange { get; set; }

        public int Totalnumofpages { get; set; }

        public override string InitText()
        {
            return PageRange;
        }

        public override Boolean FinalValidate(string text)
        {

            var isCompleted = false;

            var source = GetPlainText();
            var enteredvalue = GetRange(text);

            if ((source == null || source.Length == 0))
            {
                PageRange = null;
                isCompleted = true;
            }
            else
            {
                if (source.Length > 0 && !source.Any(c => char.IsDigit(c)))
                {
                    isCompleted = false;
                }
                else
                {
                    // The syntax and bounds check uses the plain text, while the ordering check
                    // uses the expanded pages of the text argument; both must pass.
                    if (evaluate(source) == true && IsAscending(enteredvalue) == true)
                        isCompleted = true;
                }
            }

            // Display a message box.
            if (isCompleted == false)
            {
                var mw = new KioskMessageWindowXL();
                mw.LabelDatabaseKeys = "Common.OK";
                mw.ButtonDatabaseKeys = "Dialog.Button.OK";
                IMediaSupport ms = MediaSupport.Instance;
                mw.MessageText = ms.GetTextString("PageRange.ErrorMsg");
                mw.BackgroundDatabaseKey = "Dialog.Background.Alert";
                mw.ShowDialog();
            }
            return isCompleted;
        }

        public override string ChangeText(string originText, KEY_ID key)
        {

            if (key == KEY_ID.BackspaceKey)
            {
                return RemoveDigit();
            }

            if (!string.IsNullOrEmpty(originText) && originText.Length == MaxDigits)
                return originText;

            return AddDigit(key);
        }

        /// <summary>
        /// True only for strictly increasing values: the sequence must equal its sorted form and
        /// contain no duplicates, so 1-3,2 (1,2,3,2) and 5-3 (5,4,3) both fail.
        /// </summary>
        public Boolean IsAscending(IEnumerable<Double> enteredvalue)
        {
            return enteredvalue.SequenceEqual(enteredvalue.OrderBy(x => x)) == true && enteredvalue.Count() == enteredvalue.Distinct().Count();
        }

        /// <summary>
        /// Expands comma-separated entries lazily. A plain number yields itself, and a-b yields
        /// every whole page between the two ends in the written direction. An entry that parses as
        /// neither yields nothing. Because this is an iterator, each enumeration by a caller parses
        /// the string again.
        /// </summary>
        public IEnumerable<double> GetRange(string range)
        {

            var singles = range.Split(',');
            foreach (string s in singles)
            {
                double doubleValue;

                if (double.TryParse(s, out doubleValue))
                {
                    yield return doubleValue;
                }
                else
                {
                    var parts = s.Split('-');

                    double start, end;

                    if (parts.Length > 1 && double.TryParse(parts[0], out start)
                                        && double.TryParse(parts[1], out end))
                    {
                        // Ends beyond int range cannot be passed to Enumerable.Range, so only the
                        // two endpoints are yielded.
                        if (start > int.MaxValue || end > int.MaxValue)
                        {
                            yield return start;
                            yield return end;
                            continue;
                        }
                        // The lower end is used as the start in both branches. For 5-3, startno is
                        // 3 and countno is 3, giving 3,4,5 reversed to 5,4,3; for 3-5, Range(3,3)
                        // gives 3,4,5.
                        var startno = Convert.ToInt32(end);
                        var endno = Convert.ToInt32(start);
                        var countno = (System.Math.Abs(startno - endno)) + 1;

                        if (end < start)
                        {
                            var descending = Enumerable.Range(startno, countno).OrderByDescending(x => x);
                            foreach (int i in descending)
                            {
                                double ds = i;
                                yield return ds;
                            }

                        }
                        else
                        {
                            var ascending = Enumerable.Range(endno, countno);
                            foreach (int i in ascending)
                            {
                                double ds = i;
                                yield return ds;
                            }

                        }

                    }

                }


            }


        }

        public Boolean evaluate(string enteredvalue)
        {
            // The whole string must be numbers or number-number pairs separated by commas, with no
            // spaces, signs or trailing separators.
            var myRegexpattern = @"^[0-9]+(-[0-9]+)?(?:,[0-9]+(?:-[0-9]+)?)*$";
            if (Regex.Matches(enteredvalue, myRegexpattern).Count > 0)
            {
                IEnumerable<double> name = GetRange(enteredvalue);

                // With a page count of 10, 2-12 fails because its last value 12 exceeds 10, and
                // 0,3 fails because it starts at 0. Only the first and last values are checked
                // here; FinalValidate also requires IsAscending.
                if ((Enumerable.Last(name) > Totalnumofpages) || (Enumerable.First(name) == 0))
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return false;
            }
        }

        private string AddDigit(KEY_ID key)
        {
            if (PageRange == "All")
                PageRange = "";

            string keyvalue;
            switch (key)
            {
                case KEY_ID.Zero:
                    keyvalue = "0";
                    break;
                case KEY_ID.One:
                    keyvalue = "1";
                    break;
                case KEY_ID.Two:
                    keyvalue = "2";
                    break;
                case KEY_ID.Three:
                    keyvalue = "3";
                    break;
                case KEY_ID.Four:
                    keyvalue = "4";
                    break;
                case KEY_ID.Five:
                    keyvalue = "5";
                    break;
                case KEY_ID.Six:
                    keyvalue = "6";
                    break;
                case KEY_ID.Seven:
                    keyvalue = "7";
                    break;
                case KEY_ID.Eight:
                    keyvalue = "8";
                    break;
                case KEY_ID.Nine:
                    keyvalue = "9";
                    break;
                case KEY_ID.CommaKey:
                    keyvalue = ",";
                    break;
                case KEY_ID.HyphenKey:
                    keyvalue = "-";
                    break;
                default:
                    return PageRange;
            }

            // Appending to a null PageRange gives just the key's character, because string
            // concatenation treats null as empty.
            PageRange = PageRange + keyvalue;
            return PageRange;
        }

        private string RemoveDigit()
        {

            if (PageRange != null)
            {
                var tmpText = PageRange;

                tmpText = tmpText.Substring(0, tmpText.Length - 1);

                // Removing the last remaining character resets PageRange to null rather than to an
                // empty string; a null PageRange is returned unchanged.
                if (tmpText.Length <= 0)
                    PageRange = null;
                else
                    PageRange = tmpText;

            }

            return PageRange;
        }
    }
}
