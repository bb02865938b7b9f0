using System.Collections.Generic;
using System.Linq;
using System;
using Velneto.RetailPlatform.Config;
using System.Text.RegularExpressions;

namespace Velneto.RetailPlatform.Media
{
    /// <summary>
    /// Contains functionality to determine if text is profane.
    /// </summary>
    public class ProfanityChecker : IProfanityChecker
    {
        private static IProfanityChecker checker;
        private static IList<string> CensoredWords { get; set; }
        /// <summary>
        /// A singleton instance of the ProfanityChecker.
        /// </summary>
        public static IProfanityChecker Instance
        {
            get
            {
                if (checker == null)
                {
                    checker = CreateProfanityChecker();
                }
                return checker;
            }
        }

        /// <summary>
        /// Creates a new instance of the ProfanityChecker.
        /// </summary>
        /// <returns>A new instance of the ProfanityChecker.</returns>
        public static IProfanityChecker CreateProfanityChecker()
        {
            List<string> splitCensoredWords = new List<string>();
            string file = PathAccessor.Qualify(@"{system-base}\config\Private\TextFilter.txt");
            string[] fileText = System.IO.File.ReadAllLines(file);
            foreach (string text in fileText)
            {
               string decryptedText = Cfg.DecryptPassword(text);
               splitCensoredWords = decryptedText.Split(',').ToList();
            }
            return new ProfanityChecker(splitCensoredWords);       
        }
        

        /// <summary>
        /// Constructs a ProfanityChecker with the provided censored words.
        /// </summary>
        /// <param name="censoredWords">An IList of censored words.</param>
        protected ProfanityChecker(IEnumerable<string> censoredWords)
        {
            if (censoredWords == null)
            {
                throw new ArgumentNullException("censoredWords");
            }
            CensoredWords = censoredWords.ToList();
        }
        

