namespace RpBiometricIDServiceImpl {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using BiometricIDServiceSchema;
    using Velneto.RetailPlatform.BiometricIDImage;

    /// <summary>
    /// Enumeration of all associated BiometricID service error exceptions resulting in creating a <see cref="FaultException"/> derived fault code.
    /// </summary>
    [DataContract]
    public enum BiometricIDErrorClass {
        /// <summary>
        /// Indicates an internal error within the instance of the BiometricID service.
        /// </summary>
        [EnumMember]
        INTERNAL_ERROR = 0,
        /// <summary>
        /// Indicates that the image or session is not found in the BIS or that the BIS cannot be found.
        /// </summary>
        [EnumMember]
        RESOURCE_NOT_FOUND, // 1, This is also known as an Invalid Resource
        /// <summary>
        /// Indicates problems with the content of the input data.
        /// </summary>
        [EnumMember]
        BAD_INPUT, // 2
        /// <summary>
        /// Indicates wrong order of calls.
        /// </summary>
        [EnumMember]
        INVALID_OPERATION // 3
    }

    /// <summary>
    /// Defines the enumerated set of possible values for BiometricIDImplFault error codes, that can be provided by the 
    /// BiometricID Service <see cref="FaultException"/>
    /// <remarks>Below list error codes are fatal data errors, that is errors where the calling functions cannot recover the error</remarks>
    /// <remarks>For recoverable error codes, see <see cref="BiometricIDImageStatus"/></remarks>
    /// </summary>
    [DataContract]
    public enum BiometricIDImplError {
        /// <summary>
        /// Internal Error
        /// </summary>
        [EnumMember]
        INTERNAL_ERROR = 0,
        /// <summary>
        /// Service Offline
        /// </summary>
        [EnumMember]
        OFFLINE, // 1
        /// <summary>
        /// Invalid BiometricID Image ID
        /// </summary>
        [EnumMember]
        INVALID_BIOMETRICIDIMAGE_ID, // 2
        /// <summary>
        /// Not Authorized - Returned when a user does not have permission to access the terminal.
        /// </summary>
        [EnumMember]
        NOT_AUTHORIZED, // 3
        /// <summary>
        /// Invalid Country Code. Applies to methods that take the country code as input - standard ISO (3 letters).
        /// </summary>
        [EnumMember]
        INVALID_COUNTRY_CODE, // 4
        /// <summary>
        /// Invalid Content Type
        /// </summary>
        [EnumMember]
        INVALID_CONTENT_TYPE, // 5
        /// <summary>
        /// No Data
        /// </summary>
        [EnumMember]
        NO_DATA, // 6
        /// <summary>
        /// Size Verification Failure The batch size is too big for the configured maximum or the total number of scanner
        /// calls issued exceeds the configured maximum.
        /// </summary>
        [EnumMember]
        SIZE_VERIFICATION_FAILURE, // 7
        /// <summary>
        /// Upload Failure
        /// </summary>
        [EnumMember]
        UPLOAD_FAILURE, // 8
        /// <summary>
        /// Invalid Document Type
        /// </summary>
        [EnumMember]
        INVALID_DOCUMENT_TYPE, // 9
        /// <summary>
        /// Invalid AgeBracketIndex
        /// </summary>
        [EnumMember]
        INVALID_AGE_BRACKET_INDEX, // 10
        /// <summary>
        /// BiometrciIDImage not found
        /// </summary>
        [EnumMember]
        BIOMETRICIDIMAGE_NOT_FOUND, // 11
        /// <summary>
        /// Unrecognized BiometricID Image ID
        /// <seealso cref="BiometricIDImageStatus.UNRECOGNIZED_BIOMETRICIDIMAGE_ID"/>
        /// </summary>
        [EnumMember]
        UNRECOGNIZED_BIOMETRICIDIMAGE_ID, // 12
        /// <summary>
        /// Unacceptable BiometricID Image
        /// <seealso cref="BiometricIDImageStatus.BIOMETRICIDIMAGE_UNACCEPTABLE"/>
        /// </summary>
        [EnumMember]
        UNACCEPTABLE_BIOMETRICIDIMAGE, // 13
        /// <summary>
        /// Invalid ROI
        /// <seealso cref="BiometricIDImageStatus.INVALID_ROI"/>
        /// </summary>
        [EnumMember]
        INVALID_ROI // 14
    }

