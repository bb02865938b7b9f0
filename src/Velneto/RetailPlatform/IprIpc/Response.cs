using System;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// Defines the request errors that can be returned in a response message.
    /// </summary>
    public enum RequestErrorType
    {
        NoError = 0,                 // There is no errors

        UnspecifiedError = 1,        // The error is unspecified

        ConnectorDoesNotExist = 2,   // The connector doesn't exist

        Error_None = NoError,
        Error_NotInRequest = ConnectorDoesNotExist
    }

    /// <summary>
    /// Defines the general interface for a few basic properties common to all responses.
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// Textual message associated with the request.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Did the request succeed?
        /// </summary>
        bool RequestSucceeded { get; }

        /// <summary>
        /// Details related to any error associated with the request.
        /// </summary>
        RequestErrorType RequestError { get; }
    }

    /// <summary>
    /// Defines the general interface any type specialized response object.
    /// </summary>
    /// <typeparam name="T">The type in the response</typeparam>
    public interface IResponse<T> : IResponse
    {
        T Result { get; }
    }

    /// <summary>
    /// This is a baseclass for all response objects.  Response objects are used to carry information about a
    /// requested operation back to the caller. 
    /// </summary>
    [Serializable]
    public class Response : IResponse
    {
        /// <summary>
        /// Create an instance.
        /// </summary>
        public Response()
        {
            RequestError = RequestErrorType.NoError;
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="requestSucceeded">Indicates the success or failure of the request.</param>
        /// <param name="message">A textual message usually associated with an error.</param>
        public Response(bool requestSucceeded, string message)
        {
            RequestSucceeded = requestSucceeded;
            Message = message;
            RequestError = requestSucceeded ? RequestErrorType.NoError : RequestErrorType.UnspecifiedError;
        }

        /// <summary>
        /// Did the request succeed?
        /// </summary>
        public bool RequestSucceeded { get; set; }

        /// <summary>
        /// Textual message associated with the request.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Details related to any error associated with the request.
        /// </summary>
        public RequestErrorType RequestError { get; set; }
    }

    /// <summary>
    /// This is a baseclass for all response objects.  Response objects are used to carry information about a
    /// requested operation back to the caller. 
    /// </summary>
    /// <typeparam name="T">The type in the response</typeparam>
    [Serializable]
    public class Response<T> : Response, IResponse<T>
    {
        /// <summary>
        /// Create an instance.
        /// </summary>
        public Response() : base()
        {
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="requestSucceeded">Indicates the success or failure of the request.</param>
        /// <param name="message">A textual message usually associated with an error.</param>
        /// <param name="result">The object carried in the response</param>
        public Response(bool requestSucceeded, string message, T result) : base(requestSucceeded, message)
        {
            Result = result;
        }

        /// <summary>
        /// The object carried by the response.
        /// </summary>
        public T Result { get; set; }
    }
}
