/*
 * Declares the delegate types and interfaces for progress reporting: a controller raises progress,
 * failure and restart events for a subscriber such as a progress dialog, and answers a kiosk view
 * about what to show. Optional interfaces add firing by percentage with an abort flag,
 * cancellation, document checks, a separate PTP progress event and a network test dialog. Only
 * contracts are declared here, with no behaviour.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.CommonForms
{
	#region PROGRESS: Delegates and event args

	/// <summary>
	/// The first three delegates follow the (controller, args) shape of the IDialogProgress handler
	/// methods.
	/// </summary>
	public delegate void ProgressHandler(object controller, ProgressEventArgs progressInfo);
	public delegate void ProgressFailureHandler(object controller, ProgressFailureArgs failureInfo);
	public delegate void ProgressRestartHandler(object controller, System.EventArgs nullArgs);
	public delegate void PTPProgressHandler(object controller, PTPProgressEventArgs progressInfo);
	/// <summary>
	/// Restart and cancel carry nothing beyond a plain System.EventArgs.
	/// </summary>
	public delegate void ProgressCancelHandler(object controller, System.EventArgs nullArgs);

	#endregion

	public interface IProgressController
	{
		//==========================|
		// Public Events			|
		//==========================|
		#region Events

		event ProgressHandler OnProgress;
		event ProgressFailureHandler OnProgressFailure;
		event ProgressRestartHandler OnProgressRestart;

		#endregion

		//===========================|
		// Public Properties		 |
		//===========================|

		string ProgressContext { get;}

		//===========================|
		// Public Members			 |
		//===========================|
		void DoBegin();
		/// <summary>
		/// bFailure tells the controller whether the run is ending in failure.
		/// </summary>
		void DoEnd(bool bFailure);
		
		//===========================|
		// Kiosk Implementation		 |
		//===========================|

		bool ShowProgressBar();

		bool ShowMessage();

		bool ShowFailure();

		/// <summary>
		/// The view hands its ViewSettings to the controller here; InitializeKioskFormView returns
		/// the ViewChange for the kiosk form.
		/// </summary>
		void SetViewSettings(ViewSettings settings);

		ViewChange InitializeKioskFormView();

	}

	public interface IDialogProgressController : IProgressController
	{
		/// <summary>
		/// Takes a bare int percentage rather than a ProgressEventArgs.
		/// </summary>
		void FireProgress (int  percentDone);
		
		/// <summary>
		/// Read-write, so both the controller and the code holding it can set or clear the abort
		/// flag.
		/// </summary>
		bool ProgressAbort {get; set;} 
	}

	public interface IProgressDocumentController
	{
		bool DocumentForm();
		bool DocumentCompatible();
	}

	public interface IPTPProgressController
	{
		//==========================|
		// Public Events			|
		//==========================|
		#region Events
		event PTPProgressHandler OnPTPProgress;
		#endregion

	}
   
	/// <summary>
	/// IProgressController is listed again though ICancelProgressController already extends it; C#
	/// merges the repeated base, so implementers get one set of its members.
	/// </summary>
	public interface IListenForCancelProgressController : ICancelProgressController, IProgressController
	{
		event ProgressCancelHandler OnProgressCancel;
	}

	/// <summary>
	/// ShowDialog and Update use the signatures that Form already provides, so a Form subclass
	/// satisfies them without extra code.
	/// </summary>
	public interface INetworkTestConnectionDialog
	{
		void SetDialogButtonLabel(String key);
		void SetDialogButtonIcon(String key);
		void Update();
		void SetFulfillServerStatus(bool status);
		void SetFulfillServerData(String data);
		void SetFulfillServerLabel(String key);
		System.Windows.Forms.DialogResult ShowDialog();
	}
}
