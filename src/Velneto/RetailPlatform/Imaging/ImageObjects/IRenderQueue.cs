using System.IO;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Queue of render requests
	/// </summary>
    public interface IRenderQueue
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="req"></param>
		void Add (RenderRequest req);
		
		/// <summary>
		/// Blocks the calling thread until the RenderRequest completes.
		/// </summary>
		/// <param name="req">The RenderRequest to process</param>
		/// <param name="img">the image returned by the RenderRequest</param>
		/// <returns>true if the RenderRequest was able to be processed, 
		/// false otherwise</returns>
		bool AddAndWait (RenderRequest req, out Image img);

		/// <summary>
		/// 
		/// </summary>
		int Count { get;}

		/// <summary>
		/// Removes the specified RenderRequest from both the caller thread's
		/// list of requests awaiting render completion and from the RenderQueue
		/// queue, if the specified RenderRequest has not yet been handed off 
		/// to the RenderThread for processing.
		/// </summary>
		/// <param name="req">The RenderRequest to remove from the queue</param>
		void Delete (RenderRequest req);
		
		/// <summary>
		/// Deletes all RenderRequests in the specified array from the queue.
		/// </summary>
		/// <param name="reqs">The array of RenderRequests to delete</param>
		void Delete (RenderRequest[] reqs);

		/// <summary>
		/// Deletes any RenderRequest with the specified submitterId
		/// </summary>
		/// <param name="submitterId">The submitterId value for any requests to delete</param>
		void Delete (string submitterId);

		/// <summary>
		///  
		/// </summary>
		/// <param name="bWait"></param>
		void DeleteAll (bool bWait);

		/// <summary>
		/// Dump the content of the internal queue to the TextWriter stream.
		/// This is a debugging aid.
		/// </summary>
		/// <param name="tw"></param>
        void Dump(TextWriter tw);

		/// <summary>
		/// 
		/// </summary>
		RenderRequest GetNextRequest();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="theReq"></param>
        void Remove(RenderRequest theReq);

	}
}
