/*
 * Holds the settings of a chroma-key mask generator: a linear-composite flag, an optional
 * parameter file path and an optional set of eight background calibration values (hue, saturation,
 * chroma length and RGB length, each as a high and low bound). Calibration values can come from a
 * COM calibration object, a binary calibration file or a comma-separated string, and are kept in
 * plain int fields marked valid by mHasCalibrationInfo, so no COM object is held between calls.
 * InitMaskComposeAgg pushes the composite flag into a mask compose aggregate, CreateMaskEditor
 * hands this trait to a CKeyMaskEditor, and the ROX methods write and read the same settings as
 * Version 1 key/value data.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using IMXDIWUSERIMAGEAGGLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWFGSCENECOMPOSEAGGLib;
using IMXDIWMASKCOMPOSEAGGLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;
using IMXDIWTEXTRENDERCOMPOSEAGGLib;
using ImxCKeyCalibrationInfoCtrlLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// A mask generator trait will use a chroma-key algorithm to generate a
    /// mask which is an alpha channel that is used to determine the location
    /// and amount of a foreground image compared to a background
    /// </summary>
    [Serializable()]
    public class CKeyTrait : IMaskGeneratorTrait, IConvertToROXObject, ILoadFromROXObject<ROX.Trait>
    {
        #region Construction
        /// <summary>
        /// Set to true by the constructor; copied onto the chroma-key aggregate by
        /// InitMaskComposeAgg and saved as the "EnableLinearComposite" datum.
        /// </summary>
        public bool EnableLinearComposite
        {
            get; set;
        }

        public CKeyTrait()
        {
            EnableLinearComposite = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Fixed name written to ROX.Trait.Name on conversion; LoadFromROXObject rejects any trait
        /// whose name differs from it.
        /// </summary>
        public string Name
        {
            get { return "MaskGeneratorTrait"; }
        }

        /// <summary>
        /// Returns a new COM calibration object filled from the stored values, or null when no
        /// calibration is held; each call builds a separate object, so releasing it is up to the
        /// caller.
        /// </summary>
        public object GetCKeyCalibrationObj()
        {
            return NewCalibrationInfoInstance(false);
        }

        // Derived members initialized from externally computed calibration info
        private bool mHasCalibrationInfo = false;
        /// <summary>
        /// These eight values are meaningful only while mHasCalibrationInfo is true; they are
        /// filled together by SetCKeyCalibrationObj or StringToCalibrationInfo and read in the same
        /// order by GetSummary, CalibrationInfoToString and NewCalibrationInfoInstance.
        /// </summary>
        private int mBgChromaLengthHi;
        private int mBgChromaLengthLo;
        private int mBgHueHi;
        private int mBgHueLo;
        private int mBgRgbLengthHi;
        private int mBgRgbLengthLo;
        private int mBgSaturationHi;
        private int mBgSaturationLo;

        /// <summary>
        /// Copies the eight values out of the COM object instead of keeping a reference to it. The
        /// flag is cleared first and set only after the last copy, so a null argument, or a
        /// property read that throws part way, leaves the trait reporting no calibration while
        /// older field values stay in place. A non-null object that does not implement
        /// IImxCKeyCalibrationInfo fails the cast with InvalidCastException.
        /// </summary>
        public void SetCKeyCalibrationObj(object obj)
        {
            mHasCalibrationInfo = false;
            if (obj != null)
            {
                IImxCKeyCalibrationInfo info = (IImxCKeyCalibrationInfo)obj;
                mBgChromaLengthHi = info.BgChromaLengthHi;
                mBgChromaLengthLo = info.BgChromaLengthLo;
                mBgHueHi = info.BgHueHi;
                mBgHueLo = info.BgHueLo;
                mBgRgbLengthHi = info.BgRgbLengthHi;
                mBgRgbLengthLo = info.BgRgbLengthLo;
                mBgSaturationHi = info.BgSaturationHi;
                mBgSaturationLo = info.BgSaturationLo;
                mHasCalibrationInfo = true;
            }
        }

        // Derived members initialized from transform compliant file path
        public string CKeyCalibrationFile
        {
            // Set-only: the path is not stored. The file is loaded into a temporary COM
            // calibration object whose values are copied by SetCKeyCalibrationObj, so later
            // changes to the file have no effect on this trait.
            set
            {
                if ((value == null) || (value == ""))
                    throw new ArgumentException("cannot be null or an empty string",
                                                "CKeyCalibrationFile");
                if (!File.Exists(value))
                    throw new ArgumentException("file, " + value + " must exist",
                                                "CKeyCalibrationFile");
                // Declared outside the try so the finally block can release an object that was
                // created before LoadFromBinaryFile threw.
                IImxCKeyCalibrationInfo info = null;
                try
                {
                    info = new ImxCKeyCalibrationInfoClass();
                    info.LoadFromBinaryFile(value);
                    SetCKeyCalibrationObj(info);
                }
                finally
                {
                    Release(ref info);
                }
            }
        }

        // Derived members initialized from transform compliant file path
        public string CKeyParameterFile
        {
            get { return mCKeyParameterFile; }
            // Unlike CKeyCalibrationFile, the path itself is kept; it must name an existing file
            // at the moment it is set, which also applies when LoadFromROXObject restores it.
            set
            {
                if ((value == null) || (value == ""))
                    throw new ArgumentException("cannot be null or an empty string",
                                                "CKeyParameterFile");
                if (!File.Exists(value))
                    throw new ArgumentException("file, " + value + " must exist",
                                                "CKeyParameterFile");
                mCKeyParameterFile = value;
            }
        }
        /// <summary>
        /// Starts empty and the setter rejects null and empty values, so it is never null;
        /// GetSummary and ConvertToROXObject rely on that, and an empty value means no parameter
        /// file.
        /// </summary>
        private string mCKeyParameterFile = "";
        #endregion

        #region MaskGeneratorTrait members
        /// <summary>
        /// Only the linear-composite flag is pushed into the aggregate here; calibration values and
        /// the parameter file are not passed by this method. The aggregate must also implement
        /// IImxChromaKeySettings2, otherwise ArgumentException is thrown.
        /// </summary>
        public void InitMaskComposeAgg(IImxMaskComposeAgg agg)
        {
            IImxChromaKeySettings2 chromaKeyAgg = agg as IImxChromaKeySettings2;
            if (chromaKeyAgg == null)
                throw new ArgumentException(
                    "The agg does not implement IImxChromaKeySettings2 (which should not ever happen...)");
            chromaKeyAgg.EnableLinearComposite = EnableLinearComposite;
        }
        #endregion

        #region ICreateMaskEditor members
        /// <summary>
        /// Each call builds a new CKeyMaskEditor bound to this trait and the given renderable.
        /// </summary>
        public IDoMaskEdits CreateMaskEditor(IRenderable renderable)
        {
            IDoMaskEdits result = new CKeyMaskEditor(renderable, this);
            return result;
        }
        #endregion

        #region ISummarize Members
        /// <summary>
        /// a human-friendly display encapsulating the internals.
        /// will indent lines by twice the specified number of characters.
        /// note that indentCount specify the additional amount to indent as the method calls itself recursively
        /// </summary>
        public string GetSummary(int indentCount)
        {
            StringBuilder text = new StringBuilder();


            // start with the indent for the overall bag o stuff
            string bagIndent = "";
            // The format item {0,N} right-aligns an empty string in a field N wide, producing N
            // spaces, which are then doubled; for indentCount 3 the indent is 6 spaces, and zero
            // or a negative count gives no indent.
            if (indentCount > 0)
                bagIndent = String.Format("{0," + indentCount.ToString() + "}", "");
            bagIndent += bagIndent;


            text.Append(bagIndent);
            text.Append("EnableLinearComposite = ");
            text.Append(EnableLinearComposite.ToString());
            text.Append("\n");


            text.Append(bagIndent);
            text.Append("CKeyCalibrationObj = ");
            // Without calibration the line reads "CKeyCalibrationObj = null"; with it, the eight
            // values are listed inside braces, indented four spaces more than the bag.
            if (!mHasCalibrationInfo)
            {
                text.Append("null\n");
            }
            else
            {
                String innerIndent = bagIndent + "    ";

                text.Append("\n");
                text.Append(bagIndent);
                text.Append("{\n");
                text.Append(innerIndent);
                text.Append("BgChromaLengthHi = ");
                text.Append(mBgChromaLengthHi);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgChromaLengthLo = ");
                text.Append(mBgChromaLengthLo);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgHueHi = ");
                text.Append(mBgHueHi);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgHueLo = ");
                text.Append(mBgHueLo);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgRgbLengthHi = ");
                text.Append(mBgRgbLengthHi);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgRgbLengthLo = ");
                text.Append(mBgRgbLengthLo);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgSaturationHi = ");
                text.Append(mBgSaturationHi);
                text.Append("\n");
                text.Append(innerIndent);
                text.Append("BgSaturationLo = ");
                text.Append(mBgSaturationLo);
                text.Append("\n");

                text.Append(bagIndent);
                text.Append("}\n");
            }


            text.Append(bagIndent);
            text.Append("CKeyParameterFile = ");
            text.Append(mCKeyParameterFile.ToString());
            text.Append("\n");

            return text.ToString();
        }

        #endregion

        #region IConvertToROXObject<ROX.Trait> Members
        /// <summary>
        /// Label of the trait already registered in the current ROX session; excluded from
        /// serialization and cleared by DumpROXLabels so the next conversion builds a full trait
        /// again.
        /// </summary>
        [NonSerialized]
        private string mROXLabel;

        /// <summary>
        /// Converts in two passes. The first call, with mROXLabel still null, builds a full
        /// ROX.Trait, registers it in the session's trait list and in the session, and remembers
        /// its label; the recursive call then finds the label and returns a Trait holding only a
        /// Reference to it. So a successful call always returns a reference, and later conversions
        /// reuse the registered trait until DumpROXLabels clears the label. Cancellation returns
        /// null with err set to CANCEL.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData,
                                         ICheckConversionCancellation check, out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            // start with the assumption that this particular conversion will succeed....
            err = ConversionErrorType.NONE;

            // for cancellation, this is the only place where we really need to check, unless an individual
            // contained object is exceptionally "chunky" to convert
            if (check != null && check.ConversionCancelled == true)
            {
                err = ConversionErrorType.CANCEL;
                return null;
            }

            ROX.Trait result = new ROX.Trait();

            if (mROXLabel != null)
            {
                result.Reference = mROXLabel;
                return result;
            }

            // Version and EnableLinearComposite are always written; the other two are optional.
            // Example: a parameter file set but no calibration gives 2 + 1 + 0 = 3 entries, and k
            // ends at 3, matching the array length.
            int datumCount = 2 +
                (CKeyParameterFile.Length > 0 ? 1 : 0) +
                (mHasCalibrationInfo ? 1 : 0);

            // set stuff...
            result.Label = sessionData.Traits.GenerateLabel();
            result.Name = Name;
            result.Type = GetType().AssemblyQualifiedName;

            // 1:1 RO to ROX type mapping
            result.Datum = new ROX.Datum[datumCount];
            int k = 0;

            // Version must stay first: LoadFromROXObject requires Datum[0] to be Version "1" and
            // reads the remaining entries in any order.
            result.Datum[k] = new ROX.Datum();
            result.Datum[k].Key = "Version";
            result.Datum[k++].Value = "1";

            result.Datum[k] = new ROX.Datum();
            result.Datum[k].Key = "EnableLinearComposite";
            result.Datum[k++].Value = EnableLinearComposite.ToString();

            if (CKeyParameterFile.Length > 0)
            {
                result.Datum[k] = new ROX.Datum();
                result.Datum[k].Key = "CKeyParameterFile";
                result.Datum[k++].Value = CKeyParameterFile;
            }

            if (mHasCalibrationInfo)
            {
                result.Datum[k] = new ROX.Datum();
                result.Datum[k].Key = "CKeyCalibrationObj";
                // Stored as the eight values joined by commas, the same text
                // StringToCalibrationInfo parses on load.
                result.Datum[k++].Value = CalibrationInfoToString();
            }

            // add it to the session...
            sessionData.Traits.Add(result);
            sessionData.Session.Add(result);


            // Set after registration so the recursive call below takes the reference branch
            // instead of converting again.
            mROXLabel = result.Label;




            // ...and then do the recursive call
            return ConvertToROXObject(order, relatedObj, sessionData, check, out err);
        }

        /// <summary>
        /// Forgets the registered label so the next ConvertToROXObject builds and registers a new
        /// full trait.
        /// </summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
        }

        /// <summary>
        /// Validates the whole trait before changing any state: the name must match Name, Datum
        /// must be non-empty, and every entry, key and value must be non-null. Entries after
        /// Version are applied in their order, so a repeated key keeps its last value, and an
        /// unknown key throws after earlier entries were already applied. Keys that are absent
        /// leave the current values unchanged.
        /// </summary>
        public void LoadFromROXObject(ROX.Trait trait, ROX.Order order, ROX.SessionData sessionData,
                                      ITrackLoadProgress tracker)
        {
            if (trait.Name == null)
                throw new Exception("CKeyTrait.LoadFromROXObject: Null ROX.Trait.Name");
            if (trait.Name != Name)
                throw new Exception(String.Format(
                    "CKeyTrait.LoadFromROXObject: Unexpected ROX.Trait.Name \"{0}\" (expected \"{1}\")",
                    trait.Name, Name));

            if (trait.Datum == null || trait.Datum.Length == 0)
                throw new Exception(
                    "CKeyTrait.LoadFromROXObject: No ROX.Datum elements in ROX.Trait");
            foreach (var datum in trait.Datum)
            {
                if (datum == null) throw new Exception(
                    "CKeyTrait.LoadFromROXObject: Null ROX.Datum in ROX.Trait");
                if (datum.Key == null) throw new Exception(
                    "CKeyTrait.LoadFromROXObject: Null ROX.Datum.Key in ROX.Trait");
                if (datum.Value == null) throw new Exception(
                    "CKeyTrait.LoadFromROXObject: Null ROX.Datum.Value in ROX.Trait");
            }

            if (trait.Datum[0].Key != "Version")
                throw new Exception(String.Format(
                    "CKeyTrait.LoadFromROXObject: Unexpected ROX.Trait.Datum[0].Key \"{0}\" (expected \"Version\")",
                    trait.Datum[0].Key));
            if (trait.Datum[0].Value != "1")
                throw new Exception(String.Format(
                    "CKeyTrait.LoadFromROXObject: Unsupported persistence version number {0}",
                    trait.Datum[0].Value));

            for (int k = 1; k < trait.Datum.Length; ++k)
            {
                switch (trait.Datum[k].Key)
                {
                    case "EnableLinearComposite":
                        // bool.Parse accepts the "True"/"False" text written by ToString on save
                        // and throws FormatException on anything else.
                        EnableLinearComposite = bool.Parse(trait.Datum[k].Value);
                        break;
                    case "CKeyParameterFile":
                        // Goes through the property setter, so loading throws ArgumentException if
                        // the saved file no longer exists on this machine.
                        CKeyParameterFile = trait.Datum[k].Value;
                        break;
                    case "CKeyCalibrationObj":
                        StringToCalibrationInfo(trait.Datum[k].Value);
                        break;
                    default:
                        throw new Exception(String.Format(
                            "CKeyTrait.LoadFromROXObject: Unexpected ROX.Trait.Datum[k].Key \"{0}\"",
                            trait.Datum[k].Key));
                }
            }
            // Links the ROX trait back to the loaded object.
            trait.RetailObject = this;
        }

        #endregion helpers

        #region Miscellaneous
		/// <summary>
		/// Exposes the calibration as comma-separated text; an empty string means no calibration,
		/// and setting null or empty clears it.
		/// </summary>
		public string CalibrationInfo
        {
            get { return CalibrationInfoToString(); }
            set { StringToCalibrationInfo(value); }
        }

        /// <summary>
        /// Writes the eight values in a fixed order: for "1,2,3,4,5,6,7,8", BgChromaLengthHi is 1
        /// and BgSaturationLo is 8; StringToCalibrationInfo reads the same order.
        /// </summary>
        private string CalibrationInfoToString()
        {
            if (!mHasCalibrationInfo)
                return "";
            StringBuilder csv = new StringBuilder();
            csv.Append(mBgChromaLengthHi);
            csv.Append(',');
            csv.Append(mBgChromaLengthLo);
            csv.Append(',');
            csv.Append(mBgHueHi);
            csv.Append(',');
            csv.Append(mBgHueLo);
            csv.Append(',');
            csv.Append(mBgRgbLengthHi);
            csv.Append(',');
            csv.Append(mBgRgbLengthLo);
            csv.Append(',');
            csv.Append(mBgSaturationHi);
            csv.Append(',');
            csv.Append(mBgSaturationLo);
            return csv.ToString();
        }

        private void StringToCalibrationInfo(string csv)
        {
            // The flag is cleared before parsing and set only at the end, so input with fewer than
            // eight fields (IndexOutOfRangeException) or a non-integer field (FormatException)
            // leaves the trait reporting no calibration. Fields beyond the eighth are ignored.
            mHasCalibrationInfo = false;
            if (csv == null || csv.Length == 0)
            {
                return;
            }
            string[] numStrings = csv.Split(new char[] { ',' });
            mBgChromaLengthHi = int.Parse(numStrings[0]);
            mBgChromaLengthLo = int.Parse(numStrings[1]);
            mBgHueHi = int.Parse(numStrings[2]);
            mBgHueLo = int.Parse(numStrings[3]);
            mBgRgbLengthHi = int.Parse(numStrings[4]);
            mBgRgbLengthLo = int.Parse(numStrings[5]);
            mBgSaturationHi = int.Parse(numStrings[6]);
            mBgSaturationLo = int.Parse(numStrings[7]);
            mHasCalibrationInfo = true;
        }

        /// <summary>
        /// Returns null when no calibration is held. With onTransformHostThread true the COM object
        /// is created by name through TransformHostThread.New, otherwise directly; either way the
        /// eight values are copied in and the new object goes to the caller.
        /// </summary>
        private IImxCKeyCalibrationInfo NewCalibrationInfoInstance(bool onTransformHostThread)
        {
            if (mHasCalibrationInfo)
            {
                IImxCKeyCalibrationInfo newObj = null;
                if (onTransformHostThread)
                    newObj = (IImxCKeyCalibrationInfo)TransformHostThread.New("ImxCKeyCalibrationInfoCtrl.ImxCKeyCalib");
                else
                    newObj = new ImxCKeyCalibrationInfoClass();
                newObj.BgChromaLengthHi = mBgChromaLengthHi;
                newObj.BgChromaLengthLo = mBgChromaLengthLo;
                newObj.BgHueHi = mBgHueHi;
                newObj.BgHueLo = mBgHueLo;
                newObj.BgRgbLengthHi = mBgRgbLengthHi;
                newObj.BgRgbLengthLo = mBgRgbLengthLo;
                newObj.BgSaturationHi = mBgSaturationHi;
                newObj.BgSaturationLo = mBgSaturationLo;
                return newObj;
            }
            return null;
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject until the wrapper's reference count reaches zero, ignores
        /// any exception from releasing, and nulls the caller's variable through ref so it cannot
        /// be used again.
        /// </summary>
        private void Release(ref IImxCKeyCalibrationInfo info)
        {
            if (info != null)
            {
                try { while (Marshal.ReleaseComObject(info) > 0) ; }
                catch { }
                info = null;
            }
        }
        #endregion
    }
}
