using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// This interface is used to process RenderRequests,
	/// which are returned within the Application object during
	/// a call to GetContextActionGroup.  It is expected that an
	/// implementation be provided by the application object, so the camera
	/// device can request rendering to be performed!
	/// </summary>
	public interface IRenderThread
	{
		/// <summary>
		/// Method to Queue rendering synchronization.
		/// </summary>
		/// <param name="req"></param>
		void RenderAsync(RenderRequest req);
		
		/// <summary>
		/// Method to Queue rendering synchronization.
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		bool RenderSync(RenderRequest req, out Image img);
	}
}