    /// <summary>
    /// Service contract for managing ID card restrictions for kiosk terminals.
    /// </summary>
    [ServiceKnownType(typeof(BiometricIDErrorClass))]
    [ServiceKnownType(typeof(BiometricIDImplError))]
    [ServiceKnownType(typeof(BiometricIDImplFault))]
    [ServiceKnownType(typeof(BiometricIDImageStub))]
    [ServiceContract]
    public interface IBiometricIDServiceImpl {
        #region Operations
        /// <summary>
        /// Request a list of the available ID document types to scan.
        /// </summary>
        /// <remarks>
        /// Validate if image scanning is available (scanner online etc).<br/>
        /// The List contains a Dictionary of "DocumentTypeId" (Key) and its associated boundary List. "DocumentTypeId" is a unique identifier for a Document Type.  
        /// For example "National ID Card".  The List of boundaries define the region on the ID document that should be 
        /// captured during the image scan. The UOM of the list of boundaries is pixels defined on a one inch calculated display.
        /// </remarks>
        /// <param name="countryCode">
        /// ISO 3166-1 alpha-3 codes
        /// </param>
        /// <param name="language">
        /// ISO 639-2 language code
        /// </param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        Dictionary<string, List<BiometricIDDocumentType>> AvailableDocumentTypes(string countryCode, string language);

        /// <summary>
        /// Creates and activates a customer BiometricIDImage. 
        /// </summary>
        /// <param name="documentType"><see cref="AvailableDocumentTypes"/></param>
        /// <param name="countryCode">ISO 3166-1 alpha-3 codes</param>
        /// <param name="ageBracketIndex"></param>
        /// <param name="resourceId"></param>
        /// <returns>Returns adequate BiometricIDImage object from the Create operation</returns>
        /// <exception cref="BiometricIDImplFault">
        ///  Possible faults to be encountered! Depending on the fault the , BiometricIDImage object will have an ErrorCode associated with it, with one of the below values
        ///     INVALID_COUNTRY_CODE    Invalid Country Code
        ///     INVALID_DOCUMENT_TYPE   Invalid Document Type
        ///     INVALID_OPERATION       Invalid Scanner operation, get the <see cref="BiometricIDImplFault.description"/> for the cause of this general error..
        ///     INVALID_AGE_BRACKET_INDEX   Invalid Age Index
        ///     BIOMETRICIDIMAGE_NOT_FOUND  ID Image file not found
        ///     
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage Create(string documentType, string countryCode, int ageBracketIndex, string resourceId);


        /// <summary>
        /// Validate and Update the BiometricIDImage with the given modified polygon boundaries. 
        /// </summary>
        /// <param name="id"><seealso cref="BiometricIDImage.sessionId"><see cref="CornerstoneBiometricIDCardRestriction.sessionId"/></seealso></param>
        /// <param name="documentType"><see cref="Create"/></param>
        /// <param name="countryCode"><see cref="Create"/></param>
        /// <param name="ageBracketIndex"></param>
        /// <param name="resourceId"></param>
        /// <returns>Returns adequate BiometricIDImage object from the Update operation</returns>
        /// <exception cref="BiometricIDImplFault">
        ///  Possible faults to be encountered! Depending on the fault the , BiometricIDImage object will have an ErrorCode associated with it, with one of the below values
        ///     INVALID_COUNTRY_CODE    Invalid Country Code
        ///     INVALID_DOCUMENT_TYPE   Invalid Document Type
        ///     INVALID_OPERATION       Invalid Scanner operation, get the <see cref="BiometricIDImplFault.description"/> for the cause of this general error..
        ///     INVALID_AGE_BRACKET_INDEX   Invalid Age Index
        ///     BIOMETRICIDIMAGE_NOT_FOUND  ID Image file not found
        ///     UNRECOGNIZED_BIOMETRICIDIMAGE_ID    ID Image is not available at the BIS. INVALID_SESSION
        ///     UNACCEPTABLE_BIOMETRICIDIMAGE   Bad Image, Let the user to retake the image.
        ///     
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage Update(string id, string documentType, string countryCode, int ageBracketIndex, string resourceId);

