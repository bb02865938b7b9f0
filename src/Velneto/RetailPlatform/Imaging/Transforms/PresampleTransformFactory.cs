using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Allows for a presample transform to have a series of 1d presample kernels for
    /// resampling {they will be passed as 2d kernels in the x and y directions}
    /// </summary>
    public class PresampleTransformFactory : SimpleTransformFactory
    {
        /// <summary>
        /// Hold our list of scales to resample with
        /// </summary>
        private List<double> mResampleBreakPoints = new List<double>();
        /// <summary>
        /// Hold our list of vertical 1D Kernels to eventually pass to our presample transform
        /// </summary>
        private List<List<double>> mVKernels = new List<List<double>>();
        /// <summary>
        /// Hold our list of horizontal 1D Kernels to eventually pass to our presample transform
        /// </summary>
        private List<List<double>> mHKernels = new List<List<double>>();

        /// <summary>
        /// Constructor.  Nothing much to do.
        /// </summary>
        public PresampleTransformFactory()
            : base()
        {            
        }

        /// <summary>
        /// Service Method.  Will now support more then one Kernel on initialization.
        /// Configuration/Parameters should be entered as such:
        /// \Transforms\ResampleHeadNoShrink
        ///     {ImxType}
        ///     Precedence 
        ///     InputColorSpaces
        ///     OutputColorSpace
        /// \Transforms\ResampleHeadNoShrink\Setup
        ///     \Kernels => each kernel set with a priority meaning largest number first.
        ///         \Kernels\0 => Largest integer number
        ///             ResampleFactor
        ///             HKernel 0,1,2,3,2,1,0
        ///             VKernel 0,0,1,1,1,0,0
        ///         \Kernels\1 => Next largest integer number
        ///             ResampleFactor
        ///             HKernel 0,2,4,2,0
        ///             VKernel 0,2,2,2,0
        /// </summary>
        /// <param name="label"></param>
        public override void Init(string label)
        {
            base.Init(label);

            string Kernelskey = @"Transforms\" + label + @"\Setup\Kernels";

            string[] SubKeyNames = Cfg.GetSubKeyNames(Kernelskey);
            Kernelskey += @"\";
            //Loop through all kernels  
            for (int i = 0; i < SubKeyNames.Length; i++)
            {
                string individualkey = Kernelskey + SubKeyNames[i];

                this.VerifyConfigValuesExist(individualkey, "ResampleFactor", "HKernel", "VKernel");

                mResampleBreakPoints.Add(Cfg.GetDouble(individualkey, "ResampleFactor"));
                mHKernels.Add(ReadKernel(individualkey, "HKernel"));
                mVKernels.Add(ReadKernel(individualkey, "VKernel"));
            }
        }

        /// <summary>
        /// Used to Wrap the read functionality with our kernel to catch format errors.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="kernelValueName"></param>
        /// <returns></returns>
        private List<double> ReadKernel(string key, string kernelValueName)
        {            
            String kernelValues = Velneto.RetailPlatform.Config.Cfg.GetString(key, kernelValueName);

            //now convert to something useful
            String[] tokens = kernelValues.Split(new char[] { ',' });

            List<double> kernelValuesAsList = new List<double>(tokens.Length);

            for ( int k = 0; k < tokens.Length; k++ )
            {
                if(tokens[k] != null && tokens[k].Length > 0)
                {
                    kernelValuesAsList.Add(double.Parse(tokens[k]));
                }
                else
                {
                    LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                    String msg = String.Format("PresampleTransformFactory.ReadKernel: Error while initializing transform from config {0}\\{1} : its missing a kernel data point", key, kernelValueName );
                    logHelper.LogErr(msg);
                    throw new Exception( msg );                   
                }
            }

            return kernelValuesAsList;
        }

        /// <summary>
        /// Used to verify that the value names passed in are present
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valuenames"></param>
        private void VerifyConfigValuesExist(string key, params string[] valuenames)
        {
            foreach (string valuename in valuenames)
            {
                if (!Cfg.ValueExists(key, valuename))
                {
                    LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                    String msg = String.Format("PresampleTransformFactory.VerifyConfigValuesExist: Value is missing from transform config {0}\\{1}", key, valuename);
                    logHelper.LogErr(msg);
                    throw new Exception(msg);
                }
            }
        }


        /// <summary>
        /// This will create a PreFilteredResampler object and will configure it.  If the
        /// object has any problems it will LogErr and return null.
        /// </summary>
        /// <returns></returns>
        protected override Object CreateNewTransform()
        {

            Object obj = base.CreateNewTransform();

            if (obj == null)
                return null;

            var xform = obj as IImxPrefilteredResampleOperation;

            if (xform == null)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("PresampleTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxPrefilteredResampleOperation");
                return null;
            }

            try
            {
                //Lets setup all of our filters from the list
                for (int i = 0; i < mResampleBreakPoints.Count; i++)
                {
                    xform.AddFilter(mResampleBreakPoints[i], mHKernels[i].ToArray(), mVKernels[i].ToArray());
                }
                xform.Mode = ImxResamplingMode.ImxModeDynamicCoefficients;
                xform.Optimized8Bit = true;
                xform.FixedScaling = true;
                xform.ForceResample = true;
                xform.IntegerMath = false;
                xform.UnitOfMeasure = ImxSpatialUnit.ImxScaleFactor;
                xform.Type = ImxResamplingType.ImxTypeNormalizedBilinear;
            }
            catch (System.Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("PresampleTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", ex.ToString());
                return null;
            }

            return obj;
        }
    }
}
