// Stand-in for the AFL photo gallery service's client library (Velneto.RetailPlatform.GalleryWrapper): the gallery is an
// outside sign-in service that can't be reached here, so no account is found (UnknownFailure) and a logout answers
// that there was no session. The account, album and photo types carry what a real account would give.
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.GalleryWrapper
{
    public enum GalleryAuthenticationStatus
    {
        Success,
        InvalidUsernamePassword,
        AccountRestricted,
        AccountInUse,
        UnknownFailure
    }

    public enum GalleryPhotoResolution
    {
        thumbnail,
        original
    }

    public class GalleryResponse
    {
        public GalleryResponse(string status)
        {
            Status = status;
        }

        public string Status { get; private set; }
    }

    public interface IGalleryPhoto
    {
        string photoId { get; }
        string photoCaption { get; }
        DateTime photoCaptureDate { get; }
        string photoURL(GalleryPhotoResolution resolution);
        int photoWidth(GalleryPhotoResolution resolution);
        int photoHeight(GalleryPhotoResolution resolution);
    }

    public interface IGalleryAlbum
    {
        string CollectionID { get; }
        string AlbumTitle { get; }
        int AlbumSize { get; }
    }

    public interface IGalleryAccount
    {
        string SessionID { get; }
        IGalleryAlbum[] GetExistingAlbums();
        IGalleryPhoto[] GetExistingPhotos(string albumCollectionId, GalleryPhotoResolution resolution);
    }

    public class GalleryService
    {
        // no gallery service here: no account is found
        public IGalleryAccount GetExistingAccount(string userName, string password, out GalleryAuthenticationStatus status)
        {
            status = GalleryAuthenticationStatus.UnknownFailure;
            return null;
        }

        public GalleryResponse Logout(string sessionId)
        {
            return new GalleryResponse("NoSession");
        }
    }
}
