/*
 * Holds a service level's name, print threshold and current count, and turns one or more of them
 * into localized prompt text. ToString looks up the level's display text by name and puts the
 * over-limit amount and that text into a single-level prompt. ListToString joins several such
 * prompts into one sentence.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class wraps the service level's state members and provides a ToString method
    /// for use by the NotificationTool message as debug logging.
    /// </summary>
    public class PTSL_StateObj
    {
        #region Member Variables
        private string _name;
        private int _threshold;
        private int _count;
        #endregion

        #region Public Methods
        public PTSL_StateObj(string name, int threshold, int count)
        {
            // A null name is replaced with a fixed key, so ToString never looks up text for a null
            // name.
            if (name == null)   { _name = "PTSL_unknown"; }
            else                { _name = name; }
            _threshold = threshold;
            _count = count;
        }

        public string ToString()
        {
            StringBuilder sb = new StringBuilder("");

            string serviceLevel = MediaSupport.Instance.GetTextString(_name);
            int overLimit = 0;
            try
            {
                // This is the amount over the limit. For example, count 12 with threshold 10 gives
                // 2, and a count below the threshold gives a negative value.
                overLimit = _count - _threshold;
            }
            catch (Exception) { overLimit = 0; }

            string messageTag = "Keyboard.PrintPasswordSLPrompt_oneLevel";
            // Order matters: the over-limit amount is the first substitution value and the level
            // text is the second.
            string[] replaceVals = { overLimit.ToString(), serviceLevel };
            string prompt = MediaSupport.Instance.GetTextStringSubst(messageTag, replaceVals);

            sb.Append(prompt);
            return sb.ToString();
        }
        public static string ListToString(ArrayList list)
        {
            StringBuilder sb = new StringBuilder("");
            if (list == null || list.Count == 0)
            {
                return "";
            }
            else
            {
                PTSL_StateObj last = (PTSL_StateObj)list[list.Count - 1];
                string ST1 = ", ";
                foreach (PTSL_StateObj aPTSL in list)
                {
                    // When there is more than one entry, the final one is preceded by a connector
                    // text. With A, B, C the result is "A, B, <connector> C", and a single entry
                    // is returned without a separator.
                    if (aPTSL.Equals(last) && list.Count > 1)
                    {
                        string lastVal = MediaSupport.Instance.GetTextString("keyboard.PrintPasswordSLDynamicStr");
                        sb.Append(lastVal + " ");
                        sb.Append(aPTSL.ToString());
                    }
                    else
                    {
                        sb.Append(aPTSL.ToString());
                        if (list.Count > 1)
                            sb.Append(ST1);
                    }
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
