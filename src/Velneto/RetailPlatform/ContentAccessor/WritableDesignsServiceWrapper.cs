using System;
using System.IO;
using System.ServiceModel;
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The content accessor's call of the writable designs service: renders a writable design with the captions,
    /// copies the image the service answers (a file:// URL) to the file given, and tells the outcome by err.
    /// A communication failure is retried (ContentAccessor\CommunicationFailureRetries).
    /// </summary>
    internal class WritableDesignsServiceWrapper : ServiceWrapperBase, IWritableDesignsServiceWrapper
    {
        private readonly IWritableDesignsServiceClientFactory mClientFactory;

        public WritableDesignsServiceWrapper()
            : this(new WritableDesignsServiceClientFactory())
        {
        }

        public WritableDesignsServiceWrapper(IWritableDesignsServiceClientFactory clientFactory)
        {
            mClientFactory = clientFactory;
        }

        public RenderWritableDesignResponse RenderWritableDesign(string submitterId, string contentID, int assetGroup,
            string language, string[] captions, float dpi, string copiedFile, out ContentAccessorError err)
        {
            const string callDescription = "WritableDesignsService.RenderWritableDesign";
            try
            {
                // The loop has no exit condition. It ends only by the successful return or by an
                // exception that HandleException throws out to the outer catch.
                for (int tryNumber = 1; ; ++tryNumber)
                {
                    // The client is set to null first, so the catch can tell whether the factory
                    // produced one before the failure.
                    IWritableDesignsServiceClient client = null;
                    try
                    {
                        client = mClientFactory.NewWritableDesignsServiceClient();
                        RenderWritableDesignResponse response = client.RenderWritableDesign(submitterId, contentID, assetGroup,
                            ContentAccessorHelpers.ConvertWDS(language), captions, dpi);
                        client.Close();
                        // A null response, or a URL that FilePath does not turn into a path, is
                        // thrown as INTERNAL_ERROR. It then goes through the same catch and
                        // HandleException as a communication failure.
                        string rendered = response == null ? null : ContentAccessorHelpers.FilePath(response.URL);
                        if (rendered == null)
                            throw new ContentAccessorException(ContentAccessorError.INTERNAL_ERROR,
                                callDescription + " answered no file:// URL");
                        // An empty copiedFile skips the copy. Otherwise an existing file at that
                        // path is overwritten.
                        if (!string.IsNullOrEmpty(copiedFile))
                            File.Copy(rendered, copiedFile, true);
                        err = ContentAccessorError.SUCCESS;
                        return response;
                    }
                    catch (Exception ex)
                    {
                        // After a failure the channel is aborted instead of closed, because
                        // closing a faulted WCF channel can throw again.
                        ICommunicationObject channel = client as ICommunicationObject;
                        if (channel != null)
                            channel.Abort();
                        HandleException(ex, tryNumber, callDescription);   // returns to retry, else throws
                    }
                }
            }
            catch (ContentAccessorException cae)
            {
                // Only a ContentAccessorException reaches here, whether thrown directly or
                // rethrown by HandleException. Its code becomes err.
                err = cae.ErrorCode;
                return null;
            }
        }
    }
}
