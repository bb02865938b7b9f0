/*
 * Extends ICreative so that GenerateWritablesImage renders an image for given captions
 * asynchronously and passes a String result to its callback. Properties expose the current image
 * and captions, and cancellation is by cookie.
 */
using System;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IWritablesCreative : ICreative
    {
        String CurrentWritablesImage { get; }

        String[] CurrentWritablesCaptions { get; }
        
        void GenerateWritablesImage(String cookie, Object clientData, String[] captions,
			Action<String, Object, ContentAccessorError, String> callback);

		void CancelGenerateWritablesImage(String cookie);
    }
}
