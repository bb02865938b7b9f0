namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// Defines what a web application sdk event handler should do.
    /// </summary>
    public interface IWebAppSdkEventHandler
    {
        /// <summary>
        /// Occurs when [configuration uploaded].
        /// </summary>
        event EventHandler<ApiResponseEventArgs> ConfigurationUploaded;

        /// <summary>
        /// Occurs when [do get files].
        /// </summary>
        event EventHandler<ApiNavigationEventArgs> DoGetFiles;

        /// <summary>
        /// Occurs when [file upload progress].
        /// </summary>
        event EventHandler<ApiResponseProgressEventArgs> FileUploadProgress;

        /// <summary>
        /// Occurs when [do card payment].
        /// </summary>
        event EventHandler<ApiNavigationEventArgs> DoCardPayment;

        /// <summary>
        /// Occurs when [do print receipt].
        /// </summary>
        event EventHandler<ApiNavigationEventArgs> DoPrintReceipt;

        /// <summary>
        /// Occurs when doing order information.
        /// </summary>
        event EventHandler<ApiNavigationEventArgs> DoOrderInformation;

        /// <summary>
        /// Occurs when [session ended].
        /// </summary>
        event EventHandler<ApiNavigationEventArgs> SessionEnded;

        /// <summary>
        /// Uploads the files.
        /// </summary>
        /// <param name="args">The <see cref="ApiNavigationEventArgs" /> instance containing the event data.</param>
        /// <param name="fileNames">The file names to upload.</param>
        /// <returns>The list of <see cref="ApiResponse"/>.</returns>
        [Obsolete("Replaced with the use of IUploadItems.")]
        List<ApiResponse> UploadFiles(ApiNavigationEventArgs args, List<string> fileNames);

        /// <summary>
        /// Uploads the files.
        /// </summary>
        /// <param name="args">The API navigation args.</param>
        /// <param name="items">The file items to upload.</param>
        /// <returns>The list of API responses.</returns>
        List<ApiResponse> UploadFiles(ApiNavigationEventArgs args, List<IUploadFileItem> items);

        /// <summary>
        /// Stops the upload files.
        /// </summary>
        void StopUploadFiles();

        /// <summary>
        /// Gets the card payment data.
        /// </summary>
        /// <param name="args">The <see cref="ApiNavigationEventArgs" /> instance containing the event data.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse GetCardPaymentData(ApiNavigationEventArgs args);

        /// <summary>
        /// Gets the receipt data.
        /// </summary>
        /// <param name="args">The <see cref="ApiNavigationEventArgs" /> instance containing the event data.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse GetReceiptData(ApiNavigationEventArgs args);

        /// <summary>
        /// Receipts the printing ended.
        /// </summary>
        /// <param name="args">The <see cref="ApiNavigationEventArgs" /> instance containing the event data.</param>
        /// <param name="result">The result.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse ReceiptPrintingEnded(ApiNavigationEventArgs args, string result);

        /// <summary>
        /// Does the order information.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <param name="response">The response.</param>
        /// <param name="additionalUrlParameters">The additional url parameters.</param>
        /// <returns>The order information.</returns>
        bool PutOrderInformation(ApiNavigationEventArgs args, out ApiResponse response, out NameValueCollection additionalUrlParameters);
    }
}
