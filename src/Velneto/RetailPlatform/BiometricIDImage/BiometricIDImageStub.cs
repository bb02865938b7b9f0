/*
 * Stands in for biometric ID image analysis in tests: it swaps real face-quality grading for
 * outcomes chosen by static options, which every instance shares. AnalyzeImage still checks
 * validity and renders and disposes the analysis image. It then sets AnalysisStatus to pass, to
 * fail, or from random grades, and applies the default crop. For random grades, RandomizeResults
 * gives each grader a grade and picks a matching value through PickValueFromRange. PlaceOrder
 * defers to the base class but may turn off crib submission, depending on the static order option.
 */
using System;
using System.Linq;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Drawing.Imaging;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    [Serializable]
    public class BiometricIDImageStub : BiometricIDImageBase
    {
        #region TDD Stub
        public enum AnalyzeImageOptionForTDD
        {
            AlwaysPass,
            AlwaysFail,
            Randomize
        }
        public static AnalyzeImageOptionForTDD AnalyzeImageOption { get; set; }

        #region GraderIDStub Enum
        /// <summary>
        /// Each name matches a grader name, ignoring case, and its declaration order gives the
        /// Identifier that RandomizeResults assigns: Pitch becomes 0 and Reflection becomes 9.
        /// </summary>
        enum GraderIDStub
        {
            Pitch,
            Yaw,
            Roll,
            Smile,
            Blink,
            Gaze,
            Size,
            Crop,
            Balance,
            Reflection
        }
        #endregion
        #endregion 

        #region TDD Stub
        public enum PlaceOrderOptionsForTDD
        {
            ReturnBogusOrderID,
            AddOrderToDB
        }
        public static PlaceOrderOptionsForTDD PlaceOrderOption { get; set; }
        #endregion


        /// <summary>
        /// Sets the defaults before any instance is used: orders get no crib submission and
        /// analysis is randomized.
        /// </summary>
        static BiometricIDImageStub()
        {
            #region TDD Stub
            PlaceOrderOption = PlaceOrderOptionsForTDD.ReturnBogusOrderID;
            AnalyzeImageOption = AnalyzeImageOptionForTDD.Randomize;
            #endregion
        }


        #region Logging
        /// <summary>
        /// The field is not serialized, so after deserialization it is null and the getter below
        /// creates a new helper on first access.
        /// </summary>
        [NonSerialized]
        private LoggingHelper mLog = null;
        protected override LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("BiometricIDImageStub");
                }
                return mLog;
            }
        }
        #endregion

        /// <summary>
        /// A single generator, static and so shared by all instances, used for both grade selection
        /// and value selection.
        /// </summary>
        private static Random mRandomizer = new Random();

        public BiometricIDImageStub() : base() { }
         
        public override BiometricIDErrorType AnalyzeImage()
        {

            // If the image is not valid for analysis, the status set by that check is returned as
            // is, and no rendering or crop takes place.
            if (IsValidForAnalysis() == false)
            { return AnalysisStatus; }

            System.Drawing.Image img = null;
            try
            {
                img = RenderAnalysisImage(AnalysisParams.AnalysisImageSizeMaxDimInPixels);
                if (img != null)
                {
                    System.Drawing.Bitmap bitmapImg = img as Bitmap;
                }
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                    img = null; 
                }
            }

            #region TDD Stub
            if (AnalyzeImageOption == AnalyzeImageOptionForTDD.AlwaysPass)
            {
                AnalysisStatus = BiometricIDErrorType.NoError;
            }
            else if (AnalyzeImageOption == AnalyzeImageOptionForTDD.AlwaysFail)
            {
                AnalysisStatus = BiometricIDErrorType.QualityCheckerFoundFatalAnalysisResults;
            }
            else
            {
                RandomizeResults();

                // Only graders that received a grade count here; any Warning or Failed grade makes
                // the whole analysis fatal.
                IFaceQualityGrader[] failResults = this.Graders.Where(x => x.Grade.HasValue && x.Grade.Value != FaceQualityGradeType.AlwaysPass).ToArray();
                if (failResults.Length > 0)
                {
                    AnalysisStatus = BiometricIDErrorType.QualityCheckerFoundFatalAnalysisResults;
                }
                else
                {
                    AnalysisStatus = BiometricIDErrorType.NoError;
                }


            }
            #endregion 


            // This runs after every status branch, so even a failed analysis gets the default
            // crop. The .Value calls throw if the layout width or height has no value.
            mProdEdits.ApplyDefaultCrop(DocumentSpec.PhotoLayout.IdPhotoWidth.Value, DocumentSpec.PhotoLayout.IdPhotoHeight.Value, false);

            return AnalysisStatus;
        }

        public override void PlaceOrder(string claimId, int quantity, bool bOverride, bool bSubmitToCrib)
        {
            #region TDD Stub
            // With ReturnBogusOrderID, crib submission is always false. With AddOrderToDB, the
            // caller's flag is kept: passing true stays true and passing false stays false.
            bSubmitToCrib = (PlaceOrderOption == PlaceOrderOptionsForTDD.ReturnBogusOrderID || bSubmitToCrib == false) ? false : true;
            #endregion
            base.PlaceOrder(claimId, quantity, bOverride, bSubmitToCrib);
        }

        #region TDD Stub
        private void RandomizeResults()
        {
            foreach (IFaceQualityGrader grader in this.Graders)
            {
                FaceQualityGrader stubGrader = (grader as FaceQualityGrader);
                try
                {
                    // If the grader's name does not parse as a GraderIDStub, the exception is
                    // swallowed and Identifier keeps its previous value.
                    stubGrader.Identifier = (int)Enum.Parse(typeof(GraderIDStub), stubGrader.Name, true);
                }
                catch (Exception)
                {


                }
                FaceQualityGradeRange[] passRanges = stubGrader.Ranges.Where(x => x.FaceQualityGradeType == FaceQualityGradeType.AlwaysPass).ToArray();
                FaceQualityGradeRange[] failRanges = stubGrader.Ranges.Where(x => x.FaceQualityGradeType == FaceQualityGradeType.Failed).ToArray(); 
                FaceQualityGradeRange[] warningRanges = stubGrader.Ranges.Where(x => x.FaceQualityGradeType == FaceQualityGradeType.Warning).ToArray(); 

                // The value falls in the range 0 to 99. Values 0 to 89 pass (90%), 90 to 94 give a
                // warning (5%), and 95 to 99 fail (5%).
                int percent = mRandomizer.Next(0,100);

                if (percent < 90)
                {
                    stubGrader.Grade = FaceQualityGradeType.AlwaysPass;
                }
                else if (percent < 95)
                {
                    stubGrader.Grade = FaceQualityGradeType.Warning;
                }
                else
                {
                    stubGrader.Grade = FaceQualityGradeType.Failed;
                }

                // A grader with no Warning ranges has no value to draw for a warning, so the grade
                // becomes Failed instead.
                if (stubGrader.Grade == FaceQualityGradeType.Warning && warningRanges.Length == 0)
                {
                    stubGrader.Grade = FaceQualityGradeType.Failed; 
                }

                if (stubGrader.Grade == FaceQualityGradeType.AlwaysPass)
                {
                    stubGrader.Value = PickValueFromRange(passRanges);
                }
                else if (stubGrader.Grade == FaceQualityGradeType.Warning)
                {
                    stubGrader.Value = PickValueFromRange(warningRanges);
                }
                else 
                {
                    stubGrader.Value = PickValueFromRange(failRanges);
                }
            }

        }

        
        private double PickValueFromRange(FaceQualityGradeRange[] ranges)
        {
            // The upper bound of Random.Next is exclusive. With one range, Next(0, 0) returns 0.
            // With an empty array, Next(0, -1) throws ArgumentOutOfRangeException.
            int idx = mRandomizer.Next(0, ranges.Length - 1);
            // A missing bound falls back to the extreme double value on that side.
            double min = ranges[idx].MinValue.HasValue ? ranges[idx].MinValue.Value : double.MinValue;
            if (ranges[idx].MinValueIsInclusive == false)
            {
                min = min + double.Epsilon;
            }
            double max = ranges[idx].MaxValue.HasValue ? ranges[idx].MaxValue.Value : double.MaxValue;
            if (ranges[idx].MaxValueIsInclusive == false)
            {
                max = max - double.Epsilon;
            }

            double result = mRandomizer.NextDouble();
            // Scales the draw from [0, 1) into the bounds. For min 10, max 20 and a draw of 0.25,
            // the result is 10 × 0.25 + 10 = 12.5.
            result = (max - min) * result + min;

            return result;

        }
        #endregion 
    }
}
