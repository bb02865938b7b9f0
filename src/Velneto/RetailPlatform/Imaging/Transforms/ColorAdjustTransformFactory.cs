using System;
using Velneto.RetailPlatform.Logging;
using IMXCOLORADJUSTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Implement Optiva's ITransformFactory for color adjust transforms
    /// </summary>
    public class ColorAdjustTransformFactory : SimpleTransformFactory
    {
        #region protected members

        /// <summary>The RunSba property Optiva color adjust transform </summary>
        protected bool mRunSBA;
        /// <summary>The SBA algorithm Optiva color adjust transform should use</summary>
        protected int mSBAAlgorithm;
        /// <summary>The Red property Optiva color adjust transform </summary>
        protected double mRed;
        /// <summary>The Green property Optiva color adjust transform </summary>
        protected double mGreen;
        /// <summary>The Blue property Optiva color adjust transform </summary>
        protected double mBlue;
        /// <summary>The Contrast property Optiva color adjust transform </summary>
        protected double mContrast;
        /// <summary>The Brightness property Optiva color adjust transform </summary>
        protected double mBrightness;
        /// <summary>A registry or configuration label</summary>
        protected String mConfigKey;
        /// <summary>The color space the ColorSpace property to use with the Optiva color adjust transform </summary>
        [CLSCompliant(false)]
        protected IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace mColorSpace;
        #endregion

        #region constrcution

        /// <summary>
        /// Create an instance of ColorAdjustTransformFctory
        /// </summary>
        public ColorAdjustTransformFactory()
            : base()
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Implementation of ITransformFactory.PreCheckOut
        /// </summary>
        /// <param name="xform"></param>
        public override void PreCheckOut(ITransform xform)
        {
            GetConfigSettings();
            IImxColorAdjustOperation iadj = (IImxColorAdjustOperation)xform.Xform;
            this.Reset(iadj);
        }

        /// <summary>
        /// Implementation of ITransformFactory.Init
        /// </summary>
        /// <param name="label"></param>
        public override void Init(string label)
        {
            base.Init(label);
            GetConfigSettings();
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Overrides TransformFactory.CreateNewTransform
        /// </summary>
        /// <returns></returns>
        protected override Object CreateNewTransform()
        {
            GetConfigSettings();
            Object obj = base.CreateNewTransform();
            if (obj == null)
                return null;
            IImxColorAdjustOperation xform = obj as IImxColorAdjustOperation;
            if (xform == null)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("ColorAdjustTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxColorAdjustOperation");
                return null;
            }
            try
            {
                xform.ColorSpace = mColorSpace;
                xform.SetupDefaultsForSbaOverride();
                xform.RunSba = false;

                Reset(xform);
            }
            catch (System.Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("ColorAdjustTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", ex.ToString());
                return null;
            }

            return obj;
        }

        private void Reset(IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation adjust)
        {
            adjust.Red = mRed;
            adjust.Green = mGreen;
            adjust.Blue = mBlue;
            adjust.Brightness = mBrightness;
            adjust.Contrast = mContrast;
            IImxColorAdjustOperation3 adjust3 = adjust as IImxColorAdjustOperation3;
            if (adjust3 == null)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("ColorAdjustTransformFactory.Reset: Input object does not support IImxColorAdjustOperation3");
                return;
            }
            adjust3.SbaAlgorithm = (ImxSbaAlgorithm)mSBAAlgorithm;

        }

        /// <summary>   
        /// Provide a means to make certain code reside in one location,
        /// specifically getting the configuration settings to initialize
        /// the member data for this class' other functions
        /// </summary>
        private void GetConfigSettings()
        {
            if (mConfigKey == null)
            {
                mConfigKey = @"Transforms\" + mLabel + @"\Setup";
                string tmpValue = Velneto.RetailPlatform.Config.Cfg.GetString(mConfigKey, "ConfigKey", null);
                if (tmpValue != null && tmpValue.Length > 0)
                {
                    mConfigKey = tmpValue;
                }
            }
            else // if this is our second or greater run through... lets see if a reinit is specified in the config
            {
                if (Cfg.GetBool(mConfigKey, "Refresh", false))
                {
                    Cfg.SetBool(mConfigKey, "Refresh", false);
                }
                else
                    return;
            }
            //Ok we're set so lets actually grab the data from the config/registry

            mRunSBA = Cfg.GetBool(mConfigKey, "RunSba", false);
            mColorSpace = (ImxColorSpace)Cfg.GetInt(mConfigKey, "ColorSpace", 11); //11 is cmyk
            mRed = Cfg.GetDouble(mConfigKey, "Red", 0.0); // 0.0 is no change
            mGreen = Cfg.GetDouble(mConfigKey, "Green", 0.0); // 0.0 is no change
            mBlue = Cfg.GetDouble(mConfigKey, "Blue", 0.0); // 0.0 is no change
            mContrast = Cfg.GetDouble(mConfigKey, "Contrast", 0.0); // 0.0 is no change
            mBrightness = Cfg.GetDouble(mConfigKey, "Brightness", 0.0); // 0.0 is no change
            mSBAAlgorithm = Cfg.GetInt(mConfigKey, "SBAAlgorithm", 0);
        }
        #endregion
    }      
}
