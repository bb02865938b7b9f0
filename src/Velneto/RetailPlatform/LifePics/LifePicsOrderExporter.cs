/*
 * Exports LifePics orders on a background thread and reports progress to event subscribers. Both
 * ExportOrder overloads get a LifePicsOrder, either directly or by reading it from the persistent
 * data store, and start a thread. That thread takes a lock, stores the order in the shared field
 * m_order and runs the processing. Processing announces the start, then, unless simulation mode is
 * on, refreshes the product map and runs the session steps (begin, customer number, uploads,
 * submit, end), each retried with a delay. An exception that escapes processing is reported to
 * subscribers as an ERROR status instead of leaving the thread.
 */
using System;
using System.Threading;
using System.Collections.Specialized;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.PersistentDataStructures;

namespace Velneto.RetailPlatform.LifePics
{
	public class LifePicsOrderExporter : IOrderExporter
	{
		/// <summary>
		/// Both progress flags are returned unchanged by SupportedFeatures.
		/// </summary>
		private const ExportOrderSupportedFeatures SUPPORTED_FEATURES = ExportOrderSupportedFeatures.HasExportOrderWithProgress | ExportOrderSupportedFeatures.HasExportOrderWithProgressAsync;
		/// <summary>
		/// Backing field for ExportOrderStatusChange; ProcessOrder reads it directly, and all
		/// threads share it.
		/// </summary>
		private ExportStatusHandler ExportStatusHandlerDelegate;
		LifePicsDealerProductListIF m_productListIF;
		LifePicsOrder m_order;
		/// <summary>
		/// Serializes processing so one export thread cannot overwrite m_order while another is
		/// still using it; threads queue on this lock in no set order.
		/// </summary>
		private readonly object m_orderLock = new object();

        public event ExportStatusHandler ExportOrderStatusChange  
		{
			add
			{
				// Lock-free add: combine with the current delegate, and install the result only if
				// the field still holds that delegate; otherwise loop with the fresh value so a
				// concurrent add or remove is not lost.
				ExportStatusHandler oldHandler;
				ExportStatusHandler newHandler;
				do
				{
					oldHandler = ExportStatusHandlerDelegate;
					newHandler = (ExportStatusHandler) Delegate.Combine(oldHandler, value);
				}
				while (oldHandler != System.Threading.Interlocked.CompareExchange<ExportStatusHandler>(ref ExportStatusHandlerDelegate, newHandler, oldHandler));
			}
			remove
			{
				ExportStatusHandler oldHandler;
				ExportStatusHandler newHandler;
				do
				{
					oldHandler = ExportStatusHandlerDelegate;
					// Delegate.Remove yields null once the last handler is gone, so the null
					// checks in ProcessOrder then skip all notifications.
					newHandler = (ExportStatusHandler) Delegate.Remove(oldHandler, value);
				}
				while (oldHandler != System.Threading.Interlocked.CompareExchange<ExportStatusHandler>(ref ExportStatusHandlerDelegate, newHandler, oldHandler));
			}
		}

		public LifePicsOrderExporter()
		{
			m_productListIF = new LifePicsDealerProductListIF();
		}
		public void ExportOrder(IOrderToExport order)
		{
			Logger.S_LogInfo("ExportOrder(" + order.VelnetoExportOrderId + ")", true);
			
			// The cast runs on the caller's thread, so a non-LifePics order throws here; later
			// failures go to subscribers as ERROR events, not to the caller.
			LifePicsOrder lifePicsOrder = (LifePicsOrder)order;

			ThreadStart threadStart = delegate() { ProcessOrderLocked(lifePicsOrder); };
			Thread thread = new Thread(threadStart);
			// Returns at once; nothing waits for the export to finish.
			thread.Start();
		}
		public void ExportOrder(object persistentOrderHandle)
		{
			// The handle is cast to string for the log, so a non-string handle throws before the
			// store is read.
			Logger.S_LogInfo("ExportOrder(" + (string)persistentOrderHandle + ")", true);

			IPersistentDataStore persistentDataStore = PersistentDataStoreFactory.Instance;
			IOrderToExport order = (IOrderToExport)persistentDataStore.ReadFromStore(persistentOrderHandle);

			LifePicsOrder lifePicsOrder = (LifePicsOrder)order;

			ThreadStart threadStart = delegate() { ProcessOrderLocked(lifePicsOrder); };
			Thread thread = new Thread(threadStart);
			thread.Start();
		}

