/*
 * Turns an image file into a stored resource, and can later swap the file behind an existing
 * resource. MakeResource wraps a file source in image edits and then product edits, saves that
 * object, flushes the store and returns the saved record's id. Replace loads a record by id,
 * requires it to be product edits, and passes its source and the new path to a helper; it returns
 * the same id. Both methods get a store from CreateObjectStore and close it in a finally block.
 */
using System;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using OblaLio;

namespace RpUploadServiceImpl
{
	public class ImageResourceMaker : IMakeAResource
	{
		public string MakeResource(string path)
		{
			IObjectStore store = CreateObjectStore();
			IObjectRecord rec = null;
			try
			{
				// create a Source object and wrap it in an image edits
				FileImageSource src = new FileImageSource(path);
				src.MediaObj = new InputMedia();
				_ = src.IsOK;
				ImageEdits imgEdits = new ImageEdits(src);
				// wrap it in a ProductEdits
				ProductEdits prodEdits = new ProductEdits(imgEdits);
				// store the ProductEdits
				rec = store.Save(prodEdits.StorageName, prodEdits, false);
				// Finds the record created for the source during the save, only so its id can be
				// logged.
				string idOfFileImageSource = store.GetRecord(src).Id; // was not otherwise provided
				Log.LogDebug("MakeResource: FileImageSource id = {0}", idOfFileImageSource);
				// if we don't do this, we can't guarantee that the shared file image
				// gets persisted.
				Flush(store); 
			}
			finally
			{
				Close(store);
			}
			// Reached only when the try block finishes; if Save or Flush throws, the store is
			// still closed and the exception propagates.
			return rec.Id;
		}

		public string ResourceType
		{
			get { return "Images"; }
		}

		public string Replace(string resourceId, string path)
		{
			Log.LogInfo("Replace(resourceId={0},path={1})",resourceId,path);
			if (resourceId == null || path == null)
				UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT,ErrorCode.NO_DATA,"Replacing the contents of an image requires a valid resource id and file path.");
			IObjectStore lStore = CreateObjectStore();
			try
			{
				// is this an image resource?
				Object lObj = lStore.Get(resourceId);
				ProductEdits lProdEdits = lObj as ProductEdits;
				if (lProdEdits == null)
					UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT,ErrorCode.INVALID_CONTENT_TYPE,"The specified resource id does not appear to reference an image.");
				ImageEdits lOldSource = lProdEdits.Source;
				string idOfFileImageSource = OblaLio.ImageHelper.ReplaceFileImageSource(lStore, lOldSource, path);
				// done
                Log.LogDebug("Replaced: FileImageSource id = {0}", idOfFileImageSource);
			}
			catch (Exception e)
			{
                // If the fault helper throws, the content type fault above is also caught here, so
                // it surfaces as an internal error that keeps its message.
                UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, e.Message);
			}
			finally
			{
				Close(lStore);
			}
			return resourceId;
		}

		public bool CanReplace
		{
			get { return true; }
		}
		
		private static ITraceLoggingHelper Log
		{
			get
			{
				// The field is static, so the first caller creates one logger that all instances
				// share.
				if (mLog == null)
				{
					mLog = new SimpleTraceLoggingHelper("IRM");
				}
				return mLog;
			}
		}
		private IObjectStore CreateObjectStore()
		{
			// A preset store is handed out instead of a new one, and each call still closes it
			// afterwards.
			if (mObjectStoreStub != null)
				return mObjectStoreStub;
			IObjectStore store = null;
			try
			{
                store = new ObjectStore(false);
			}
			catch (Exception e)
			{
				Log.LogException(e, "ImageResourceMaker.CreateObjectStore()");
                UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "error accessing object store");
			}
			return store;
		}
		private void Flush(IObjectStore store)
		{
			try
			{
				if (store != null)
					store.Flush(true);
			}
			catch (Exception e)
			{
				Log.LogException(e, "ImageResourceMaker.Flush");
                UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "error writing back to object store");
			}
		}
		private void Close(IObjectStore store)
		{
			try
			{
				if (store != null)
					store.Close();
			}
			catch (Exception e)
			{
				// Close errors are only logged, so they never replace the result or the exception
				// coming from the caller's try block.
				Log.LogWarn("Exception closing object store in ImageResourceMaker.Close", e.Message);
			}
		}

		private static ITraceLoggingHelper mLog = null;
		private IObjectStore mObjectStoreStub = null;
	}
}
