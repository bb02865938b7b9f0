using System;
using System.Drawing;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// TextBox Background. 
    /// </summary>
	[Serializable]
	public class TextBoxBackground : ITextBoxBackground, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxBackground>
	{
        #region Standard overrides
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // check if same reference
            if (Object.ReferenceEquals(this, obj))
                return true;

            // Check class of obj.
            if (!(obj is TextBoxBackground))
                return false;

            // coerce object.
            TextBoxBackground selectedObj = obj as TextBoxBackground;

            // Compare values.
			if ((selectedObj.TextBoxFillColor == TextBoxFillColor) &&
				(selectedObj.TextBoxFillOpacity == TextBoxFillOpacity))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator == (TextBoxBackground rhs, TextBoxBackground lhs)
        {
            return Object.Equals(rhs, lhs);
        }

        public static bool operator !=(TextBoxBackground rhs, TextBoxBackground lhs)
        {
            return !Object.Equals(rhs, lhs);
        }
        #endregion


        /// <summary>
        /// Holds ROX label during sequencing
        /// </summary>
		[NonSerialized]
		private string mROXLabel;
		private string ROXLabel
		{
			get { return mROXLabel; }
			set { mROXLabel = value; }
		}

        /// <summary>
        /// Whether the default TextBoxBackground must be created
        /// </summary>
        private static bool mNeedToCreateDefaultBoxBackground = true;

        /// <summary>
        /// The default TextBoxBackground, shared by all instances
        /// </summary>
        private static ITextBoxBackground mDefaultBoxBackground;

        private double? mTextBoxFillOpacity;
        private Color? mTextBoxFillColor;

        /// <summary>
        /// Provide an unit test access to reset the default texrtbkground flag.
        /// </summary>
        public static void ResetDefaultFlagForTesting()
        {
            TextBoxBackground.mNeedToCreateDefaultBoxBackground = true;
        }
        public static ITextBoxBackground DefaultBoxBackground
        {
            get
            {
                if (mNeedToCreateDefaultBoxBackground == true)
                {
                    Double tbFillOpacity = Cfg.GetDouble("TextBoxParts\\TextBoxBackground", "FillOpacity", 0);
                    Color tbFillColor = Color.FromArgb(Cfg.GetInt("TextBoxParts\\TextBoxBackground\\FillColor", "Red", 0),
                                                       Cfg.GetInt("TextBoxParts\\TextBoxBackground\\FillColor", "Green", 0),
                                                       Cfg.GetInt("TextBoxParts\\TextBoxBackground\\FillColor", "Blue", 0));

                    mDefaultBoxBackground = new TextBoxBackground(tbFillOpacity, tbFillColor);

                    mNeedToCreateDefaultBoxBackground = false;
                }
                return mDefaultBoxBackground;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxBackground"/> class.
        /// </summary>
        public TextBoxBackground()
            : this(DefaultBoxBackground.TextBoxFillOpacity, DefaultBoxBackground.TextBoxFillColor)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxBackground"/> class.
        /// </summary>
        /// <param name="textBoxFillOpacity">The text box fill opacity.</param>
        /// <param name="textBoxFillColor">Color of the text box fill.</param>
		public TextBoxBackground(double? textBoxFillOpacity, Color? textBoxFillColor)
		{
			mTextBoxFillOpacity = textBoxFillOpacity;
			mTextBoxFillColor = textBoxFillColor;
		}

        /// <summary>
        /// Gets the opacity of the text box fill.
        /// </summary>
        /// <value>The opacity of the text box fill.</value>
        public double? TextBoxFillOpacity
        {
            get { return mTextBoxFillOpacity; }
        }

        /// <summary>
        /// Sets the opacity of the text box fill.
        /// </summary>
        /// <param name="textBoxFillOpacity">Opacity of the text box fill.</param>
        /// <returns></returns>
        public ITextBoxBackground SetTextBoxFillOpacity(double? textBoxFillOpacity)
        {
            return new TextBoxBackground(textBoxFillOpacity, this.TextBoxFillColor);
        }

        /// <summary>
        /// Gets the color of the text box fill.
        /// </summary>
        /// <value>The color of the text box fill.</value>
        public Color? TextBoxFillColor
        {
            get { return mTextBoxFillColor; }
        }

        /// <summary>
        /// Sets the color of the text box fill.
        /// </summary>
        /// <param name="textBoxFillColor">Color of the text box fill.</param>
        /// <returns></returns>
        public ITextBoxBackground SetTextBoxFillColor(Color? textBoxFillColor)
        {
            return new TextBoxBackground(this.TextBoxFillOpacity, textBoxFillColor);
        }




        // Separator for a color.
        internal const string COLOR_SEPARATOR = ",";
        
        
        /// <summary>
        /// Convert to ROX
        /// </summary>
        public object ConvertToROXObject(ROX.Order order,
                                         object relatedObj,
                                         ROX.SessionData sessionData,
                                         ICheckConversionCancellation check,
                                         out ConversionErrorType err)
        {
            object roxObj = this.DoConvertToROXObject(order, relatedObj, sessionData, check, out err);

            if (err == ConversionErrorType.None)
            {
                roxObj = this.DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            }
            return roxObj;
        }


        internal object DoConvertToROXObject(ROX.Order order,
                                             object relatedObj,
                                             ROX.SessionData sessionData,
                                             ICheckConversionCancellation check,
                                             out ConversionErrorType err)
        {
            err = ConversionErrorType.None;
            try
            {
                if (sessionData == null)
                {
                    err = ConversionErrorType.FatalError;
                    return null;
                }

                if (check == null)
                {
                    err = ConversionErrorType.FatalError;
                    return null;
                }
 
                if (check.ConversionCancelled == true)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                // Re-use previous label?
                if (ROXLabel != null)
                {
                    return new ROX.TextBoxBackground { Reference = ROXLabel };
                }

                ROX.TextBoxBackground textBoxBackground = new ROX.TextBoxBackground();

                if (TextBoxFillOpacity != null)
                {
                    textBoxBackground.FillOpacity = TextBoxFillOpacity.Value;
                    textBoxBackground.FillOpacitySpecified = true;
                }
                else
                    textBoxBackground.FillOpacitySpecified = false;
                

                if (TextBoxFillColor != null)
                {
                    textBoxBackground.FillColor = TextBoxFillColor.Value.R.ToString() + COLOR_SEPARATOR
                                        + TextBoxFillColor.Value.G.ToString() + COLOR_SEPARATOR
                                        + TextBoxFillColor.Value.B.ToString();
                }
                else
                {
                    textBoxBackground.FillColor = null;
                }


				// Set label
				textBoxBackground.Label = sessionData.TextBoxBackgrounds.GenerateLabel();
				ROXLabel = textBoxBackground.Label;

				// Add to bucket
                sessionData.TextBoxBackgrounds.Add(textBoxBackground);
                sessionData.Session.Add(textBoxBackground);

                return textBoxBackground;
            }
            catch (Exception)
            {
                err = ConversionErrorType.FatalError;
            }

            return null;
        }
		public void DumpROXLabels()
		{
			mROXLabel = null;
		}

        ///<summary>
        /// Populates this instance instance of TextBoxBackground by cloning the incoming ROX data. 
        /// </summary>
        /// <param name="obj">ROX object containing source data</param>
        /// <param name="order">Object that contains all the image data to be passed to ROX</param>
        /// <param name="sessionData">sessionData</param>
        /// <param name="tracker">ITrackLoadProgress</param>
        /// <exception cref="NullReferenceException">Thrown if obj is null.</exception>
        public void LoadFromROXObject(ROX.TextBoxBackground obj,
                                      ROX.Order order,
                                      ROX.SessionData sessionData,
                                      ITrackLoadProgress tracker)
        {
            this.DumpROXLabels();
			if (obj == null)
				throw new NullReferenceException();

			if (obj.FillOpacitySpecified == true)
				this.mTextBoxFillOpacity = obj.FillOpacity;
			else
				this.mTextBoxFillOpacity = null;

			if (!String.IsNullOrEmpty(obj.FillColor))
			{
				this.mTextBoxFillColor = null;
				string[] subStrings = obj.FillColor.Split(new string[] { COLOR_SEPARATOR }, StringSplitOptions.None);

				// copy out each part of the color (R,G,B. Only load color if we have these pieces.
				if (subStrings.Length == 3)
					this.mTextBoxFillColor = Color.FromArgb(Convert.ToInt32(subStrings[0]),
                                                                 Convert.ToInt32(subStrings[1]),
                                                                 Convert.ToInt32(subStrings[2]));
			}
			else
				this.mTextBoxFillColor = null;

			obj.RetailObject = this;
        }

    }
}
