/*
 * Configures the face-enhancement transform objects that the base SimpleTransformFactory creates.
 * Init reads four model and parameter file paths and a set of enhancement defaults from the
 * label's Setup config section. CreateNewTransform then writes them onto each new object through
 * IImxFaceEnhancementOperation. The FaceDetectionResults value of the first configured object is
 * kept, and PreCheckOut writes it back along with a per-face property reset, which clears
 * detection results and edits left from an earlier use. Init must run before CreateNewTransform,
 * because mDefaults stays null until then.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using IMXFACEENHANCEMENTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Factory for face-enhancement transforms that overrides only the setup done at creation and
    /// the reset before checkout, leaving wrapping and the rest to SimpleTransformFactory.
    /// </summary>
    public class FaceEnhancementTransformFactory : SimpleTransformFactory
    {
        /// <summary>
        /// Holds the enhancement defaults as five on/off switches and eight integer levels; the
        /// field initializers are the values handed to the config reader as fallbacks.
        /// </summary>
        [Serializable]
        public class EnhancementSettings
        {
            private bool mUseHairMask = false;
            private bool mUseBlemishMask = false;
            private bool mApplySkinEnhancement = true;
            private bool mApplyTextureEnhancement = true;
            private bool mApplyEyeAndTeethWhitening = true;
            private int mSkinSmoothing = 2;
            private int mSkinShadow = 2;
            private int mTextureFine = 2;
            private int mTextureCoarse = 2;
            private int mTextureDepth = 3;
            private int mTextureGrain = 3;
            private int mTeethWhitening = 1;
            private int mEyeWhitening = 2;


            /// <summary>
            /// Reads each setting from the Transforms\&lt;label&gt;\Setup section and passes the
            /// initializer value as the default, so a label of Face reads section
            /// Transforms\Face\Setup and gives SkinSmoothing the fallback 2.
            /// </summary>
            public EnhancementSettings(string xformLabel)
            {
                string SectionName = @"Transforms\" + xformLabel + @"\Setup";

                mApplySkinEnhancement = Cfg.GetBool(SectionName, "ApplySkinEnhancement", mApplySkinEnhancement);
                mApplyTextureEnhancement = Cfg.GetBool(SectionName, "ApplyTextureEnhancement", mApplyTextureEnhancement);
                mUseHairMask = Cfg.GetBool(SectionName, "UseHairMask", mUseHairMask);
                mUseBlemishMask = Cfg.GetBool(SectionName, "UseBlemishMask", mUseBlemishMask);
                mApplyEyeAndTeethWhitening = Cfg.GetBool(SectionName, "ApplyEyeAndTeethWhitening", mApplyEyeAndTeethWhitening);
                mSkinSmoothing = Cfg.GetInt(SectionName, "SkinSmoothing", mSkinSmoothing);
                mSkinShadow = Cfg.GetInt(SectionName, "SkinShadow", mSkinShadow);
                mTextureFine = Cfg.GetInt(SectionName, "TextureFine", mTextureFine);
                mTextureCoarse = Cfg.GetInt(SectionName, "TextureCoarse", mTextureCoarse);
                mTextureDepth = Cfg.GetInt(SectionName, "TextureDepth", mTextureDepth);
                mTextureGrain = Cfg.GetInt(SectionName, "TextureGrain", mTextureGrain);
                mTeethWhitening = Cfg.GetInt(SectionName, "TeethWhitening", mTeethWhitening);
                mEyeWhitening = Cfg.GetInt(SectionName, "EyeWhitening", mEyeWhitening);
            }

            /// <summary>
            /// Copies all thirteen value-type fields, so later property changes on the copy do not
            /// reach orig; a null orig throws NullReferenceException.
            /// </summary>
            public EnhancementSettings(EnhancementSettings orig)
            {
                mApplySkinEnhancement = orig.mApplySkinEnhancement;
                mApplyTextureEnhancement = orig.mApplyTextureEnhancement;
                mUseHairMask = orig.mUseHairMask;
                mUseBlemishMask = orig.mUseBlemishMask;
                mApplyEyeAndTeethWhitening = orig.mApplyEyeAndTeethWhitening;
                mSkinSmoothing = orig.mSkinSmoothing;
                mSkinShadow = orig.mSkinShadow;
                mTextureFine = orig.mTextureFine;
                mTextureCoarse = orig.mTextureCoarse;
                mTextureDepth = orig.mTextureDepth;
                mTextureGrain = orig.mTextureGrain;
                mTeethWhitening = orig.mTeethWhitening;
                mEyeWhitening = orig.mEyeWhitening;
            }


            #region Properties

            public bool ApplySkinEnhancement
            {
                get { return mApplySkinEnhancement; }
                set { mApplySkinEnhancement = value; }
            }

            public bool ApplyTextureEnhancement
            {
                get { return mApplyTextureEnhancement; }
                set { mApplyTextureEnhancement = value; }
            }

            public bool UseHairMask
            {
                get { return mUseHairMask; }
                set { mUseHairMask = value; }
            }

            public bool UseBlemishMask
            {
                get { return mUseBlemishMask; }
                set { mUseBlemishMask = value; }
            }

            public bool ApplyEyeAndTeethWhitening
            {
                get { return mApplyEyeAndTeethWhitening; }
                set { mApplyEyeAndTeethWhitening = value; }
            }

            public int SkinSmoothing
            {
                get { return mSkinSmoothing; }
                set { mSkinSmoothing = value; }
            }

            public int SkinShadow
            {
                get { return mSkinShadow; }
                set { mSkinShadow = value; }
            }

            public int TextureFine
            {
                get { return mTextureFine; }
                set { mTextureFine = value; }
            }

            public int TextureCoarse
            {
                get { return mTextureCoarse; }
                set { mTextureCoarse = value; }
            }

            public int TextureDepth
            {
                get { return mTextureDepth; }
                set { mTextureDepth = value; }
            }

            public int TextureGrain
            {
                get { return mTextureGrain; }
                set { mTextureGrain = value; }
            }

            public int TeethWhitening
            {
                get { return mTeethWhitening; }
                set { mTeethWhitening = value; }
            }

            public int EyeWhitening
            {
                get { return mEyeWhitening; }
                set { mEyeWhitening = value; }
            }

            #endregion
        }

        /// <summary>
        /// Set by Init and read by CreateNewTransform for every new object; null until Init runs.
        /// </summary>
        private EnhancementSettings mDefaults = null;

		/// <summary>
		/// Shared by every transform from this factory: the FaceDetectionResults value read from
		/// the first successfully configured object, restored as the empty state before each
		/// checkout.
		/// </summary>
		private object mNullFaceDetectionResults = null;

        /// <summary>
        /// Built-in locations used when the config has no matching key; the last two are relative,
        /// and all four go through PathAccessor.Qualify in Init.
        /// </summary>
        private string mFDParameterFile = @"C:\anselInstallDir\FacialImaging\ParameterFiles\FaceDetectorParametersSkinDeep.txt";
		private string mFDTrainingDataDir = @"C:\anselInstallDir\FacialImaging\FDTrainingData";
		private string mASMSearchParmFile = @"Model\ASMSearch_ProPortrait_v2.txt";
		private string mASMModelFile = @"Model\ProPortrait_v2.asm";


        public FaceEnhancementTransformFactory() : base()
        {
        }

        /// <summary>
        /// Calls base.Init before reading its own keys from the same Transforms\&lt;label&gt;\Setup
        /// section; the configured path, or the built-in one, goes through PathAccessor.Qualify
        /// before it is stored.
        /// </summary>
        public override void Init(string label)
        {
            base.Init(label);

            string SectionName = @"Transforms\" + label + @"\Setup";

            mFDParameterFile
				= PathAccessor.Qualify(Cfg.GetString(SectionName, "FDParameterFile", mFDParameterFile));
			mFDTrainingDataDir
				= PathAccessor.Qualify(Cfg.GetString(SectionName, "FDTrainingDataDir", mFDTrainingDataDir));
			mASMSearchParmFile
				= PathAccessor.Qualify(Cfg.GetString(SectionName, "ASMSearchParmFile", mASMSearchParmFile));
			mASMModelFile
				= PathAccessor.Qualify(Cfg.GetString(SectionName, "ASMModelFile", mASMModelFile));

            // Builds fresh EnhancementSettings from the same label, replacing any defaults left by
            // an earlier Init call.
            mDefaults = new EnhancementSettings(label);
        }


        /// <summary>
        /// Lets the base create the object, then pushes the paths and defaults onto it; any
        /// exception is logged and turns into a null result, including a failed cast or a null
        /// mDefaults when Init has not run.
        /// </summary>
        protected override object CreateNewTransform()
        {
            object newXform = base.CreateNewTransform();
            if (newXform == null)
            {
                return null;
            }

            try
            {
                IImxFaceEnhancementOperation l_xform = (IImxFaceEnhancementOperation)newXform;
                l_xform.FDParameterFile = mFDParameterFile;
                l_xform.FDTrainingDataDir = mFDTrainingDataDir;
                l_xform.ASMSearchParmFile = mASMSearchParmFile;
                l_xform.ASMModelFile = mASMModelFile;
                l_xform.DefaultApplySkinEnhancement = mDefaults.ApplySkinEnhancement;
                l_xform.DefaultSkinSmoothing = mDefaults.SkinSmoothing;
                l_xform.DefaultSkinShadow = mDefaults.SkinShadow;
                l_xform.DefaultApplyTextureEnhancement = mDefaults.ApplyTextureEnhancement;
                l_xform.DefaultTextureFine = mDefaults.TextureFine;
                l_xform.DefaultTextureCoarse = mDefaults.TextureCoarse;
                l_xform.DefaultTextureDepth = mDefaults.TextureDepth;
                l_xform.DefaultTextureGrain = mDefaults.TextureGrain;
                l_xform.DefaultUseHairMask = mDefaults.UseHairMask;
                l_xform.DefaultUseBlemishMask = mDefaults.UseBlemishMask;
                l_xform.DefaultApplyEyeAndTeethWhitening = mDefaults.ApplyEyeAndTeethWhitening;
                l_xform.DefaultTeethWhitening = mDefaults.TeethWhitening;
                l_xform.DefaultEyeWhitening = mDefaults.EyeWhitening;

				// Taken once, right after configuration and before any detection has run, so it
				// holds a fresh object's results; later objects reuse this same value instead of
				// capturing their own.
				if (mNullFaceDetectionResults == null)
				{
					mNullFaceDetectionResults = l_xform.FaceDetectionResults;
				}
            }
			catch (Exception e)
			{
				// The full exception text is logged under the TransformFactory category before
				// null is returned.
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr("FaceEnhancementTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", e.ToString());
                return null;
			}

            return newXform;
        }

		/// <summary>
		/// Failures, including an object that does not implement IImxFaceEnhancementOperation, are
		/// logged and swallowed, so the caller is never stopped and the object keeps whatever state
		/// it had.
		/// </summary>
		public override void PreCheckOut(ITransform xform)
		{
			try
			{
				IImxFaceEnhancementOperation l_xform = (IImxFaceEnhancementOperation)xform.Xform;

				// clear out the face detection results
				l_xform.FaceDetectionResults = mNullFaceDetectionResults;
				// reset the face enhancement settings to their default values
				l_xform.ResetFaceEnhancementPropertiesForAllFaces();
			}
			catch (Exception x)
			{
				LoggingHelper log = new LoggingHelper("TransformFactory");
				log.LogErr("Exception caught in FaceEnhancementTransformFactory.PreCheckOut: " + x.ToString());
			}
		}
    }
}
