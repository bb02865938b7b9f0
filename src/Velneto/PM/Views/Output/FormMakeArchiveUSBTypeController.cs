using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System;
using System.Collections;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Output 
{
	/// <summary>
	/// Controller for
	/// <see cref="FormMakeArchiveUSBType"/>.
	/// </summary>
	public class FormMakeArchiveUSBTypeController : KioskFormController, FormMakeArchiveUSBType.IController
	{
        private LoggingHelper _logger;
		private string _defaultProductID;
		private string _applicationName;
		private string _archiveUSBName;
		private string _inputSourceCollectionName;
		MIKE _mike = null;

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="FormMakeArchiveUSBTypeController"/> class.
        /// </summary>
        /// <param name="navigator">
        /// The navigator to use to navigate to other forms in the process.
        /// </param>
        /// <exception cref="ArgumentException">
        /// When navigator is <see langword="null"/>.
        /// </exception>
		public FormMakeArchiveUSBTypeController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormMakeArchiveUSBTypeController");
		}

		#region IController implementation

		/// <summary>
		/// This method is called when the view enters.
		/// </summary>
		public virtual void EnteringForm()
		{
			ISession ses = SessionManager.Instance.GetTaskSession(this.State.TaskId);
			_mike = ses.GetBusinessObject("mike") as MIKE;
			_defaultProductID = this.State["default-product"].ToString();
			_applicationName = this.State["application-name"].ToString();
			_archiveUSBName = this.State["archive-usb-product"].ToString();
			Hashtable session = ses.GetBusinessObject("session-state") as Hashtable;
			if (session.Contains("archive-input-source-collection"))
				_inputSourceCollectionName = session["archive-input-source-collection"].ToString();
			else
				_inputSourceCollectionName = session["current-input-source-collection"].ToString();
		}

		public virtual ViewChange ShouldShowForm()
		{
			ViewChange res = ViewChange.None;
			ISession ses = SessionManager.Instance.GetTaskSession(this.State.TaskId);
			MIKE mike = ses.GetBusinessObject("mike") as MIKE;
			string[] sources = mike.EnumInputSourceCollections();
			if (sources.Length > 1)
			{
				res = ViewChange.Forward;
				ArchiveMovieFiles();
			}
			return res;
		}

		public virtual void ArchiveMovieFiles()
		{
			//Archive only the movies
			this.HandleAction();
		}

		public virtual void ArchiveAllFiles()
		{
			//Makes a USB from all the files that where in the backup
			IProductInstance[] instances = _mike.GetProducts(_defaultProductID, _applicationName);
			IProductItem[] archiveProductItems = _mike.GetItems(_inputSourceCollectionName, _archiveUSBName, _applicationName);
			if (archiveProductItems == null || archiveProductItems.Length==0)
			{
				//Well this should actually never happen since we are proccessing a orignal backup folder
				//but well, this is in place just in case.
				//First we need to find the destination for the product.
				string destination = null;
				string[] availableDestinations = null;
				string mediaType = this.State["media-type"].ToString();
				bool useBTCThermal = false;
				try
				{
					string passdest = (string)this.State["Destination"];
					if (passdest.Equals("BehindTheCounterThermal"))
					{
						useBTCThermal = true;
					}
				}
				catch {}
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(this._archiveUSBName, mediaType,useBTCThermal, out availableDestinations);
				if (availableDestinations!=null && availableDestinations.Length > 0)
				{
					destination = availableDestinations[0];
				}
				_mike.InputTypesFilter = InputSourceFilter.Images | InputSourceFilter.Supplemental | InputSourceFilter.Movies;
				IInputSource[] sources = _mike.GetSources(_inputSourceCollectionName);
				archiveProductItems = new IProductItem[sources.Length];
				for (int ii = 0; ii < sources.Length; ii++)
				{
					//Create a new product item with the below callcode for all the input sources
					IProductItem item = _mike.CreateItem((IProductItem)null, sources[ii], _archiveUSBName, destination, _applicationName, null);
					archiveProductItems[ii] = item;
				}
			}
			IUSBProductInstance usbInstance = instances[0] as IUSBProductInstance;
			for (int ii = 0; ii < archiveProductItems.Length; ii++)
			{
				//We want to try to add everything, until there is either no more space, or no more inputs
				if (usbInstance.CanItemBeAdded(archiveProductItems[ii]) != CanItemBeAddedToUSBResult.OK)
				{
					break;
				}
				else
				{
					instances[0].AddProductItem(archiveProductItems[ii]);
				}
			}
			//Go with normal flow
			this.HandleAction();
		}

		public override void HandlePrevious()
		{
			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			return base.HandleStartOver ();
		}

		public override void HandleTimeout()
		{
			base.HandleTimeout ();
		}

		#endregion
	}
}
