/*
 * Gives each TransientTransform wrapper an underlying operation only while it is checked out.
 * PreCheckOut builds, labels and attaches a fresh one every time, throwing if creation returns
 * null. PostCheckIn releases it again. Both casts throw when given any other ITransform type.
 */
using System;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Summary description for TransientTransformFactory.
	/// </summary>
	public class TransientTransformFactory : SimpleTransformFactory
	{
		public TransientTransformFactory(){}

		public override void PreCheckOut(ITransform xform)
		{
			object imxXform = CreateNewTransform();
			if(null == imxXform) throw new Exception("TransientTransform.PreCheckOut failed to create a new instance of the IMX transform for label: " + mLabel);
			SetLabelOnTransform(imxXform);
			TransientTransform t = (TransientTransform)xform;
			t.SetTransform(imxXform);
		}
		public override void PostCheckIn(ITransform xform)
		{
			TransientTransform t = (TransientTransform)xform;
			t.ReleaseImxTransform();
		}
      
        
        protected override ITransform WrapTransform(object xform)
        {
            ITransform newObj = new TransientTransform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace);
            newObj.AddRef();
            return newObj;
        }
	}
}
