using System;
using System.Threading;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface IInterProcessTrigger
	{
		#region Public Properties for Configuration

		/// <summary>
		/// Turns on and off the flag to discard our own triggers, if our own 
		/// fire event sent it out and we detect it, we should not update the matrix
		/// </summary>
		bool IgnoreMyOwnTrigger{ get; set; }

		/// <summary>
		/// Affects the creation of the trigger thread
		/// Set to true or false, IT ONLY WORKS ON START, so set it before calling Start.
		/// Thread.IsBackground is set to true or false as requested.
		/// </summary>
		bool TriggerThreadIsBackground{ get; set; }

		#endregion

		#region Public readonly status properties

		/// <summary>
		/// Check if this instance has started it's thread, and one or more instances have registered with the
		/// explicit client handler
		/// </summary>
		Boolean IsStarted{ get; }

		#endregion

		#region Public Generic Interface Methods

		/// <summary>
		/// 1 Call Start, to make it start your thread and register your client handler, to start listening for trigger events,
		/// and to receive QueueTimer events on a fixed interval
		/// </summary>
		/// Parameter: TriggerHandler clientHandler
		/// <returns></returns>
		bool Start( InterProcessTrigger.TriggerHandler clientHandler );

		/// <summary>
		/// Call Stop to make it stop both the thread, and the client handler
		/// You cannot call stop without calling Start first.
		/// </summary>
		/// <returns></returns>
		bool Stop();

		#endregion

		#region Special Methods

		void SendTrigger();

		#endregion
	}
}