        /// <summary>
        /// Given a BiometricID Image ID, returns a contained image in a given maximum boundaries width and height.
        /// </summary>
        /// <param name="id">BiometricID Id returned from the Create or Update calls</param>
        /// <param name="maxWidth">Desired maximum width</param>
        /// <param name="maxHeight">Desired maximum height</param>
        /// <returns>Returns the JPEG image stream</returns>
        /// <exception cref="BiometricIDImplFault">
        ///     INVALID_AGE_BRACKET_INDEX    Preview area is too small for render
        ///     BIOMETRICIDIMAGE_NOT_FOUND  ID Image file not found
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        byte[] Preview(string id, uint maxWidth, uint maxHeight);

        /// <summary>
        /// Use the BiometricID Image ID to order a set of prints.
        /// </summary>
        /// <param name="Id">Image ID</param>
        /// <param name="quantity">Quantity to print</param>
        /// <param name="doOverride">Flag to determine if the restriction is going to overwrite an existing BiometricID Image ID</param>
        /// <param name="claimId">ClaimId to check to see if the print needs to be billed and held until redemption. Defaults to empty.</param>
        /// <returns>Returns the identifier generated by the BIS</returns>
        /// <exception cref="BiometricIDImplFault">
        ///     INVALID_BIOMETRICIDIMAGE_ID    Invalid BiometricIDImage ID, no such image available at the BIS
        ///     BIOMETRICIDIMAGE_NOT_FOUND  ID Image not available at the BIS 
        ///     SIZE_VERIFICATION_FAILURE   
        ///     INTERNAL_ERROR
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        string OrderBiometricID(string Id, int quantity, bool doOverride, string claimId);

        /// <summary>
        /// Obtains a BiometricIDImage object give a saved resource. I.e. UploadId with the BIS or a session to Cloud services.
        /// </summary>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        /// <exception cref="BiometricIDImplFault">
        ///     INVALID_BIOMETRICIDIMAGE_ID    Invalid BiometricIDImage ID, no such image available at the BIS
        ///     INTERNAL_ERROR
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage GetBiometricIDImage(string resourceId);

        /// <summary>
        /// Perform a crop type operation to the stored document image.
        /// </summary>
        /// <param name="id">From <see cref="BiometricIDImage.sessionId"/></param>
        /// <param name="crop"></param>
        /// <returns>Returns adequate BiometricIDImage object from the SetCrop operation</returns>
        /// <exception cref="BiometricIDImplFault">
        ///  Possible faults to be encountered! Depending on the fault the , BiometricIDImage object will have an ErrorCode associated with it, with one of the below values
        ///     INVALID_COUNTRY_CODE    Invalid Country Code
        ///     INVALID_DOCUMENT_TYPE   Invalid Document Type
        ///     INVALID_OPERATION       Invalid Scanner operation, get the <see cref="BiometricIDImplFault.description"/> for the cause of this general error..
        ///     INVALID_AGE_BRACKET_INDEX   Invalid Age Index
        ///     BIOMETRICIDIMAGE_NOT_FOUND  ID Image file not found
        ///     UNRECOGNIZED_BIOMETRICIDIMAGE_ID    ID Image is not available at the BIS. INVALID_SESSION
        ///     UNACCEPTABLE_BIOMETRICIDIMAGE   Bad Image, Let the user to retake the image.
        ///     BIOMETRICIDIMAGE_NOT_FOUND
        /// </exception>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage SetCrop(string id, CropROI crop);
        #endregion
    }
}
