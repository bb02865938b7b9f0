// Stand-in for the maker's Facebook client library (Velneto.RetailPlatform.Facebook): Facebook is an outside sign-in
// service that can't be reached here, so a login ends unsuccessful (ConnectionFailed) and no session, album or photo is
// ever given; the types carry what a session would give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Velneto.RetailPlatform.Facebook
{
    public enum FacebookError
    {
        Undefined,
        NoError,
        BadUserName,
        BadPassword,
        ConnectionFailed
    }

    public class FacebookEventArgs : EventArgs
    {
        public FacebookEventArgs(bool isOperationSuccessful, FacebookError error)
        {
            IsOperationSuccessful = isOperationSuccessful;
            Error = error;
        }

        public bool IsOperationSuccessful { get; private set; }
        public FacebookError Error { get; private set; }
    }

    public class FacebookLoginEventArgs : FacebookEventArgs
    {
        public FacebookLoginEventArgs(FacebookSession session, FacebookError error) : base(null != session, error)
        {
            Session = session;
        }

        public FacebookSession Session { get; private set; }
    }

    public class FacebookPhotoAlbumsEventArgs : FacebookEventArgs
    {
        public FacebookPhotoAlbumsEventArgs(FacebookPhotoAlbum[] albums, FacebookError error) : base(null != albums, error)
        {
            Albums = albums;
        }

        public FacebookPhotoAlbum[] Albums { get; private set; }
    }

    public class FacebookPhotosEventArgs : FacebookEventArgs
    {
        public FacebookPhotosEventArgs(IFacebookMedia[] photos, FacebookError error) : base(null != photos, error)
        {
            Photos = photos;
        }

        public IFacebookMedia[] Photos { get; private set; }
    }

    public interface IFacebookMedia
    {
        string MediaID { get; }
        string SetID { get; }
        DateTime CreatedTime { get; }
    }

    public interface IFacebookPhotoResource
    {
        string MediaID { get; }
        string URL { get; }
        int? Width { get; }
        int? Height { get; }
        int DownloadRetryCount { get; set; }
        Image Download();
    }

    public class FacebookPhoto : IFacebookMedia, IEnumerable<IFacebookPhotoResource>
    {
        private readonly Dictionary<string, IFacebookPhotoResource> _resources = new Dictionary<string, IFacebookPhotoResource>();

        public string MediaID { get; set; }
        public string SetID { get; set; }
        public DateTime CreatedTime { get; set; }
        public string Caption { get; set; }
        public string Format { get; set; }

        // a resource of the photo by its Facebook name (src_small, src, src_big), or null
        public IFacebookPhotoResource this[string name]
        {
            get
            {
                IFacebookPhotoResource resource;
                return _resources.TryGetValue(name, out resource) ? resource : null;
            }
        }

        public IEnumerator<IFacebookPhotoResource> GetEnumerator()
        {
            return _resources.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FacebookPhotoAlbum
    {
        public string AlbumID { get; set; }
        public string Name { get; set; }
        public DateTime CreatedTime { get; set; }
        public int ImageCount { get; set; }
    }

    // a session is only made by a successful login, which does not happen here
    public class FacebookSession
    {
        public event EventHandler<FacebookPhotoAlbumsEventArgs> AlbumsArrived;
        public event EventHandler<FacebookPhotosEventArgs> PhotosArrived;
        public event EventHandler<FacebookEventArgs> SessionExpired;

        public void BeginGetAlbums()
        {
            EventHandler<FacebookPhotoAlbumsEventArgs> handler = AlbumsArrived;
            if (null != handler) handler(this, new FacebookPhotoAlbumsEventArgs(null, FacebookError.ConnectionFailed));
        }

        public void BeginGetPhotosInAlbum(FacebookPhotoAlbum album)
        {
            EventHandler<FacebookPhotosEventArgs> handler = PhotosArrived;
            if (null != handler) handler(this, new FacebookPhotosEventArgs(null, FacebookError.ConnectionFailed));
        }

        public void BeginExpireSession()
        {
            EventHandler<FacebookEventArgs> handler = SessionExpired;
            if (null != handler) handler(this, new FacebookEventArgs(true, FacebookError.NoError));
        }
    }

    public interface IFacebookLogin
    {
        event EventHandler<FacebookLoginEventArgs> LoginEnd;
        string FacebookLoginURL { get; }
        void LoginNavigating(string navigationUrl);
    }

    public interface IFacebookAuthLogin
    {
        event EventHandler<FacebookLoginEventArgs> LoginEnd;
        void BeginLogin(string userName, string password);
    }

    public class FacebookLogin : IFacebookLogin
    {
        public FacebookLogin(string applicationKey)
        {
        }

        public event EventHandler<FacebookLoginEventArgs> LoginEnd;

        // no Facebook login page here
        public string FacebookLoginURL
        {
            get { return null; }
        }

        // the login page went somewhere: without Facebook the login ends unsuccessful
        public void LoginNavigating(string navigationUrl)
        {
            EventHandler<FacebookLoginEventArgs> handler = LoginEnd;
            if (null != handler) handler(this, new FacebookLoginEventArgs(null, FacebookError.ConnectionFailed));
        }
    }

    public class FacebookAuthLogin : IFacebookAuthLogin
    {
        public FacebookAuthLogin(string applicationKey)
        {
        }

        public event EventHandler<FacebookLoginEventArgs> LoginEnd;

        public void BeginLogin(string userName, string password)
        {
            EventHandler<FacebookLoginEventArgs> handler = LoginEnd;
            if (null != handler) handler(this, new FacebookLoginEventArgs(null, FacebookError.ConnectionFailed));
        }
    }

    public static class FacebookApplication
    {
        // the application key of a kiosk application: no keys are registered here, the application's id stands for it
        public static string GetApplicationKey(string applicationId)
        {
            return applicationId;
        }
    }
}