        /// <summary>
        /// Determines if the given word is profane.
        /// </summary>
        /// <param name="text">The word to match.</param>
        /// <returns>True if the word is profane; false otherwise.</returns>
        public bool IsProfanity(string text)
        {
            if (!RetailPlatform.Config.UserModeSettings.IsEnabled("UM_PROFANITY_CHECKER"))
            {
                return false;
            }

            if (text == "")
            {
                return false;
            }

            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            
            //If the text is an exact match, it is profane
            foreach (string s in CensoredWords)
            {
                if (text.ToLower().Equals(s))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces any profanity found to asterisks.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The text with all profanity replaced.</returns>
        public string ReplaceProfanity(string text)
        {
           if (text == null)
           {
              throw new ArgumentNullException("text");
           }

           int length = text.Length;
           text = "";
           for (int i = 0; i < length; i++)
           {
              text = text + "*";
           }
           return text; 

            
        }


    /// <summary>
    /// Replaces any profanity found. 
    /// </summary>
    /// <param name="caption">The caption to be replaced.</param>
    /// <param name="spaceDetected">Indicates if space is detected in the caption.</param>
    /// <returns>The text with all profanity replaced.</returns>
        public string ReplaceCaptionString(string caption, bool spaceDetected)
        {
           if (!RetailPlatform.Config.UserModeSettings.IsEnabled("UM_PROFANITY_CHECKER"))
           {
               return caption;
           }

           if(caption == null || caption.Equals(""))
           {
              return caption;
           }

           List<int> crIndexList = new List<int>();

           for (int index = caption.IndexOf('\n'); index > -1; index = caption.IndexOf('\n', index + 1))
           {
              crIndexList.Add(index);
           }

           string[] finalText = caption.Split(' ', '\n', '\t', '\r');

           for (int i = 0; i < finalText.Length; i++)
           {
              if (i == finalText.Length - 1 && !spaceDetected)
                 break;
              
              if (this.IsProfanity(finalText[i]))
              {
                  finalText[i] = this.ReplaceProfanity(finalText[i]);
              }else
              {
                  string finalString = RemoveSpecialCharacters(finalText[i]);
                  if (IsProfanity(finalString))
                  {
                     finalText[i] = this.ReplaceProfanity(finalText[i]);                    
                  }
              }

           }

           caption = "";
           for (int i = 0; i < finalText.Length; i++)
           {
              caption = caption + finalText[i];
              if (i != finalText.Length - 1)
              {
                 caption = caption + " ";
              }
           }

           foreach (var index in crIndexList)
           {
              string firstString = caption.Substring(0, index);
              string secondString = caption.Substring(index + 1);
              caption = firstString + "\n" + secondString;

           }
           return caption;
        }

        //remove special characters
        public static string RemoveSpecialCharacters(string str) 
        {
           return Regex.Replace(str, "[^a-zA-Z]+", "", RegexOptions.Compiled);
        }


        //check profanity for each portion of the string while typing. Also returns a boolean to indicate if proper replace happened
        /// <summary>
        /// Replaces any profanity found. 
        /// </summary>
        /// <param name="finalCaption">The caption with all profanity replaced.</param>
        /// <param name="caption">The caption to be replaced.</param>
        /// <param name="spaceDetected">Indicates if space is detected in the caption.</param>
        /// <returns>True if profanity was present; false otherwise.</returns>
        public bool ReplaceCaptionString(out string finalCaption, string caption, bool spaceDetected)
        {
           bool isProfanityPresent = false;
           finalCaption = "";

           if (!RetailPlatform.Config.UserModeSettings.IsEnabled("UM_PROFANITY_CHECKER"))
           {
              return isProfanityPresent;
           }

           if (caption == null || caption.Equals(""))
           {
              return isProfanityPresent;
           }

           List<int> crIndexList = new List<int>();

           for (int index = caption.IndexOf('\n'); index > -1; index = caption.IndexOf('\n', index + 1))
           {
              crIndexList.Add(index);
           }

           List<int> lineFeedIndexList = new List<int>();

           for (int index = caption.IndexOf('\r'); index > -1; index = caption.IndexOf('\r', index + 1))
           {
              lineFeedIndexList.Add(index);
           }

           string[] finalText = caption.Split(' ', '\n', '\t', '\r');

           for (int i = 0; i < finalText.Length; i++)
           {
              if (i == finalText.Length - 1 && !spaceDetected)
                 break;

              if (this.IsProfanity(finalText[i]))
              {
                 finalText[i] = this.ReplaceProfanity(finalText[i]);
                 isProfanityPresent = true;
              }
              else
              {
                 string finalString = RemoveSpecialCharacters(finalText[i]);
                 if (IsProfanity(finalString))
                 {
                    finalText[i] = this.ReplaceProfanity(finalText[i]);
                    isProfanityPresent = true;
                 }
              }

           }

           for (int i = 0; i < finalText.Length; i++)
           {
              finalCaption = finalCaption + finalText[i];
              if (i != finalText.Length - 1)
              {
                 finalCaption = finalCaption + " ";
              }
           }

           foreach (var index in crIndexList)
           {
              string firstString = finalCaption.Substring(0, index);
              string secondString = finalCaption.Substring(index + 1);
              finalCaption = firstString + "\n" + secondString;
           }

           foreach (var index in lineFeedIndexList)
           {
              string firstString = finalCaption.Substring(0, index);
              string secondString = finalCaption.Substring(index + 1);
              finalCaption = firstString + "\r" + secondString;
           }
           return isProfanityPresent;
        }
       
      }
    

    /// <summary>
    /// Defines a checker that filters out profanity.
    /// </summary>
    public interface IProfanityChecker
    {
        /// <summary>
        /// Determines if a given word is profanity.
        /// </summary>
        /// <param name="input">The input to check.</param>
        /// <returns>True if the input is profanity; false otherwise.</returns>
        bool IsProfanity(string input);

        /// <summary>
        /// Replaces any profanity with asterisks.
        /// </summary>
        /// <param name="input">The input to check for profanity.</param>
        /// <returns>The input with any profanity replaced.</returns>
        string ReplaceProfanity(string input);

        /// <summary>
        /// Replaces any profanity with asterisks.
        /// </summary>
        /// <param name="input">The input to check for profanity.</param>
        /// <param name="spaceDetected">Indicates the last character is white space or not</param>        
        /// <returns>The input with any profanity replaced.</returns>
        string ReplaceCaptionString(string input, bool spaceDetected);

        /// <summary>
        /// Replaces any profanity with asterisks.
        /// </summary>
        /// <param name="input">The caption with any profanity replaced.</param>
        /// <param name="caption">The caption to check for profanity.</param>
        /// <param name="spaceDetected">Indicates the last character is white space or not</param>
        /// <returns>Indicates if profanity is present or not.</returns>
        bool ReplaceCaptionString(out string input, string caption, bool spaceDetected);
    }
}
