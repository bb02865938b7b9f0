/*
 * Event argument types for the web app views. Each one keeps the values passed to its constructor
 * in read-only properties. They cover card payment and SDK responses with a redirect URL, file
 * upload results, upload progress, browser navigation and initialization.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.WebApp;
using Velneto.RetailPlatform.Gui.Web;

namespace Velneto.PM.Views.WebApp
{
    public class CardPaymentEventArgs : EventArgs
    {
        public CardPaymentEventArgs(ApiResponse response, string redirectUrl)
        {
            Response = response;
            RedirectURL = redirectUrl;
        }

        public ApiResponse Response { get; private set; }
        public string RedirectURL { get; private set; }
    }

    public class FilesUploadedEventArgs : EventArgs
    {
        /// <summary>
        /// The lists are stored by reference, so any later change the caller makes to them shows
        /// through FileNames and Responses. Nothing checks that the two lists have matching length
        /// or order.
        /// </summary>
        public FilesUploadedEventArgs(List<string> fileNames, List<ApiResponse> responses, string redirectUrl)
		{
			FileNames = fileNames;
			Responses = responses;
			RedirectURL = redirectUrl;
		}

		public List<String> FileNames { get; private set; }
		public List<ApiResponse> Responses { get; private set; }
		public string RedirectURL { get; private set; }
    }


    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int numberCompleted, int numberTotal, bool isSuccess, string fileName)
		{
			NumberCompleted = numberCompleted;
			NumberTotal = numberTotal;
			IsSuccess = isSuccess;
			FileName = fileName;
		}

		public int NumberCompleted { get; private set; }
		public int NumberTotal { get; private set; }
		public bool IsSuccess { get; private set; }
		public string FileName { get; private set; }
    }

	public class BrowserNavigationEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are stored as given, and null is not rejected.
		/// </summary>
		public BrowserNavigationEventArgs(WebControlEventArgs args, NavigationState navState)
		{
			WebArgs = args;
			NavState = navState;
		}

		public WebControlEventArgs WebArgs { get; private set; }
		public NavigationState NavState { get; private set; }
	}

	public class SdkResponseEventArgs : EventArgs
	{
		/// <summary>
		/// Keeps the whole ApiResponseEventArgs, whereas CardPaymentEventArgs carries only an
		/// ApiResponse.
		/// </summary>
		public SdkResponseEventArgs(ApiResponseEventArgs responseArgs, string redirectUrl)
		{
			ResponseArgs = responseArgs;
			RedirectURL = redirectUrl;
		}

		public ApiResponseEventArgs ResponseArgs { get; private set; }
		public string RedirectURL { get; private set; }
	}

	public class InitializeEventArgs : EventArgs
	{
		/// <summary>
		/// This two-argument form always sets IsNewSession to false; use the three-argument
		/// constructor to mark a new session.
		/// </summary>
		public InitializeEventArgs(InitializationState status, string startUrl)
		{
			Status = status;
			StartURL = startUrl;
			IsNewSession = false;
		}

		public InitializeEventArgs(InitializationState status, string startUrl, bool isNewSession)
		{
			Status = status;
			StartURL = startUrl;
			IsNewSession = isNewSession;
		}

		public bool IsNewSession { get; private set; }
		public InitializationState Status { get; private set; }
		public string StartURL { get; private set; }
	}

}
