using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform factory for video frame sources.
	/// </summary>
	public class VideoFrameSourceTransformFactory : SimpleTransformFactory
	{
		public override void PostCheckIn(ITransform xform)
		{
			// don't know why this is neccessary, but having no input
			// length of file causes TALNORIO to throw an exception(?!?)
			// so set the input filename to something small

			if(xform.Xform is IMXVIDEOFRAMESOURCECTRLLib.IImxVideoFrameSource)
			{
				IMXVIDEOFRAMESOURCECTRLLib.IImxVideoFrameSource vs = xform.Xform as IMXVIDEOFRAMESOURCECTRLLib.IImxVideoFrameSource; 
				vs.Filename = "";
			}
		}
	}
}
