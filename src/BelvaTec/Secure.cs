/*
 * Defines the library's error code enumeration and its file mode enumeration. Each value is set
 * explicitly, so both enums map one to one onto the integers passed across the COM boundary.
 */
namespace BelvaTec
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Every member has an explicit value, so the alphabetical order of the list has no effect on
    /// the numbers. No two members share a value, so a numeric code converts back to a single name.
    /// ptOk is zero, which is also default(ErrorConstants).
    /// </summary>
    [Guid("a5f739a1-0dd6-11d2-aaac-0020affaefb4")]
    public enum ErrorConstants
    {
        zipError = 0x36b1,
        ptAbort = 0x2b5f,
        ptAddressInUse = 0x2740,
        ptAddressNotAvailable = 0x2741,
        ptAuthentication = 0x2eec,
        ptBlocked = 0x2eeb,
        ptCompile = 0x2eed,
        ptConnected = 0x2eee,
        ptConnectionAborted = 0x2745,
        ptConnectionRefused = 0x274d,
        ptConnectionReset = 0x2746,
        ptError = 0x2b5c,
        ptFile = 0x2b5e,
        ptFormatError = 0x2eef,
        ptHeader = 0x2f45,
        ptHostNotFound = 0x2af9,
        ptHostUnreachable = 0x2751,
        ptHttpInvalidUrl = 0x2ee5,
        ptInvalidMailAddress = 0x2ef5,
        ptInvalidParam1 = 0x2ee1,
        ptInvalidParam2 = 0x2ee2,
        ptInvalidParam3 = 0x2ee3,
        ptInvalidParam4 = 0x2ee4,
        ptInvalidProperty = 0x2ee9,
        ptNetworkDown = 0x2742,
        ptNetworkReset = 0x2744,
        ptNetworkUnreachable = 0x2743,
        ptNoAccess = 0x271d,
        ptNoBufferSpace = 0x2747,
        ptNoCertificate = 0x2ef4,
        ptNoData = 0x2afc,
        ptNoRecovery = 0x2afb,
        ptNoSecurity = 0x2ef6,
        ptNotConnected = 0x2749,
        ptNotFound = 0x2ef1,
        ptNotImplemented = 0x2ef2,
        ptNotInitialized = 0x276d,
        ptOk = 0,
        ptOperationRefused = 0x2ef3,
        ptOptionNotSupported = 0x273a,
        ptProtocol = 0x2b5d,
        ptServerError = 0x2ef0,
        ptSocks4DifferentUserID = 0x2f3d,
        ptSocks4NoAcceptableMethods = 0x2ef8,
        ptSocks4NoIdentd = 0x2f3c,
        ptSocks4RequestRejected = 0x2f3b,
        ptSocks5AddressTypeNotSupported = 0x2f06,
        ptSocks5AuthFailed = 0x2f07,
        ptSocks5CommandNotSupported = 0x2f05,
        ptSocks5ConnectionRefused = 0x2f03,
        ptSocks5HostUnreachable = 0x2f02,
        ptSocks5NetworkUnreachable = 0x2f01,
        ptSocks5NoRuleSet = 0x2f00,
        ptSocks5ServerFailure = 0x2eff,
        ptSocks5TTLExpired = 0x2f04,
        ptTimeout = 0x274c,
        /// <summary>
        /// A member appended after this line without a value would get 0x2afb, which collides with
        /// ptNoRecovery.
        /// </summary>
        ptTryAgain = 0x2afa
    }

    [Guid("2c9b7380-ae63-11d3-911c-00105a17b608")]
    public enum FileModeConstants
    {
        createAlways = 0,
        createExisting = 1,
        createOpen = 3,
        /// <summary>
        /// createUnique is 2 although it is listed last. A member appended without a value would
        /// get 3 and collide with createOpen.
        /// </summary>
        createUnique = 2
    }
}
