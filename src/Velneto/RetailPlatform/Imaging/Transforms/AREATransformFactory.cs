using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using JalviRia;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Transform factory for Advanced Red Eye Removal.
    /// </summary>
    public class AREATransformFactory : SimpleTransformFactory, 
                                        IAREATransformFactory,
                                        ITransformFactoryUnmanaged
    {
        public AREATransformFactory() : base() { }

        /// <summary>
        /// Create a transform from scratch.
        /// </summary>
        /// <param name="label">
        /// The label to use to look up configuration data for transform creation.
        /// </param>
        /// <returns>
        /// A transform object.
        /// </returns>
        public static object CreateNewXform(string label)
        {
            object xformUnmanaged = null;
            string thSection = "Transforms\\" + label;
            string imxType = Cfg.GetString(thSection, "ImxType", "");
            LoggingHelper l = new LoggingHelper("TransformFactory");

            // Verify valid config value found.
            if (imxType.Length == 0)
            {
                l.LogErr("Could not retrieve config value " + 
                    "\"{0}\\{1}\" for label \"{2}\"", thSection, "ImxType", label);
                return null;
            }

            // Create a new transform of the type.
            try
            {
                xformUnmanaged = TransformHostThread.New(imxType);
                if (xformUnmanaged == null)
                {
                    throw new Exception("TransformHostThread.New returned NULL");
                }
            }
            catch (Exception e)
            {
                l.LogErr("Exception caught while creating new " +
                    "IMX transform of type \"{0}\" for label \"{1}\": {2}", 
                    imxType, label, e.ToString());
                return null;
            }

            // Cast to expected type.
            IImxAdvRedEyeRemovalOperation xformAdvRedEye = 
                xformUnmanaged as IImxAdvRedEyeRemovalOperation;
            if (xformAdvRedEye == null)
            {
                l.LogErr("AREATransformFactory.CreateNewXform: object of type " + 
                    "\"{0}\" does not implement IImxAdvRedEyeRemovalOperation", imxType);
                return null;
            }

            string areaSection = thSection + @"\Setup";
            
            // Qualify parameter filename and root directory paths.
            string parameterFilename = PathAccessor.Qualify(
                Cfg.GetString(areaSection, "ParameterFilename"));
            string parameterRootDirName = PathAccessor.Qualify(
                Cfg.GetString(areaSection, "ParameterRootDirName"));

            // Set the configuration data on the transform.
            try
            {
                xformAdvRedEye.Label = label;
                xformAdvRedEye.ParameterFilename = parameterFilename;
                xformAdvRedEye.ParameterRootDirName = parameterRootDirName;
            }
            catch (Exception e)
            {
                l.LogErr("AREATransformFactory.CreateNewXform: Exception caught " + 
                    "while initializing transform with label \"{0}\": {1}", 
                    label, e.ToString());
                return null;
            }
            return xformUnmanaged;
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="label">
        /// The transform label.
        /// </param>
        public override void Init(string label)
        {
            base.Init(label);
        }

        /// <summary>
        /// Return the transform instance as an ITransform*.
        /// </summary>
        /// <returns>a transform</returns>
        public override ITransform New()
        {
            ITransform xform = new AREATransform(mPrecedence, mInputColorSpaces, 
                                                 mOutputColorSpace);
            xform.AddRef();
            return xform;
        }

        // This is a no-op, since all initialization is done at construction time.
        // A PreCheckOut method was required, as defined by the ITransformFactory
        // interface.
        public override void PreCheckOut(ITransform xform) { }

        // A POST-check-in method is required to clear parameter values set by the
        // client on the transform.
        public override void 
		PostCheckIn(ITransform xform)
        {
            AREATransform transform = (AREATransform)xform;
            transform.SetXform(null);
        }

        // CreateNewTransform, SetLabelOnTransform, and WrapTransform are defined
        // as virtual in the base class, however an AREA transform needs a label
        // so it can create its own transform instance during the New call.
        // Label setting will occur in CreateNewXform.
        protected override object CreateNewTransform() { return null; }
        protected override void SetLabelOnTransform(object xform) { }
        protected override ITransform WrapTransform(object xform) { return null; }

        /// <summary>
        /// Create a new xform, but do not marshall it to an ITransform.
        /// </summary>
        /// <param name="label">Transform label</param>
        public object CreateNewUnmanagedXform(string label)
        {
            return CreateNewXform(label);
        }
    }
}
