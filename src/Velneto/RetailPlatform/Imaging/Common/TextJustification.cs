/*
 * Holds a text alignment as an integer code from 0 to 3 and converts between that code and its
 * names. Any out-of-range number or unrecognised name becomes Unknown (0). As an IEditParameter it
 * reports its data type and accepted names, and Parse builds a fresh instance from text.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.Common
{
	[Serializable]
	public class TextJustification : IEditParameter
	{
	    public const int Unknown  = 0;
        public const int Left     = 1;
        public const int Right    = 2;
        public const int Center   = 3;
        // the spellings of the alignment panels and dialogs
        public const int LEFT = Left, RIGHT = Right, CENTER = Center;
        public const int LEFT_CONTROL = Left, RIGHT_CONTROL = Right, CENTER_CONTROL = Center;
        /// <summary>A centred justification (the default of 034 FormSocialPrintCompositionXL's alignment panel).</summary>
        public static TextJustification Centered { get { return new TextJustification(Center); } }

        /// <summary>The justification values as the XL alignment panels name them (TextJustification.Justify.Left...).</summary>
        public class Justify
        {
            /// <summary>
            /// Aliases of the outer constants. JustificationType inherits from this class, so
            /// JustificationType.Center also resolves to 3.
            /// </summary>
            public const int Unknown = TextJustification.Unknown, Left = TextJustification.Left, Right = TextJustification.Right, Center = TextJustification.Center;
        }

        /// <summary>The same values as the XL add-text screens name them (TextJustification.JustificationType.Center...).</summary>
        public class JustificationType : Justify
        {
        }

        /// <summary>
        /// Every constructor and setter keeps this within 0..3.
        /// </summary>
        private int mJustificationVal;

        public TextJustification()
        {
            mJustificationVal = 0;
        }

        public TextJustification(int jval)
        {
            // Goes through the Value setter so that out-of-range input is clamped to Unknown.
            Value = jval;
        }

        public TextJustification(TextJustification orig)
        {
            // orig must not be null. Only the code is copied, so the two instances stay
            // independent afterwards.
            mJustificationVal = orig.mJustificationVal;
        }

        public TextJustification(string name)
        {
            // Convert only ever returns 0..3, so the setter's range check is not needed here.
            mJustificationVal = Convert(name);
        }

        public int Value
        {
            get { return mJustificationVal;}
            set
            {
                // For example, 5 or -1 both store Unknown (0) instead of throwing.
                if(value < 0 || value > 3)
                {
                    mJustificationVal = Unknown;
                }
                else
                mJustificationVal = value;
            }
        }

        static public int Convert(string name)
        {
           
            int retVal = Unknown;
            if (string.IsNullOrEmpty(name))
            {
                return retVal;    
            }
            // Lowercasing makes the match case-insensitive, so "CENTER" yields 3. Any other text,
            // such as "middle", yields 0.
            String lname = name.ToLower();
            switch(lname)
            {
                case "unknown":     retVal = Unknown;   break;
                case "left":        retVal = Left;      break;
                case "right":       retVal = Right;     break;
                case "center":      retVal = Center;    break;
                default:            retVal = Unknown;   break;
            }
           return retVal;
        }

        public override string ToString()
        {
            // These names are exactly what Convert accepts, so Convert(x.ToString()) gives back
            // x.Value.
            string retVal = "Unknown";
            switch (mJustificationVal)
            {
                case Unknown: retVal = "Unknown"; break;
                case Left: retVal = "Left"; break;
                case Right: retVal = "Right"; break;
                case Center: retVal = "Center"; break;
                default: retVal = "Unknown"; break;
            }
            return retVal;
        }

        // interface methods
        public Type DataType
        {   
            // The parameter's value is carried as its Int32 code, even though DataTypeDesc names
            // this class.
            get { return typeof(Int32); }
        }
        public string DataTypeDesc 
        { 
            get 
            {
                return "TextJustification"; 
            }
        } 

        public string Format   
        {   
            // Lists the names that Parse recognises, in code order 0..3.
            get { return "Unknown, Left, Right, Center"; }
        }

        /// <summary>
        /// Parses the given text and returns a new IEditParameter.  If the text is
        /// invalid then Unknown is used.
        /// </summary>
        /// <returns>new TextJustification</returns>
        public IEditParameter Parse(String text)
        {
            // Parse("LEFT") gives Left (1). Null, empty or unmatched text gives Unknown rather
            // than an error.
            return new TextJustification(text);
        }

	    
	}
}
