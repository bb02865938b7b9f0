/*
 * Builds underwater photo correction transforms whose thirty tuning values come from
 * configuration. Init first runs the base setup, which records the label, the type to create, the
 * color spaces and the precedence from Transforms\<label>, then reads every tuning value from the
 * Setup subkey into fields. CreateNewTransform, called from the base New, asks the base to create
 * the object, checks that it exposes the underwater correction interface, and copies each stored
 * field onto it. The fields are read only in Init, so Init must run before any transform is
 * created, and configuration edits made later reach new transforms only after Init runs again.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using IMXUNDERWATERPHOTOCORRECTIONOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Implements an Optiva ITransformFactory
    /// </summary>
    public class UnderwaterPhotoCorrectionTransformFactory : SimpleTransformFactory
    {
        #region protected members

        /// <summary>Throw the IMX ColorCorrection property</summary>
        protected double mColorCorrection;
        /// <summary>Throw the IMX ContrastCorrection property</summary>
        protected double mContrastCorrection;
        /// <summary>Throw the IMX ShapeCorrection property</summary>
        protected double mShapeCorrection;
        /// <summary>Throw the IMX ShapeExpTarget property</summary>
        protected double mShapeExpTarget;
        /// <summary>Throw the IMX ContrastHighParams_ExpRolloff property</summary>
        protected double mContrastHighExpRolloff;
        /// <summary>Throw the IMX ContrastHighParams_ExpTarget property</summary>
        protected double mContrastHighExpTarget;
        /// <summary>Throw the IMX ContrastHighParams_HistFrac property</summary>
        protected double mContrastHighHistFrac;
        /// <summary>Throw the IMX ContrastHighParams_NegCore1 property</summary>
        protected double mContrastHighNegCore1;
        /// <summary>Throw the IMX ContrastHighParams_NegCore2 property</summary>
        protected double mContrastHighNegCore2;
        /// <summary>Throw the IMX ContrastHighParams_NegCore2Value property</summary>
        protected double mContrastHighNegCore2Value;
        /// <summary>Throw the IMX ContrastHighParams_PosCore1 property</summary>
        protected double mContrastHighPosCore1;
        /// <summary>Throw the IMX ContrastHighParams_PosCore2 property</summary>
        protected double mContrastHighPosCore2;
        /// <summary>Throw the IMX ContrastHighParams_PosCore2Value property</summary>
        protected double mContrastHighPosCore2Value;
        /// <summary>Throw the IMX ContrastLowParams_ExpRolloff property</summary>
        protected double mContrastLowExpRolloff;
        /// <summary>Throw the IMX ContrastLowParams_ExpTarget property</summary>
        protected double mContrastLowExpTarget;
        /// <summary>Throw the IMX ContrastLowParams_ExpTargetLimit property</summary>
        protected double mContrastLowExpTargetLmt;
        /// <summary>Throw the IMX ContrastLowParams_HistFrac property</summary>
        protected double mContrastLowHistFrac;
        /// <summary>Throw the IMX ContrastLowParams_HistFracLimit property</summary>
        protected double mContrastLowHistFracLmt;
        /// <summary>Throw the IMX ContrastLowParams_NegCore1 property</summary>
        protected double mContrastLowNegCore1;
        /// <summary>Throw the IMX ContrastLowParams_NegCore2 property</summary>
        protected double mContrastLowNegCore2;
        /// <summary>Throw the IMX ContrastLowParams_NegCore2Value property</summary>
        protected double mContrastLowNegCore2Value;
        /// <summary>Throw the IMX ContrastLowParams_PosCore1 property</summary>
        protected double mContrastLowPosCore1;
        /// <summary>Throw the IMX ContrastLowParams_PosCore2 property</summary>
        protected double mContrastLowPosCore2;
        /// <summary>Throw the IMX ContrastLowParams_PosCore2Value property</summary>
        protected double mContrastLowPosCore2Value;
        /// <summary>Throw the IMX ShapeExpTargetParams_NegCore1 property</summary>
        protected double mShapeNegCore1;
        /// <summary>Throw the IMX ShapeExpTargetParams_NegCore2 property</summary>
        protected double mShapeNegCore2;
        /// <summary>Throw the IMX ShapeExpTargetParams_NegCore2Value property</summary>
        protected double mShapeNegCore2Value;
        /// <summary>Throw the IMX ShapeExpTargetParams_PosCore1 property</summary>
        protected double mShapePosCore1;
        /// <summary>Throw the IMX ShapeExpTargetParams_PosCore2 property</summary>
        protected double mShapePosCore2;
        /// <summary>Throw the IMX ShapeExpTargetParams_PosCore2Value property</summary>
        protected double mShapePosCore2Value;
        #endregion

        #region construction

        /// <summary>
        /// Create instance of the transform factory
        /// </summary>
        public UnderwaterPhotoCorrectionTransformFactory()
            : base()
        {
        }
        #endregion

        #region public methods

        /// <summary>
        /// Implementation of ITransformFactory.Init
        /// </summary>
        /// <param name="label"></param>
        public override void Init(string label)
        {
            // The base call must come first: it stores mLabel and mImxType, which the base
            // CreateNewTransform and SetLabelOnTransform use later, while the lines below only
            // fill this class's own fields.
            base.Init(label);
            // All tuning values sit one level below the transform's own key; for a label of
            // UnderwaterFix the key is Transforms\UnderwaterFix\Setup.
            string key = @"Transforms\" + label + @"\Setup";
            // These reads pass no default value, unlike the base Init reads, so what a missing
            // value yields is up to Cfg.GetDouble; if a read throws, Init stops there and the
            // fields after it keep their earlier values, which are zero on a first call.
            mColorCorrection = Cfg.GetDouble(key, "ColorCorrection");
            mContrastCorrection = Cfg.GetDouble(key, "ContrastCorrection");
            mShapeCorrection = Cfg.GetDouble(key, "ShapeCorrection");
            mShapeExpTarget = Cfg.GetDouble(key, "ShapeExpTarget");
            // The configuration names drop the Params_ part that the transform's property names
            // carry, so ContrastHighExpRolloff read here feeds ContrastHighParams_ExpRolloff in
            // CreateNewTransform.
            mContrastHighExpRolloff = Cfg.GetDouble(key, "ContrastHighExpRolloff");
            mContrastHighExpTarget = Cfg.GetDouble(key, "ContrastHighExpTarget");
            mContrastHighHistFrac = Cfg.GetDouble(key, "ContrastHighHistFrac");
            mContrastHighNegCore1 = Cfg.GetDouble(key, "ContrastHighNegCore1");
            mContrastHighNegCore2 = Cfg.GetDouble(key, "ContrastHighNegCore2");
            mContrastHighNegCore2Value = Cfg.GetDouble(key, "ContrastHighNegCore2Value");
            mContrastHighPosCore1 = Cfg.GetDouble(key, "ContrastHighPosCore1");
            mContrastHighPosCore2 = Cfg.GetDouble(key, "ContrastHighPosCore2");
            mContrastHighPosCore2Value = Cfg.GetDouble(key, "ContrastHighPosCore2Value");
            mContrastLowExpRolloff = Cfg.GetDouble(key, "ContrastLowExpRolloff");
            mContrastLowExpTarget = Cfg.GetDouble(key, "ContrastLowExpTarget");
            // Value names ending in Lmt map to properties ending in Limit: ContrastLowExpTargetLmt
            // sets ContrastLowParams_ExpTargetLimit.
            mContrastLowExpTargetLmt = Cfg.GetDouble(key, "ContrastLowExpTargetLmt");
            mContrastLowHistFrac = Cfg.GetDouble(key, "ContrastLowHistFrac");
            mContrastLowHistFracLmt = Cfg.GetDouble(key, "ContrastLowHistFracLmt");
            mContrastLowNegCore1 = Cfg.GetDouble(key, "ContrastLowNegCore1");
            mContrastLowNegCore2 = Cfg.GetDouble(key, "ContrastLowNegCore2");
            mContrastLowNegCore2Value = Cfg.GetDouble(key, "ContrastLowNegCore2Value");
            mContrastLowPosCore1 = Cfg.GetDouble(key, "ContrastLowPosCore1");
            mContrastLowPosCore2 = Cfg.GetDouble(key, "ContrastLowPosCore2");
            mContrastLowPosCore2Value = Cfg.GetDouble(key, "ContrastLowPosCore2Value");
            // The Shape core values map to ShapeExpTargetParams_ properties, so ShapeNegCore1
            // becomes ShapeExpTargetParams_NegCore1; adding a new value needs a field, a read here
            // and an assignment in CreateNewTransform.
            mShapeNegCore1 = Cfg.GetDouble(key, "ShapeNegCore1");
            mShapeNegCore2 = Cfg.GetDouble(key, "ShapeNegCore2");
            mShapeNegCore2Value = Cfg.GetDouble(key, "ShapeNegCore2Value");
            mShapePosCore1 = Cfg.GetDouble(key, "ShapePosCore1");
            mShapePosCore2 = Cfg.GetDouble(key, "ShapePosCore2");
            mShapePosCore2Value = Cfg.GetDouble(key, "ShapePosCore2Value");
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Overrides TransformFactory.CreateNewTransform
        /// </summary>
        /// <returns></returns>
        protected override object CreateNewTransform()
        {
            // The base creates the object from ImxType through TransformHostThread.New and logs
            // and returns null on any failure, so a null here has already been reported.
            object obj = base.CreateNewTransform();
            if (obj == null)
                return null;
            // The as cast yields null instead of throwing when ImxType names a type without this
            // interface, which is the configuration mistake the branch below reports.
            IImxUnderwaterPhotoCorrectionOperation xform = obj as IImxUnderwaterPhotoCorrectionOperation;
            if (xform == null)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("UnderwaterPhotoCorrectionTransformFactory.CreateNewTransform: base.CreateNewTransform returned an object that does not implement IImxUnderwaterPhotoCorrectionOperation");
                // Returning null makes the base New return null as well, before any labelling,
                // persisting or wrapping happen.
                return null;
            }
            // Any of the property sets may throw; the catch drops the partly configured object by
            // returning null, so callers never receive a transform with only some values applied.
            try
            {
                // Values are applied with no range checks here; whatever Init read, including
                // zeros for values it never reached, is passed straight to the object.
                xform.ColorCorrection = mColorCorrection;
                xform.ContrastCorrection = mContrastCorrection;
                xform.ShapeCorrection = mShapeCorrection;
                xform.ShapeExpTarget = mShapeExpTarget;
                xform.ContrastHighParams_ExpRolloff = mContrastHighExpRolloff;
                xform.ContrastHighParams_ExpTarget = mContrastHighExpTarget;
                xform.ContrastHighParams_HistFrac = mContrastHighHistFrac;
                xform.ContrastHighParams_NegCore1 = mContrastHighNegCore1;
                xform.ContrastHighParams_NegCore2 = mContrastHighNegCore2;
                xform.ContrastHighParams_NegCore2Value = mContrastHighNegCore2Value;
                xform.ContrastHighParams_PosCore1 = mContrastHighPosCore1;
                xform.ContrastHighParams_PosCore2 = mContrastHighPosCore2;
                xform.ContrastHighParams_PosCore2Value = mContrastHighPosCore2Value;
                xform.ContrastLowParams_ExpRolloff = mContrastLowExpRolloff;
                xform.ContrastLowParams_ExpTarget = mContrastLowExpTarget;
                xform.ContrastLowParams_ExpTargetLimit = mContrastLowExpTargetLmt;
                xform.ContrastLowParams_HistFrac = mContrastLowHistFrac;
                xform.ContrastLowParams_HistFracLimit = mContrastLowHistFracLmt;
                xform.ContrastLowParams_NegCore1 = mContrastLowNegCore1;
                xform.ContrastLowParams_NegCore2 = mContrastLowNegCore2;
                xform.ContrastLowParams_NegCore2Value = mContrastLowNegCore2Value;
                xform.ContrastLowParams_PosCore1 = mContrastLowPosCore1;
                xform.ContrastLowParams_PosCore2 = mContrastLowPosCore2;
                xform.ContrastLowParams_PosCore2Value = mContrastLowPosCore2Value;
                xform.ShapeExpTargetParams_NegCore1 = mShapeNegCore1;
                xform.ShapeExpTargetParams_NegCore2 = mShapeNegCore2;
                xform.ShapeExpTargetParams_NegCore2Value = mShapeNegCore2Value;
                xform.ShapeExpTargetParams_PosCore1 = mShapePosCore1;
                xform.ShapeExpTargetParams_PosCore2 = mShapePosCore2;
                xform.ShapeExpTargetParams_PosCore2Value = mShapePosCore2Value;
                xform.PreserveAlpha = true; // un-corrected alpha generates too many ghost masks
            }
            catch (Exception ex)
            {
                LoggingHelper logHelper = new LoggingHelper("TransformFactory");
                logHelper.LogErr("UnderwaterPhotoCorrectionTransformFactory.CreateNewTransform: Exception caught while initializing transform: {0}", ex.ToString());
                return null;
            }

            // obj is returned rather than the cast reference; both refer to the same object, and
            // New then sets its label, persists it and wraps it.
            return obj;
        }
        #endregion
    }
}
