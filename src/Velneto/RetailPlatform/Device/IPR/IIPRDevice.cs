using System;
using Velneto.RetailPlatform.IPRConnector;

namespace Velneto.RetailPlatform.Device.IPR
{
    public enum AuthenticationStatus
    {
        NotAuthenticated = 0,
        Success = 1, Succeeded = Success, Authenticated = Success, Complete = Success,
        Failure = 2,
        InvalidUserName = 3,
        InvalidPassword = 4,
        InvalidUserNameOrPassword = 5,
        UserDeniedAuthentication = 6,
        UnknownError = 7,
        ConnectionFailed = 8,
        InProcess = 9,
        UserMisMatch = 10,
        TrustFailure = 11,
        AccountRestricted = 12,
        AccountAlreadyInUse = 13,
        AuthenticatedAndCredentialsChanged = 14, // signed in, but as another account than the session's: the web login goes back
        NotSet = NotAuthenticated,
        GenericFailure = Failure,
        Ok = Success,
        NoValidUserName = InvalidUserName,
        NoValidPassword = InvalidPassword,
        AuthError = Failure,
        EmptyUsername = 15, // a blank user name or password
        Direct = 16, // no web login: the device authenticates by itself
        Unknown = UnknownError,
        Unverified = NotAuthenticated,
        InvalidUsername = InvalidUserName,
        InvalidUsernameOrPassword = InvalidUserNameOrPassword,
        ConnectionError = ConnectionFailed,
        Cancelled = UserDeniedAuthentication,
    }

    public interface IIPRDevice
    {
        string AuthenticationURL { get; }

        /// <summary>
        /// This method will be called before the implementer will start the authenticaiton process
        /// There a chance UserInteractionRequired property will be set to true. If so
        /// the client will show the AuthenticationWebView html control
        /// </summary>
        void PreAuthentication();

        /// <summary>
        /// Resets the device: the customer's session with the service ends (the logout of ControllerLogoutIPR).
        /// </summary>
        void ResetDevice();

        /// <summary>
        /// Authenticate method performs the process of authentication with user
        /// If the authentication process is required a GUI will be created
        /// In the device has no UI capabilities will popup GUI for authenticaton
        /// AuthenticationCompleteInfo Property is set
        /// </summary>
        void Authenticate();
        
        void PostAuthentication();

        // Convenience method to check authentication status succeed or not
        bool IsAuthenticated { get; }

        /// <summary>
        /// Signals App that client app need to explicitly set following info
        /// 
        /// Current User Id
        /// Current User Name
        /// Password - If that device allows passwords
        /// </summary>
        bool ClientSetsAccountInfo { get; }

        String CurrentUserId { get; set; }
        String CurrentUserName { get; set; }
        String Password { get; set; }
    }

    public interface IIPRDevice2 : IIPRDevice
    {
        //
        // This Property will return all the info regarding the authentication
        //
        AuthenticationStatus CurrentAuthenticationStatus{ get; }
        
        //
        // This method will be used to clear the internet cache for the full corp device
        //
        void ClearInternetCache();
    }

    public interface IIPRDevice3 : IIPRDevice2
    {
        bool AdditionalLoginInfoAvailable { get; }
    }

    //
    // August 13, 2007: API to support FamilyAlbumManager devices
    //
    public interface IIPRFAMCaptureDevice : IIPRDevice
    {
        bool Logout();
        bool Login(String currentUserName, String password);
    }
}
