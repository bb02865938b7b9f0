/*
 * Represents one print task for a single product of an order. The constructor checks and stores
 * the task's data. DoTheJob loads the order and finds the product. If the job is Queued, it prints
 * the copies still owed and records Succeeded or Failed. If the job is Cancelled, it reports the
 * cancellation for that product. Either way, it then hands itself back to the host worker.
 */
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using System;

namespace RpDocumentPrintWorker
{
	public class DocPrintJob : IDocPrintJob
	{
		public DocPrintJob(RpDocumentPrintWorker hostWorker,
			IPrintDocument docPrintObj, int nOrderID, int nProdID, string taskName, int nPriority, string docFilename)
		{
			// Status stays None until JobQueue.AddJob sets it to Queued, and DoTheJob prints only
			// from Queued.
			this.Status = JobStatus.None;

			if (docPrintObj == null)
			{
				throw new ArgumentNullException("docPrintObj");
			}
			if (string.IsNullOrEmpty(docFilename))
			{
				throw new ArgumentNullException("docFilename");
			}
			this.HostWorker = hostWorker;

			this.DocumentPrintObject = docPrintObj;
			this.OrderId = nOrderID;
			this.ProductId = nProdID;
			this.TaskName = taskName;
			this.Priority = nPriority;

			this.DocFilename = docFilename;
		}

		private string DocFilename { get; set; }

		public RpDocumentPrintWorker HostWorker { get; private set; }

		public IPrintDocument DocumentPrintObject { get; private set; }

		public int OrderId { get; private set; }

		public int ProductId { get; private set; }

		public int Priority { get; set; }

		public string TaskName { get; private set; }

		public JobStatus Status { get; set; }

		public JobStatus DoTheJob()
		{
			using (IRpBOOrderHelper orderHelper = new RpBOOrderHelper())
			{
				// The order is loaded before the status test, so the product row is available to
				// the cancel branch too.
				orderHelper.Init(this.OrderId);
				IRow product = orderHelper.ProductColl.FindProduct(this.ProductId);
				// Any other status (None, Started, Succeeded, Failed) skips both branches but
				// still reaches the host update below.
				if (Status == JobStatus.Queued)
				{
					Status = JobStatus.Started;
					try
					{
						string printerGroupName = (string)product["fulfilledproductidentifier"];
						string printerName = (string)product["fulfilleddestination"];
						int totalCopiesRequested = (int)product["numberofcopies"];
						int totalCopiesPrinted = (int)product["numberfulfilled"];
						// Only the shortfall is printed: 5 requested with 2 already fulfilled
						// gives 3 copies. A column of the wrong type makes the cast throw, which
						// the catch records as Failed.
						int nCopies = totalCopiesRequested - totalCopiesPrinted;

						DocumentPrintObject.PrintDocument(product, DocFilename, printerGroupName, printerName, nCopies, TaskName);

						Status = JobStatus.Succeeded;
					}
					catch (Exception e)
					{
						Log.LogErr("PrintDocument(orderId={0}, productId{1}, exception while printing document, \"{2}\" => {3}",
							OrderId, ProductId, DocFilename, e.ToString());
						Status = JobStatus.Failed;
					}
				}
				else if (Status == JobStatus.Cancelled)
				{
					// send status to EPX informing it that this product has been cancelled
					DocumentPrintObject.UpdateProductStatus(product, CompletionStatus.CANCELED);
				}

				// Runs whatever branch was taken, so the host always sees the status left by this
				// call.
				HostWorker.UpdateTaskStatus(this);
			}

			return Status;
		}

		private void DoTheRender()
		{
			Status = JobStatus.Started;

			try
			{
				Status = JobStatus.Succeeded;
			}
			catch (Exception e)
			{
				Log.LogErr("VideoJob.DoTheRender() for orderId={0}, productId={1}, exception => {2}", OrderId, ProductId, e.ToString());
				Status = JobStatus.Failed;
			}
		}

		private ILoggingHelper mLog;
		/// <summary>
		/// Creates the logger on first use and reuses it afterwards.
		/// </summary>
		private ILoggingHelper Log
		{
			get
			{
				if (mLog != null)
				{
					return mLog;
				}
				mLog = new LoggingHelper("RpDocumentPrintWorker");
				return mLog;
			}
		}
	}
}
