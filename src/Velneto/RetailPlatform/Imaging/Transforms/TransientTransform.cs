using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform implementation for IMX transform nodes.
	/// TransientTransform, by contrast, is for transforms, sources and sinks that
	/// are constructed on the fly and whose life-cycle is maintained by the thing
	/// that creates them.
	///
	/// NEVER put TransientTransforms in the TransformPool
	///
	/// This class should only be used when an IMX node requires an input node
	/// in its constructor.  In that case, NEVER let this object Release() the
	/// underlying transform.  Call ReleaseImxTransform() when you are done, then
	/// call Release() on the transform.  You may reuse a TransientTransform by
	/// re-setting the transform, but make sure you pair the SetTransform call
	/// with a call to ReleaseImxTransform before you re-set it
	///
	/// </summary>
	public class TransientTransform : Transform
	{
		public TransientTransform
			(
				object xform,
				int precedence,
				string[] inColorSpaces,
				string outColorSpace
			) : base(xform, precedence, inColorSpaces, outColorSpace)
		{
		}

		virtual internal void ReleaseImxTransform ()
		{
			if (mXform != null)
			{
				Int32 RefCnt;
				do
				{
					RefCnt = Marshal.IsComObject(mXform) ? Marshal.ReleaseComObject(mXform) : 0;   // an engine stand-in is no COM object
				} while (RefCnt > 0);

				mXform = null;
			}
		}

        // IMPORTANT! this must be executed ONLY before the transform is pushed down the chain
		virtual internal void SetTransform(object xform)
		{
            if (mXform != null)
            {
                LoggingHelper logger = new LoggingHelper("Transform");
                logger.LogWarn("TransientTransform.SetTransform called, but mXform is non-null (label = \"{0}\")", Label);
                ReleaseImxTransform();
            }
            IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform transform = xform as IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform;
            if (transform == null)
            {
                IMXMEMORYSOURCECTRLLib.IImxSource source = xform as IMXMEMORYSOURCECTRLLib.IImxSource;
                if (source == null)
                {
                    IMXMEMORYSINKCTRLLib.IImxSink sink = xform as IMXMEMORYSINKCTRLLib.IImxSink;
                    if (sink == null)
                    {
                        throw new Exception("Object passed to constructor of TransientTransform.SetTransform is not an IMX transform, source, or sink");
                    }
                }
            }

            mXform = xform;
		}
	}
}
