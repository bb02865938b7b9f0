using System;
using System.Collections;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// A transform pool that manages png source transforms.
	/// </summary>
	public class PngSourceTransformPool
	{
		private static object mLock = new object();
		private static string mXformName = null;
		protected static Hashtable mXforms = null;
		private static Logging.LoggingHelper mLog = null;

		/// <summary>
		/// Gets the transform based on transformID. If the transform doesn't exist, create one.
		/// </summary>
		/// <param name="sourceID"></param>
		/// <returns></returns>
		public static ITransform CheckOut(string sourceID)
		{
			lock(mLock)
			{
				Setup();

				if (mXforms != null)
				{
					ITransform xform = mXforms[sourceID] as ITransform;
					if (xform != null)
					{
						xform.AddRef();
						return xform;
					}
				}
			}

			// if not found, create one
			ITransform xform2 = GetNewXform(sourceID);
				
			// If we got one, add it to the hashtable
			if (xform2 != null)
			{
				lock(mLock)
				{
					// In case another thread created and added this there while we were inside
					// GetNewXform, release the current one and get the transform from the hashtable
					if (!mXforms.ContainsKey(sourceID))
					{
						mXforms[sourceID] = xform2;
					}
					else
					{
						xform2.Release();
						xform2 = mXforms[sourceID] as ITransform;									
					}
					xform2.AddRef();
				}
			}

			return xform2;
		}


		/// <summary>
		/// Remove the transform based on sourceID
		/// </summary>
		/// <param name="sourceID"></param>
		public static void RemoveTransform(string sourceID)
		{
			if (mXforms != null)
			{
				// Un-hook transform from hash table and release
				ITransform xform = null;
				lock (mLock)
				{
					if (mXforms.ContainsKey(sourceID))
					{
						xform = mXforms[sourceID] as ITransform;
						mXforms.Remove(sourceID);
					}
				}
				if (xform != null)
				{
					xform.Release();
				}
			}
		}


		private static void Setup()
		{
			// Create hashtable
			if (mLog == null)
			{
				mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("PngSourceTransformPool");
				mLog.LogInfo("Setting up PngSourceTransformPool");
				try
				{
					mXforms = new Hashtable();
					mXformName = "FileSource_Png";
				}
				catch (Exception ex)
				{
					mLog.LogErr("EXCEPTION in PngSourceTransformPool.Setup: {0}", ex.ToString());
				}
			}
		}


		private static ITransform GetNewXform(string sourceID)
		{
			mLog.LogInfo("Executing PngSourceTransformPool.GetNewXform(\"{0}\")", sourceID);
			ITransform xform = null;

			// Get the transform
			try
			{
				xform = TransformPool.CheckOut(mXformName);
				if (xform == null)
				{
					mLog.LogErr("While in PngSourceTransformFactory.GetNewXform, TransformPool.CheckOut(\"{0}\") returned null",
						       mXformName == null ? "null-string" : mXformName);
					return null;
				}
				if (xform is Velneto.RetailPlatform.Imaging.Transforms.PngSourceTransform)
				{
					Velneto.RetailPlatform.Imaging.Transforms.PngSourceTransform psTrans = (Velneto.RetailPlatform.Imaging.Transforms.PngSourceTransform) xform;
					psTrans.SourceID = sourceID;
				}
				else
				{
					mLog.LogErr("While in PngSourceTransformFactory.GetNewXform, TransformPool.CheckOut(\"{0}\") did not return an PngSourceTransform",
						       mXformName == null ? "null-string" : mXformName);
				}
			}
			catch (Exception e)
			{
				mLog.LogErr("EXCEPTION in PngSourceTransformPool.GetNewXform(\"{0}\"): {1}", sourceID.ToString(), e.ToString());			
				if (xform != null)
				{
					xform.Release();
					xform = null;
				}
			}
			return xform;
		}

	}
}
