using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// TextBox margin. 
    /// </summary>
	[Serializable]
	public class TextBoxMargin : ITextBoxMargin, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxMargin>
	{
        #region Standard overrides.
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // check if same reference
            if (Object.ReferenceEquals(this, obj))
                return true;

            // Check class of obj.
            if (!(obj is TextBoxMargin))
                return false;

            // coerce object.
            TextBoxMargin selectedObj = obj as TextBoxMargin;

            // Compare values.
			if ((selectedObj.TopInInches == TopInInches) &&
				(selectedObj.BottomInInches == BottomInInches) &&
				(selectedObj.LeftInInches == LeftInInches) &&
				(selectedObj.RightInInches == RightInInches))
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator == (TextBoxMargin rhs, TextBoxMargin lhs)
        {
            return Object.Equals(rhs, lhs);
        }

        public static bool operator !=(TextBoxMargin rhs, TextBoxMargin lhs)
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
        /// Whether the default TextBoxMargin must be created
        /// </summary>
        private static bool mNeedToCreateDefaultMargin = true;

        /// <summary>
        /// The default TextBoxMargin, shared by all instances
        /// </summary>
        private static TextBoxMargin mDefaultMargin;

        private double? mTopInInches;
        private double? mBottomInInches;
        private double? mLeftInInches;
        private double? mRightInInches;

        /// <summary>
        /// Provide an unit test access to reset the default texrt box margin.
        /// </summary>
        public static void ResetDefaultFlagForTesting()
        {
            TextBoxMargin.mNeedToCreateDefaultMargin = true;
        }
        public static ITextBoxMargin DefaultMargin
        {
            get
            {
                if (mNeedToCreateDefaultMargin == true)
                {
                    double topMar = Cfg.GetDouble("TextBoxParts\\TextBoxMargin", "TopMarginInInches", 0);
                    double bottomMar = Cfg.GetDouble("TextBoxParts\\TextBoxMargin", "BottomMarginInInches", 0);
                    double leftMar = Cfg.GetDouble("TextBoxParts\\TextBoxMargin", "LeftMarginInInches", 0);
                    double rightMar = Cfg.GetDouble("TextBoxParts\\TextBoxMargin", "RightMarginInInches", 0);

                    mDefaultMargin = new TextBoxMargin(topMar, bottomMar, leftMar, rightMar);

                    mNeedToCreateDefaultMargin = false;
                }
                return mDefaultMargin;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxMargin"/> class.
        /// </summary>
        public TextBoxMargin()
            : this(DefaultMargin.TopInInches,
                   DefaultMargin.BottomInInches,
                   DefaultMargin.LeftInInches,
                   DefaultMargin.RightInInches)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxMargin"/> class.
        /// </summary>
        /// <param name="topInInches">The top in inches.</param>
        /// <param name="bottomInInches">The bottom in inches.</param>
        /// <param name="leftInInches">The left in inches.</param>
        /// <param name="rightInInches">The right in inches.</param>
        public TextBoxMargin(double? topInInches, double? bottomInInches, double? leftInInches, double? rightInInches)
		{
			mTopInInches = topInInches;
			mBottomInInches = bottomInInches;
			mLeftInInches = leftInInches;
			mRightInInches = rightInInches;
		}

        /// <summary>
        /// Gets the top in inches.
        /// </summary>
        /// <value>The top in inches.</value>
        public double? TopInInches
        {
            get { return mTopInInches; }
        }

        /// <summary>
        /// Sets the top in inches.
        /// </summary>
        /// <param name="topInInches">The top in inches.</param>
        /// <returns></returns>
        public ITextBoxMargin SetTopInInches(double? topInInches)
        {
            return new TextBoxMargin(topInInches, this.BottomInInches, this.LeftInInches, this.RightInInches);
        }

        /// <summary>
        /// Gets the bottom in inches.
        /// </summary>
        /// <value>The bottom in inches.</value>
        public double? BottomInInches
        {
            get { return mBottomInInches; }
        }

        /// <summary>
        /// Sets the bottom in inches.
        /// </summary>
        /// <param name="bottomInInches">The bottom in inches.</param>
        public ITextBoxMargin SetBottomInInches(double? bottomInInches)
        {
            return new TextBoxMargin(this.TopInInches, bottomInInches, this.LeftInInches, this.RightInInches);
        }

        /// <summary>
        /// Gets the left in inches.
        /// </summary>
        /// <value>The left in inches.</value>
        public double? LeftInInches
        {
            get { return mLeftInInches; }
        }

        /// <summary>
        /// Sets the left in inches.
        /// </summary>
        /// <param name="leftInInches">The left in inches.</param>
        public ITextBoxMargin SetLeftInInches(double? leftInInches)
        {
            return new TextBoxMargin(this.TopInInches, this.BottomInInches, leftInInches, this.RightInInches);
        }

        /// <summary>
        /// Gets the right in inches.
        /// </summary>
        /// <value>The right in inches.</value>
        public double? RightInInches
        {
            get { return mRightInInches; }
        }

        /// <summary>
        /// Sets the right in inches.
        /// </summary>
        /// <param name="rightInInches">The right in inches.</param>
        public ITextBoxMargin SetRightInInches(double? rightInInches)
        {
            return new TextBoxMargin(this.TopInInches, this.BottomInInches, this.LeftInInches, rightInInches);
        }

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
                    return new ROX.TextBoxMargin { Reference = ROXLabel };
                }

                ROX.TextBoxMargin textBoxMargin = new ROX.TextBoxMargin();

                if (TopInInches != null)
                {
                    textBoxMargin.TopInInches = TopInInches.Value;
                    textBoxMargin.TopInInchesSpecified = true;
                }
                else
                {
                    textBoxMargin.TopInInchesSpecified = false;
                }

				if (BottomInInches != null)
				{
                    textBoxMargin.BottomInInches = BottomInInches.Value;
                    textBoxMargin.BottomInInchesSpecified = true;
                }
                else
				{
                    textBoxMargin.BottomInInchesSpecified = false;
				}

                if (LeftInInches != null)
                {
                    textBoxMargin.LeftInInches = LeftInInches.Value;
                    textBoxMargin.LeftInInchesSpecified = true;
                }
                else
                {
                    textBoxMargin.LeftInInchesSpecified = false;
                }


                if (RightInInches != null)
                {
                    textBoxMargin.RightInInches = RightInInches.Value;
                    textBoxMargin.RightInInchesSpecified = true;
                }
                else
                {
                    textBoxMargin.RightInInchesSpecified = false;
                }


				// Set label
				textBoxMargin.Label = sessionData.TextBoxMargins.GenerateLabel();
				ROXLabel = textBoxMargin.Label;

				// Add to bucket
                sessionData.TextBoxMargins.Add(textBoxMargin);
                sessionData.Session.Add(textBoxMargin);

                return textBoxMargin;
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
        /// Populates this instance of TextBoxMargin by cloning the incoming ROX data. 
        /// </summary>
        /// <param name="obj">ROX object containing source data</param>
        /// <param name="order">Object that contains all the image data to be passed to ROX</param>
        /// <param name="sessionData">sessionData</param>
        /// <param name="tracker">ITrackLoadProgress</param>
        /// <exception cref="NullReferenceException">Thrown if obj is null.</exception>
        public void LoadFromROXObject(ROX.TextBoxMargin obj,
                                      ROX.Order order,
                                      ROX.SessionData sessionData,
                                      ITrackLoadProgress tracker)
        {
            this.DumpROXLabels();
			if (obj == null)
				throw new NullReferenceException();

			if (obj.TopInInchesSpecified == true)
				this.mTopInInches = obj.TopInInches;
			else
				this.mTopInInches = null;

			if (obj.BottomInInchesSpecified == true)
				this.mBottomInInches = obj.BottomInInches;
			else
				this.mBottomInInches = null;

			if (obj.LeftInInchesSpecified == true)
				this.mLeftInInches = obj.LeftInInches;
			else
				this.mLeftInInches = null;

			if (obj.RightInInchesSpecified == true)
				this.mRightInInches = obj.RightInInches;
			else
				this.mRightInInches = null;

			obj.RetailObject = this;
        }

    }
}
