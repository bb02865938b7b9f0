/*
 * Describes a text box border by nullable opacity, color and thickness in inches, where null means
 * the value is unset. Instances behave as values: each Set method returns a new perimeter with one
 * field replaced, and the parameterless constructor copies a default that is read once from
 * configuration and cached in static fields. Conversion to ROX writes each set value with its
 * Specified flag and the color as an R,G,B string. It registers the result in the session under a
 * generated label and remembers that label, so later conversions emit only a reference.
 * LoadFromROXObject reverses the mapping, overwriting the fields and dropping the remembered
 * label.
 */
using System;
using System.Drawing;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class TextBoxPerimeter : ITextBoxPerimeter, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxPerimeter>
    {
        /// <summary>
        /// Joins and splits the color components in the ROX string; for example, red 255, green 128
        /// and blue 0 becomes 255,128,0.
        /// </summary>
        internal const string COLOR_SEPARATOR = ",";

        /// <summary>
        /// Equal when obj is a TextBoxPerimeter with the same three nullable values; two nulls
        /// match, while null and a value do not. System.Drawing.Color equality also compares name
        /// and known-color state, so Color.Red differs from FromArgb(255,0,0) even though the
        /// channels agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is TextBoxPerimeter))
            {
                return false;
            }
            TextBoxPerimeter obj2 = obj as TextBoxPerimeter;
           
            if (obj2.TextBoxPerimeterColor != this.TextBoxPerimeterColor)
                return false;

            if (obj2.TextBoxPerimeterOpacity != this.TextBoxPerimeterOpacity)
                return false;

            if (obj2.TextBoxPerimeterThicknessInInches != this.TextBoxPerimeterThicknessInInches)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, and a null first operand against an instance is not. Otherwise
        /// Equals decides, and it returns false for a null second operand.
        /// </summary>
        public static bool operator ==(TextBoxPerimeter rhs, TextBoxPerimeter lhs)
        {
            if (object.ReferenceEquals(rhs, null))
                return object.ReferenceEquals(lhs, null);
            return rhs.Equals(lhs);
        }

        public static bool operator !=(TextBoxPerimeter rhs, TextBoxPerimeter lhs)
        {
            return !(rhs == lhs);
        }


        #region NonConfigurableFields
        /// <summary>
        /// Label assigned on the first conversion in a session. It is not serialized, so a
        /// deserialized perimeter converts in full again.
        /// </summary>
        [NonSerialized]
        private string mROXLabel;
        #endregion

        #region Fields
        private double? mTextBoxPerimeterOpacity;
        private Color? mTextBoxPerimeterColor;
        private double? mTextBoxPerimeterThicknessInInches;
        #endregion

        #region DefaultPerimeter

        /// <summary>
        /// Static cache of the configured default, shared by all instances. While the flag is true,
        /// the next DefaultPerimeter access reads configuration again; ResetDefaultFlagForTesting
        /// sets the flag back to true.
        /// </summary>
        static private bool mNeedToCreateDefaultPerimeter = true;
        // create and "cache" the perimeter defined in the config settings for future use
        static private TextBoxPerimeter mDefaultPerimeter;

        private string ROXLabel
        {
            get { return mROXLabel; }
            set { mROXLabel = value; }
        }

        public static void ResetDefaultFlagForTesting()
        {
            mNeedToCreateDefaultPerimeter = true;
        }

        /// <summary>
        /// On first access, reads opacity (default 1.0), thickness (default 0.01) and the red,
        /// green and blue components (default 0 each, so black) from configuration. FromArgb with
        /// three arguments gives an opaque color and throws ArgumentException for a component
        /// outside 0 to 255. The same instance is returned until the flag is reset.
        /// </summary>
        public static ITextBoxPerimeter DefaultPerimeter
        {
            get
            {
                if (mNeedToCreateDefaultPerimeter)
                {

                    System.Double opacity = Cfg.GetDouble("TextBoxParts\\Perimeter", "Opacity", 1.0);
                    System.Double thickness = Cfg.GetDouble("TextBoxParts\\Perimeter", "Thickness", 0.01);
                    Color? color = System.Drawing.Color.FromArgb(Cfg.GetInt("TextBoxParts\\Perimeter\\Color", "Red", 0),
                                                                 Cfg.GetInt("TextBoxParts\\Perimeter\\Color", "Green", 0),
                                                                 Cfg.GetInt("TextBoxParts\\Perimeter\\Color", "Blue", 0));

                    mDefaultPerimeter = new TextBoxPerimeter(opacity, color, thickness);

                    mNeedToCreateDefaultPerimeter = false;
                }

                return mDefaultPerimeter;
            }
        }
        #endregion
        #region CTORs
        /// <summary>
        /// Copies the default's three values, so the first construction triggers the configuration
        /// read.
        /// </summary>
        public TextBoxPerimeter()
            : this(DefaultPerimeter.TextBoxPerimeterOpacity, DefaultPerimeter.TextBoxPerimeterColor, DefaultPerimeter.TextBoxPerimeterThicknessInInches)
        {
        }

        public TextBoxPerimeter(double? textBoxPerimeterOpacity, Color? textBoxPerimeterColor, double? textBoxPerimeterThicknessInInches)
        {
            mTextBoxPerimeterOpacity = textBoxPerimeterOpacity;
            mTextBoxPerimeterColor = textBoxPerimeterColor;
            mTextBoxPerimeterThicknessInInches = textBoxPerimeterThicknessInInches;
        }

        #endregion
        #region Properties
        public double? TextBoxPerimeterOpacity
        {
            get { return mTextBoxPerimeterOpacity; }
        }
        /// <summary>
        /// Set methods leave this instance untouched and return a new one, so callers must use the
        /// return value.
        /// </summary>
        public ITextBoxPerimeter SetTextBoxPerimeterOpacity(double? textBoxPerimeterOpacity)
        {
            return new TextBoxPerimeter(textBoxPerimeterOpacity, this.TextBoxPerimeterColor,
                                 this.TextBoxPerimeterThicknessInInches);
        }

        public Color? TextBoxPerimeterColor
        {
            get { return mTextBoxPerimeterColor; }
        }
        public ITextBoxPerimeter SetTextBoxPerimeterColor(Color? textBoxPerimeterColor)
        {
            return new TextBoxPerimeter(this.TextBoxPerimeterOpacity, textBoxPerimeterColor,
                                 this.TextBoxPerimeterThicknessInInches);
        }

        public double? TextBoxPerimeterThicknessInInches
        {
            get { return mTextBoxPerimeterThicknessInInches; }
        }
        public ITextBoxPerimeter SetTextBoxPerimeterThicknessInInches(double? textBoxPerimeterThicknessInInches)
        {
            return new TextBoxPerimeter(this.TextBoxPerimeterOpacity, this.TextBoxPerimeterColor,
                                        textBoxPerimeterThicknessInInches);
        }
        #endregion

        #region Conversion

        /// <summary>
        /// On success, the first call registers the full object and stores its label. The second
        /// call then finds ROXLabel set, so the returned object is a reference carrying only that
        /// label. If the first call fails or is cancelled, its result and err are returned without
        /// a second call.
        /// </summary>
        public Object ConvertToROXObject(ROX.Order order, Object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            Object roxObj = DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            if (err == ConversionErrorType.SUCCESS)
            {
                roxObj = DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            }
            return roxObj;
        }

        internal Object DoConvertToROXObject(ROX.Order order, Object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.SUCCESS;

            try
            {
                //begin checking for cancellation
                if (sessionData == null)
                {
                    err = ConversionErrorType.UNEXPECTED_ERROR;
                    return null;
                }

                if (check == null)
                {
                    err = ConversionErrorType.UNEXPECTED_ERROR;
                    return null;
                }

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.CANCELLED;
                    return null;
                }

                // Once labeled, every later conversion returns a fresh reference object and adds
                // nothing to the session, until DumpROXLabels or LoadFromROXObject clears the
                // label.
                if (this.ROXLabel != null)
                    return new ROX.TextBoxPerimeter { Reference = this.ROXLabel };

                ROX.TextBoxPerimeter rwro = new ROX.TextBoxPerimeter();

                if (TextBoxPerimeterOpacity != null)
                {
                    rwro.Opacity = TextBoxPerimeterOpacity.Value;
                    rwro.OpacitySpecified = true;
                }
                else
                {
                    rwro.OpacitySpecified = false;
                }

                // Color has no Specified flag: a null color is written as a null string, and the
                // alpha channel is never written.
                if (TextBoxPerimeterColor != null)
                {
                    rwro.Color = TextBoxPerimeterColor.Value.R + COLOR_SEPARATOR +
                                          TextBoxPerimeterColor.Value.G + COLOR_SEPARATOR +
                                          TextBoxPerimeterColor.Value.B;
                }
                else
                {
                    rwro.Color = null;
                }

                if (TextBoxPerimeterThicknessInInches != null)
                {
                    rwro.ThicknessInInches = TextBoxPerimeterThicknessInInches.Value;
                    rwro.ThicknessInInchesSpecified = true;
                }
                else
                {
                    rwro.ThicknessInInchesSpecified = false;
                }

                // The session's perimeter bucket generates the label, which is stored here before
                // the object is added to both the bucket and the session.
                rwro.Label = sessionData.TextBoxPerimeters.GenerateLabel();
                this.ROXLabel = rwro.Label;
                sessionData.TextBoxPerimeters.Add(rwro);
                sessionData.Session.Add(rwro);

                return rwro;
            }
            catch (Exception)
            {
                err = ConversionErrorType.UNEXPECTED_ERROR;
            }
            return null;
        }

        public void DumpROXLabels()
        {
            mROXLabel = null;
        }

        #endregion

        #region Internal Loading

        /// <summary>
        /// Clears the label, then overwrites all three fields from obj, so this instance converts
        /// in full next time. A null obj throws only after the label is cleared.
        /// </summary>
        public void LoadFromROXObject(ROX.TextBoxPerimeter obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            DumpROXLabels();
            if (obj == null) throw new NullReferenceException();

            ROX.TextBoxPerimeter rwro = obj;

            if (rwro.OpacitySpecified)
            {
                mTextBoxPerimeterOpacity = (double?)rwro.Opacity;
            }
            else
            {
                mTextBoxPerimeterOpacity = (double?)null;
            }

            // A null or empty string leaves the color null. Otherwise exactly three parts are
            // needed: 255,128,0 gives that opaque color, while 255,128 leaves the color null.
            // Non-numeric parts make Convert.ToInt32 throw FormatException, and values outside 0
            // to 255 make FromArgb throw; neither exception is caught here.
            if (rwro.Color != null && rwro.Color != "")
            {
                mTextBoxPerimeterColor = null;
                String[] rgb = rwro.Color.Split(new String[1] { COLOR_SEPARATOR }, StringSplitOptions.None);
                if (rgb.Length == 3)
                {
                    mTextBoxPerimeterColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rgb[0]), Convert.ToInt32(rgb[1]), Convert.ToInt32(rgb[2]));
                }
            }
            else
            {
                mTextBoxPerimeterColor = (System.Drawing.Color?)null;
            }

            if (rwro.ThicknessInInchesSpecified)
            {
                mTextBoxPerimeterThicknessInInches = (double?)rwro.ThicknessInInches;
            }
            else
            {
                mTextBoxPerimeterThicknessInInches = (double?)null;
            }

            // Links the ROX object back to this instance.
            rwro.RetailObject = this;
        }
        #endregion
    }
}
