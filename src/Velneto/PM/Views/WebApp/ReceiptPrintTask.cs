/*
 * Runs a receipt print job in the background and reports its end through one event. A lazily built
 * receipt printer, bound to the first healthy receipt printer device, is shared by every run on
 * this instance. BeginPrinting subscribes to the printer's progress and error events, creates the
 * receipt from ReceiptData and prints its pages on a thread-pool thread. Error events only record
 * the latest error. The end comes either from a failed create or print step or from a terminal
 * progress event, and a flag lets only the first of these reach subscribers.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.Views.WebApp
{
	public class ReceiptPrintTask
	{
		private ILoggingHelper _log;
		private IReceiptPrinter _receiptPrinter;

		private ILoggingHelper Log
		{
			get
			{
				if (null == _log)
					_log = new RetailPlatform.Logging.LoggingHelper("WebApp.ReceiptPrintTask");
				return _log;
			}
		}

		private IReceiptPrinter Printer
		{
			get
			{
				// Built once per instance, so the device lookup below runs only on this first
				// access; if it finds no healthy device, later accesses return the same printer
				// without one.
				if (null == _receiptPrinter)
				{
					_receiptPrinter = new ReceiptPrinter();
					_receiptPrinter.Language = Cfg.GetString("Localization\\Language", "Current Language");

					try
					{
						IDevice[] devices = DeviceManager.Instance2.GetDevices(typeof(IReceiptPrinterDevice));
						if (null==devices || devices.Length < 1)
						{
							Log.LogWarn("get_Printer - device manager returned no IReceiptPrinterDevice devices.");
							return _receiptPrinter;
						}

						// Takes the first device reporting DeviceHealthy; if that device is not an
						// IReceiptPrinterDevice, the cast gives null and it is handled like having
						// no healthy device.
						IReceiptPrinterDevice deviceToUse = devices.FirstOrDefault(d => d.DeviceHealthy) as IReceiptPrinterDevice;
						if (null == deviceToUse)
						{
							Log.LogWarn("get_Printer - device manager returned {0} IReceiptPrinterDevice devices ({1}), but none of them are healthy.",
								devices.Length, string.Join(", ", devices.Select(d => d.DeviceName).ToList()));
							return _receiptPrinter;
						}

						_receiptPrinter.ReceiptPrinterDevice = deviceToUse;
					}
					catch (Exception ex)
					{
						// The exception is logged and the printer is still returned as built so
						// far.
						Log.LogErr("get_Printer - exception getting a healthy receipt printer device from the device manager.{0}{1}", Environment.NewLine, ex);
					}
				}
				return _receiptPrinter;
			}
		}


		/// <summary>
		/// Reports where a run stopped: the page number is 1-based, and ErrorArgs is null after a
		/// normal or cancelled finish. A failed receipt creation is reported as page 0 of 0.
		/// </summary>
		public class ReceiptPrintEndEventArgs : EventArgs
		{
			public ReceiptPrintEndEventArgs(int currentPageNumber, int totalPagesCount, ReceiptErrorEventArgs errorArgs)
			{
				CurrentPageNumber = currentPageNumber;
				TotalPagesCount = totalPagesCount;
				ErrorArgs = errorArgs;
			}

			public int CurrentPageNumber { get; private set; }
			public int TotalPagesCount { get; private set; }
			public ReceiptErrorEventArgs ErrorArgs { get; private set; }
		}

		public event EventHandler<ReceiptPrintEndEventArgs> ReceiptPrintingEnded;
		void RaiseReceiptPrintingEnded(ReceiptPrintEndEventArgs args)
		{
			Log.LogDebug("RaiseReceiptPrintingEnded - enter.");
			// With no subscribers it returns before setting the flag, so the run's end is simply
			// dropped.
			if (null == ReceiptPrintingEnded)
				return;

			// Only the first end per run reaches subscribers; BeginPrinting clears this flag.
			if (_isEndRaised)
				return;
			_isEndRaised = true;

			// Each handler is called separately and its exceptions are swallowed, so one failing
			// handler can't stop the others or break the thread that raised the event.
			foreach (Delegate invokeMember in ReceiptPrintingEnded.GetInvocationList())
			{
				EventHandler<ReceiptPrintEndEventArgs> handler = (EventHandler<ReceiptPrintEndEventArgs>)invokeMember;
				try
				{
					handler(this, args);
				}
				catch
				{
				}
			}
		}

		bool _isEndRaised;
		/// <summary>
		/// Latest error from either error event, used when a page fails to print; when it is null,
		/// a generic EndError is reported instead.
		/// </summary>
		ReceiptErrorEventArgs _lastErrorArgs;

		/// <summary>
		/// Both pass straight through to Printer, so reading or setting them creates the printer
		/// and looks up its device.
		/// </summary>
		public int CopyCount { get { return Printer.Copies; } set { Printer.Copies = value; } }
		public string LayoutCfgKey { get { return Printer.ReceiptLayoutDataStore; } set { Printer.ReceiptLayoutDataStore = value; } }
		public string ReceiptData { get; set; }

		public void BeginPrinting()
		{
			BeginPrinting(1);
		}

		public void BeginPrinting(int startPageNumber)
		{
			// Reset before queuing so this run can raise its own end event.
			_isEndRaised = false;
			_lastErrorArgs = null;
			// Returns at once; the work below runs on a thread-pool thread, and its outcome is
			// reported only through ReceiptPrintingEnded.
			ThreadPool.QueueUserWorkItem(delegate
			{
				// First set up the pages:
				bool createSucceeded = true;
				try
				{
					// Handlers are attached on each run and detached in Printer_OnReceiptProgress
					// when a terminal copy event arrives.
					Printer.OnReceiptProgress += Printer_OnReceiptProgress;
					Printer.OnReceiptError += Printer_OnReceiptError;
					Printer.ReceiptPrinterDevice.OnReceiptDeviceError += ReceiptPrinterDevice_OnReceiptDeviceError;

					Hashtable receiptData = new Hashtable();
					receiptData["WebAppReceiptData"] = ReceiptData;
					// The receipt text reaches the printer under the single key WebAppReceiptData.
					createSucceeded = Printer.CreateReceipt(receiptData);
				}
				catch (Exception ex)
				{
					Log.LogErr("BeginPrinting - exception creating the reciept." + Environment.NewLine + ex);
					createSucceeded = false;
				}
				if (!createSucceeded)
				{
					RaiseReceiptPrintingEnded(new ReceiptPrintEndEventArgs(0, 0, new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.EndError, null)));
					return;
				}

				// Then print the pages:
				for (int page = startPageNumber - 1; page < Printer.Pages; page++)
				{
					// startPageNumber is 1-based and page is a 0-based index: with startPageNumber
					// 2 and 3 pages, indices 1 and 2 are printed. If every page succeeds, nothing
					// is raised here; the normal end comes from the CopyEnded progress event.
					bool printSucceeded = true;
					try
					{
						printSucceeded = Printer.PrintReceipt(page, 0);
					}
					catch (Exception ex)
					{
						Log.LogErr("BeginPrinting - exception printing the reciept." + Environment.NewLine + ex);
						printSucceeded = false;
					}
					if (!printSucceeded)
					{
						ReceiptErrorEventArgs args = _lastErrorArgs ?? new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.EndError, null);
						// page + 1 turns the index back into a 1-based number, so a failure at
						// index 1 of 3 pages reports page 2 of 3.
						RaiseReceiptPrintingEnded(new ReceiptPrintEndEventArgs(page + 1, Printer.Pages, args));
						return;
					}
				}
			});
		}

		void Printer_OnReceiptProgress(object sender, ReceiptProgressEventArgs e)
		{
			Log.LogDebug("Printer_OnReceiptProgress - event:{0}, {1}/{2}", e.EventType, e.CurrentPage, e.PageCount);
			// Only copy-ended, copy-error and copy-cancelled events finish a run; other progress
			// events are just logged.
			if (e.EventType == ProgressEventType.CopyEnded ||
				e.EventType == ProgressEventType.CopyError ||
				e.EventType == ProgressEventType.CopyCanceled)
			{
				Printer.OnReceiptProgress -= Printer_OnReceiptProgress;
				Printer.OnReceiptError -= Printer_OnReceiptError;
				Printer.ReceiptPrinterDevice.OnReceiptDeviceError -= ReceiptPrinterDevice_OnReceiptDeviceError;

				if (e.EventType == ProgressEventType.CopyEnded ||
					e.EventType == ProgressEventType.CopyCanceled)
				{
					// A cancelled copy is reported like a finished one: all pages, with a null
					// error.
					RaiseReceiptPrintingEnded(new ReceiptPrintEndEventArgs(Printer.Pages, Printer.Pages, null));
					return;
				}
				
				ReceiptErrorEventArgs args = _lastErrorArgs ?? new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.EndError, null);
				// Adds 1 to e.CurrentPage, as BeginPrinting does with its 0-based index.
				RaiseReceiptPrintingEnded(new ReceiptPrintEndEventArgs(e.CurrentPage + 1, e.PageCount, args));
			}
		}

		void Printer_OnReceiptError(object sender, ReceiptErrorEventArgs e)
		{
			Log.LogDebug("Printer_OnReceiptError - status:{0}, text:{1}", e.Status, e.Text);
			// Each error overwrites the previous one, so only the most recent is reported.
			_lastErrorArgs = e;
		}

		void ReceiptPrinterDevice_OnReceiptDeviceError(object sender, ReceiptErrorEventArgs e)
		{
			Log.LogDebug("ReceiptPrinterDevice_OnReceiptDeviceError - status:{0}, text:{1}", e.Status, e.Text);
			_lastErrorArgs = e;
		}
	}
}
