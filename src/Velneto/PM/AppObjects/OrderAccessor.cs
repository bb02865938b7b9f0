/*
 * Keeps one order business object alive for a session. Init creates it through the BOFactory and
 * records its integer id, and Dispose stamps "sessionendtime", saves it and disposes it. Order,
 * OrderAssetsFolderPath, RefreshOrder and SessionCancelled all read _orderObj, so they depend on
 * Init having succeeded first. For crash recovery, CreateCrashCheckPt binary-serializes the whole
 * object to a file. Only _orderId and the cached assets path survive that, because the other
 * fields are marked NonSerialized. RestoreFromCrashCheckPt then reattaches the session and reloads
 * the order by that id.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// OrderAccessor provides access to order-level data for the duration of the
	/// order. Although implemented as a Service, this object should not be
	/// accessed via the service manager, but rather should only be obtained
	/// from the Session object's BusObject property.
	/// </summary>
	[Serializable()]
	public class OrderAccessor : IOrderAccessor, INeedInit, IDisposable, INotifyOnSessionEnd, ISessionCrashChkptSupport
	{
		/// <summary>
		/// Appended to the checkpoint folder, and FileMode.Create overwrites it, so each checkpoint
		/// replaces the previous file in that folder.
		/// </summary>
		private const string CRASH_CHKPT_FILENAME	= "OrderAccessorCrashChkPtData";

		/// <summary>
		/// Stays -1 until Init reads the new order's id. This field is serialized, so it is what
		/// RestoreFromCrashCheckPt uses to find the order again.
		/// </summary>
		private int _orderId = -1;

		#region Construction and Initialization

		public OrderAccessor()
		{
		}

		public void Dispose()
		{
			if (_orderObj != null)
			{
				// Any failure while stamping or updating is swallowed. The finally still disposes
				// and nulls the object, so a second Dispose call does nothing.
				try
				{
					// Mark the shopping cart "complete"
					((IRow)_orderObj)["sessionendtime"] = DateTime.Now;
					_orderObj.Update(false);
				}
				catch (Exception)
				{
				}
				finally
				{
					_orderObj.Dispose();
					_orderObj = null;
				}
			}
		}
		public void Init(ISession ssn)
		{
			_session = ssn;

			// Create the shopping cart.
			try
			{
				object cfg = null;

				// Virtual so a subclass can supply its own factory. RefreshOrder and
				// RestoreFromCrashCheckPt also obtain their factory through it.
				BOFactory boFactory = CreateBOFactory();   // virtual

				// Create order object
				_orderObj = boFactory.CreateBO("order", out cfg);
				_orderId = (int)_orderObj.Id;
				EventLogger.LogDebug(string.Concat("OrderAccessor:Init - Created new order BO [", _orderObj.IdString, "]"));
			}
			catch (Exception e)
			{
				string eMsg = "Exception caught when creating order BO:" + e.ToString();
				EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, eMsg);
				// After a failure, Order returns null and members that dereference _orderObj throw
				// into their own catch blocks. _orderId may still be -1.
				_orderObj = null;
			}
		}

		protected virtual BOFactory CreateBOFactory()
		{
			BOFactory boFactory = new BOFactory();
			return boFactory;
		}

		#endregion Construction and Initialization

		// Service Exports

		#region Public Properties

		public IBusinessObj Order
		{
			get { return _orderObj; }
		}
		public ISession Session
		{
			get { return _session; }
			set { _session = value; }
		}

		public string OrderAssetsFolderPath
		{
			get
			{
				// Built once and cached. If the build fails the field stays null, so the next get
				// tries again. For order 42 the result is the qualified root followed by
				// "\Order_42".
				if (_orderAssetsFolderPath == null)
				{
					try
					{
						// Path is "{customer-assets-root}\Order_<OrderId>"
						StringBuilder orderAssetsPath = new StringBuilder();
						orderAssetsPath.Append(PathAccessor.Qualify("{customer-assets-root}"));
						orderAssetsPath.Append("\\Order_");
						orderAssetsPath.Append(((int)_orderObj.Id).ToString());

						_orderAssetsFolderPath = orderAssetsPath.ToString();
					}
					catch(Exception exc)
					{
						EventLogger.LogErr("Exception creating path to the order assets folder, exception = " + exc.ToString());
						_orderAssetsFolderPath = null;
					}
				}
				return _orderAssetsFolderPath;
			}
		}

		public virtual bool ShouldStartOrder
		{
			get { return true; }
		}

		public bool RefreshOrder()
		{
			bool success = true;

			try
			{
				// Reloads by the current id and replaces the reference. If _orderObj is null, the
				// exception is caught and false is returned.
				_orderObj = CreateBOFactory().GetBO("Order", _orderObj.Id, true);
			}
			catch (Exception exc)
			{
				success = false;
				EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, string.Format("RefreshOrder: error:{0}", exc.Message));
			}
			return success;
		}

		public virtual void SessionCancelled()
		{
			string orderId = "unknown";

			try
			{
				// Read before the update so the log can name the order. If _orderObj is null, it
				// remains "unknown".
				orderId = _orderObj.IdString;

				((IRow)_orderObj)["status"] = OrderStatus.ORDER_CANCELLED;
				((IRow)_orderObj)["completiontime"] = DateTime.Now;
				_orderObj.Update(false);
			}
			catch (Exception exc)
			{
				EventLogger.LogErr("Exception attempting to set order to Canceleld state. order=" + orderId +  "; exception=" + exc.ToString());
			}
		}

		public virtual void SessionCompleted()
		{
		}

		#endregion Public Properties

		#region Crash CheckPoint Support

        public bool CreateCrashCheckPt(string crashCheckPtDataFolderPath, out string objCheckptDataFilePath)
        {
            bool createSuccessful = true;
            string crashChkptDataFilePath = null;

            try
            {
                // build the crash checkpt data file path
                crashChkptDataFilePath = crashCheckPtDataFolderPath;

                // Adds a separator only when missing, so "C:\chk" and "C:\chk\" both give
                // "C:\chk\OrderAccessorCrashChkPtData".
                if (!crashChkptDataFilePath.EndsWith("\\"))
                    crashChkptDataFilePath += "\\";

                crashChkptDataFilePath += CRASH_CHKPT_FILENAME;

                //create the file
                using (FileStream objFileStrm = new System.IO.FileStream(crashChkptDataFilePath, System.IO.FileMode.Create))
                {
                    // archive this object to the file stream
                    BinaryFormatter objBinFormatter = new BinaryFormatter();
                    // Serializes this object. The NonSerialized fields are left out, so the file
                    // holds the order id and the cached folder path.
                    objBinFormatter.Serialize(objFileStrm, this);
                }
            }
            catch (System.Exception exc)
            {
                EventLogger.LogErr("OrderAccessor.CreateCrashCheckPt to file(\"{0}\") failed with exception: {1}", crashChkptDataFilePath, exc);

                // just in case the file exists but has invalid data..
                FileHelper.DeleteFile(crashChkptDataFilePath, null);
                crashChkptDataFilePath = null;

                createSuccessful = false;
            }

            objCheckptDataFilePath = crashChkptDataFilePath;
            return createSuccessful;
        }

        public bool RestoreFromCrashCheckPt(ISession session)
        {
            // Restore our members
			_session = session;

            try
            {
                // Uses the deserialized _orderId, because _orderObj is null after deserialization.
                _orderObj = CreateBOFactory().GetBO("Order", _orderId, true);
            }
            catch (Exception exc)
            {
                EventLogger.LogErr(string.Format("RestoreFromCrashCheckPt: exception restoring the order object, message: {0}", exc.ToString()));
                _orderObj = null;
            }
            if (_orderObj == null)
                return false;


            return true; // success
        }

		#endregion

		#region members

		/// <summary>
		/// NonSerialized fields come back null after deserialization. RestoreFromCrashCheckPt
		/// reattaches the session and the order, and EventLogger recreates the logger on demand.
		/// </summary>
		[NonSerialized]
		private IBusinessObj _orderObj = null;
		[NonSerialized]
		private ISession _session = null;

		private string _orderAssetsFolderPath;

		
		[NonSerialized]
		protected LoggingHelper _eventLogger = null; 
		
		protected LoggingHelper EventLogger
		{
			get
			{ 
				// Lazy creation is needed because the logger is not serialized and is null on a
				// restored object.
				if (_eventLogger == null)
					_eventLogger = new LoggingHelper("OrderAccessor");
					
				return _eventLogger;
			}
		}  
		#endregion // Members
	}
}