		public ExportOrderStatus GetOrderStatus(string velnetoExportOrderId)
		{
			// Not yet needed/implemented
			throw new Exception("IOrderExporter.GetOrderStatus is not yet supported!");
		}
		public ExportOrderSupportedFeatures SupportedFeatures
		{
			get { return SUPPORTED_FEATURES; }
		}

		private void ProcessOrder()
		{
			// The count is the total number of attempts per step: with 3, the third failure brings
			// xretryCount to 0 and rethrows; with 0 or less, the first failure rethrows.
			int retryCount = LifePicsConfigData.ExportOrderRetryCount;
			int xretryCount;
			int delayMilliseconds = LifePicsConfigData.DelayInSecondsBeforeRetry * 1000;

			// Report IN PROGRESS.
			HybridDictionary EventArgs = new HybridDictionary();
			// Each handler is invoked on its own from the invocation list, so one that throws is
			// logged without stopping the rest; handlers run synchronously on the export thread.
			if (ExportStatusHandlerDelegate != null)
			{
				object[] invokeParam;
				Delegate[] delegateList;

				object[] iap1 = { m_order.VelnetoExportOrderId, ExportOrderStatus.START_BEING_PROCESSED, null };
				invokeParam = iap1;
				delegateList = ExportStatusHandlerDelegate.GetInvocationList();

				foreach (Delegate del in delegateList)
				{
					try
					{
						del.DynamicInvoke(invokeParam);
					}
					catch (Exception e)
					{
						Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", e));
					}
				}

				// This dictionary instance is passed again at the end with Progress overwritten to
				// 100u, so a subscriber holding the reference sees the change.
				EventArgs.Add("Progress", 0);
				object[] iap = { m_order.VelnetoExportOrderId, ExportOrderStatus.ORDER_SUBMITTED, EventArgs };
				invokeParam = iap;
				delegateList = ExportStatusHandlerDelegate.GetInvocationList();

				foreach (Delegate del in delegateList)
				{
					try
					{
						del.DynamicInvoke(invokeParam);
					}
					catch (Exception e)
					{
						Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", e));
					}
				}
			}

			// Simulation mode skips every remote call and goes straight to the success
			// notifications.
			if (!LifePicsConfigData.SimulationMode)
			{
				xretryCount = retryCount;
				while (true)
				{
					try
					{
						m_productListIF.UpdateProductMap();
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							// The exception leaves ProcessOrder and reaches ProcessOrderShell,
							// which reports ERROR; no later step runs.
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}
				// Built after the product map update so the order interface works with the
				// refreshed map.
				LifePicsWebOrderIF orderIF = new LifePicsWebOrderIF(m_productListIF);

				xretryCount = retryCount;
				while (true)
				{
					try
					{
						orderIF.BeginTheSession();
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}

				xretryCount = retryCount;
				while (true)
				{
					try
					{
						orderIF.GetCustomerNumber();
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}

				xretryCount = retryCount;
				while (true)
				{
					try
					{
						// A retry restarts from the first file of the first product, so files
						// uploaded before the failure are uploaded again.
						foreach (LifePicsProduct product in m_order.ProductIEnumerable)
						{
							for (int n = 0; n < product.UploadFilePaths.Length; n++)
							{
								orderIF.UploadFile(product.UploadFilePaths[n]);
							}
						}
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}

				xretryCount = retryCount;
				while (true)
				{
					try
					{
						orderIF.SubmitOrder(m_order);
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}

				xretryCount = retryCount;
				while (true)
				{
					try
					{
						orderIF.EndSession();
					}
					catch (Exception e)
					{
						Logger.S_LogException(e);
						xretryCount--;
						if (xretryCount <= 0)
						{
							throw e;
						}
						else
						{
							System.Threading.Thread.Sleep(delayMilliseconds);
							continue;
						}
					}
					break;
				}
			}

			if (ExportStatusHandlerDelegate != null)
			{
				object[] invokeParam;
				Delegate[] delegateList;

				EventArgs["Progress"] = 100u;
				object[] iap1 = { m_order.VelnetoExportOrderId, ExportOrderStatus.ORDER_SUBMITTED, EventArgs };
				invokeParam = iap1;
				delegateList = ExportStatusHandlerDelegate.GetInvocationList();

				foreach (Delegate del in delegateList)
				{
					try
					{
						del.DynamicInvoke(invokeParam);
					}
					catch (Exception e)
					{
						Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", e));
					}
				}

				// The simulated delay sits inside the subscriber check, so it only happens when
				// someone is listening.
				if (LifePicsConfigData.SimulationMode)
				{
					// Simulate longer up load time, for eventual real-world scenario
					System.Threading.Thread.Sleep(LifePicsConfigData.SimulationDelayInSeconds * 1000);
				}

				// BEHOLD!  SUCCESS!
				object[] iap2 = { m_order.VelnetoExportOrderId, ExportOrderStatus.EXPORTED_TO_SPOKE, null };
				// Success is reported in three steps: ORDER_SUBMITTED at 100, then
				// EXPORTED_TO_SPOKE, then COMPLETED.
				invokeParam = iap2;
				delegateList = ExportStatusHandlerDelegate.GetInvocationList();

				foreach (Delegate del in delegateList)
				{
					try
					{
						del.DynamicInvoke(invokeParam);
					}
					catch (Exception e)
					{
						Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", e));
					}
				}

				object[] iap3 = { m_order.VelnetoExportOrderId, ExportOrderStatus.COMPLETED, null };
				invokeParam = iap3;
				delegateList = ExportStatusHandlerDelegate.GetInvocationList();

				foreach (Delegate del in delegateList)
				{
					try
					{
						del.DynamicInvoke(invokeParam);
					}
					catch (Exception e)
					{
						Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", e));
					}
				}
			}
		}

		private void ProcessOrderLocked(LifePicsOrder order)
		{
			lock (m_orderLock)
			{
				// Set under the lock because ProcessOrder and the error path read the order from
				// this field rather than from a parameter.
				m_order = order;
				ProcessOrderShell();
			}
		}

		private void ProcessOrderShell()
		{
			try
			{
				ProcessOrder();
			}
			catch (Exception e)
			{
				// Without subscribers the exception is neither logged here nor rethrown, so the
				// thread ends quietly.
				if (ExportStatusHandlerDelegate != null)
				{
					HybridDictionary EventArgs = new HybridDictionary();

					// An EIAException is passed on as it is; any other exception is wrapped as
					// EIAError.Failure with the original kept as the inner exception.
					if (e as EIAException != null)
						EventArgs.Add("EIAException", (EIAException)e);
					else
					{
						e = new EIAException(EIAError.Failure, "Fatal Error on ExportOrder!", e);
						EventArgs.Add("EIAException", (EIAException)e);
					}

					Logger.S_LogException(e);
					object[] invokeParam = { m_order.VelnetoExportOrderId, ExportOrderStatus.ERROR, EventArgs };
					Delegate[] delegateList = ExportStatusHandlerDelegate.GetInvocationList();

					foreach (Delegate del in delegateList)
					{
						try
						{
							del.DynamicInvoke(invokeParam);
						}
						catch (Exception t)
						{
							Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", t));
						}
					}
				}
			}
		}
	}
}
