using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Objects;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Upsells;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using VideoSource = Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource;
using MessageWindowType = Velneto.RetailPlatform.Gui.WPF.MessageWindowType;
using System.ComponentModel;
using System.Windows;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.SelectionXL
{
	/// <summary>
	/// Controller portion for screen to select content and add to order.
	/// </summary>
	internal partial class PrintsAndEnlargementsExController : KpkFormController, FormPrintsAndEnlargementsEx.IController, IControllerVideoExtraction, INotifyPropertyChanged
	{
		private static object operationLock = new object();
		private static object modifyLock = new object();

		/// <summary>
		/// Create a folder for the input sources of the current scanner input source collection.
		/// </summary>
		/// <param name="isGroup">Source group the folder belongs to</param>
		private void CreateGroupFolderModelsForScanner(IInputSourceGroup isGroup)
		{
			string collectionName = SessionState["current-input-source-collection"].ToString();
			IInputSourceCollection sourceCollection = _mike.GetInputSourceCollection(collectionName);
			IInputSource[] inputSources = sourceCollection.GetInputSources();

			if (sourceCollection.NumberOfInputSources > 0 && GroupContainsDesiredSources(inputSources.ToList()))
			{
				string folderName = string.Format("Folder_{0}", _groupDictionary[_activeGroupIndex].Count.ToString("000000"));
				SelectionFolderViewModel folder = new SelectionFolderViewModel(inputSources, isGroup, folderName);
				folder.FolderContentsCount = sourceCollection.NumberOfInputSources;
				folder.CanShowVideo = IncludeVideoSource;
				_groupDictionary[_activeGroupIndex].Add(folder);
			}
		}

		/// <summary>
		/// Create folders for the specified group and all of its sub groups.
		/// </summary>
		/// <param name="groupInfo">Group to create folders for</param>
		/// <param name="isGroup">Source group the folders belong to</param>
		protected void CreateGroupFolderModels(IInputSourceGroupInfo groupInfo, IInputSourceGroup isGroup)
		{
			if (groupInfo != null && isGroup != null)
			{
				if (groupInfo.NumberOfInputSources > 0 && GroupContainsDesiredSources(groupInfo.InputSourceList))
				{
					string folderName = string.Format("Folder_{0}", _groupDictionary[_activeGroupIndex].Count.ToString("000000"));
					SelectionFolderViewModel folder = new SelectionFolderViewModel(groupInfo, isGroup, folderName);
					folder.FolderContentsCount = groupInfo.NumberOfInputSources;
					folder.CanShowVideo = IncludeVideoSource;
					_groupDictionary[_activeGroupIndex].Add(folder);
				}

				foreach (IInputSourceGroupInfo subGroup in groupInfo.SubInputSourceGroups)
				{
					CreateGroupFolderModels(subGroup, isGroup);
				}
			}
		}

		/// <summary>
		/// Determine if any of the input sources is one that should be shown.
		/// </summary>
		/// <param name="inputSources">Input sources to check</param>
		/// <returns>True if at least one source should be included</returns>
		protected bool GroupContainsDesiredSources(List<IInputSource> inputSources)
		{
			bool containsDesired = false;

			foreach (IInputSource inputSource in inputSources)
			{
				if (IncludeSource(inputSource.Source))
				{
					containsDesired = true;
					break;
				}
			}

			return containsDesired;
		}

		/// <summary>
		/// Handles progress and completion events of the source grouper.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void isGrouper_InputSourceGroupEvent(object sender, EventArgs e)
		{
			try
			{
				InputSourceGroupEventArgs groupArgs = e as InputSourceGroupEventArgs;
				if (groupArgs == null)
				{
					_logger.LogWarn("Unknown event args received in isGrouper_InputSourceGroupEvent().");
					return;
				}

				if (groupArgs.TypeOfInputSourceGroupEvent == InputSourceGroupEventArgs.InputSourceGroupEventType.Progress)
				{
					ProgressValue = groupArgs.InputSourceGroupingProgress;
				}
				else if (groupArgs.TypeOfInputSourceGroupEvent == InputSourceGroupEventArgs.InputSourceGroupEventType.Complete)
				{
					if (!(sender is IInputSourceGroup))
					{
						_logger.LogWarn("isGrouper_InputSourceGroupEvent: the sender of the event is not an IInputSourceGroup");
					}

					_isGrouper.InputSourceGroupEvent -= isGrouper_InputSourceGroupEvent;
					System.Threading.ThreadPool.QueueUserWorkItem(ProcessGroupComplete, _isGrouper.RootInputSourceGroup);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("HandleGroupEvent caught an exception : " + ex.ToString());
				throw;
			}
		}

		/// <summary>
		/// Creates the folder entries for the completed grouping on the UI thread.
		/// </summary>
		/// <param name="rootInputSourceGroup">Root group of the completed grouping</param>
		private void ProcessGroupComplete(object rootInputSourceGroup)
		{
			IInputSourceGroupInfo rootGroup = rootInputSourceGroup as IInputSourceGroupInfo;
			if (rootGroup == null)
			{
				return;
			}

			WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
			{
				CreateFolderGroupEntry(rootGroup);
			}));
		}

		public string BusyMessage
		{
			get { return _busyMessage; }
			set
			{
				_busyMessage = value;
				RaisePropertyChanged("BusyMessage");
			}
		}

		/// <summary>
		/// Boolean to indicate if the screen is currently busy processing an action
		/// </summary>
		public bool ViewBusy
		{
			get { return _viewBusy; }
			set
			{
				_viewBusy = value;
				RaisePropertyChanged("ViewBusy");
			}
		}

		/// <summary>
		/// Indicates whether the progress bar shows indeterminate progress
		/// </summary>
		public bool IndeterminateProgress
		{
			get { return _indeterminateProgress; }
			set
			{
				_indeterminateProgress = value;
				RaisePropertyChanged("IndeterminateProgress");
			}
		}

		/// <summary>
		/// Progress percentage to display on the progress bar if the current progress is determinate
		/// </summary>
		public int ProgressValue
		{
			get { return _progressValue; }
			set
			{
				_progressValue = value;
				RaisePropertyChanged("ProgressValue");
			}
		}

		/// <summary>
		/// Get (creating if necessary) and return a SessionState object to use to hold local data
		/// </summary>
		protected Hashtable SessionState
		{
			get
			{
				if (_sessionState == null)
				{
					ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);

					_sessionState = (Hashtable)mySession.GetBusinessObject("session-state");
				}

				return _sessionState;
			}
		}

		/// <summary>
		/// Restores the session state object used by this task to the last checkpoint in the app manager's session state 
		/// </summary>
		protected virtual void RestoreSessionCheckpoint()
		{
			SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");		
		}


		/// <summary>
		/// PropertyChange handler
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propName)
		{
			Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
		}

		/// <summary>
		/// Determine appropriate ProductViewModel for the specified ProductInstance
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		private ProductViewModel GetProductViewModelForInstance(IProductInstance instance)
		{
			ProductViewModel vm = null;

			if (_productViewModels == null)
			{
				_productViewModels = new Dictionary<ProductInstanceIdentifier, ProductViewModel>();
			}

			if (_productViewModels.ContainsKey(instance.Identifier))
			{
				vm = _productViewModels[instance.Identifier];
			}
			else
			{
				MoreSizesProductModel Pm = this.ProductSizesList[instance.ProductID];

				vm = new ProductViewModel(this.SequenceIDforInstance(instance), this.ShowPanoramicThumbnails)
				{
					ProductInstance = instance,
					MaxQuantity = Pm.IsPoster ? this.MaximumWidePrintCount : this.MaximumPrintCount
				};

				_productViewModels[instance.Identifier] = vm;
			}

			return vm;
		}
		
		/// <summary>
		/// Determine the Sequence ID for the specified product instance
		/// </summary>
		/// <param name="pi"></param>
		/// <returns></returns>
		private string SequenceIDforInstance(IProductInstance pi)
		{
			string returnValue = "unknown";
			if (pi != null && pi.NumberOfItemsInProduct > 0)
			{
				string fileIdentifier = "unknownfilename";
				IProductItem pitem = pi[0];
				if(pitem.InputSource != null && pitem.InputSource.Source != null)
				{
				    if (!string.IsNullOrEmpty(pitem.InputSource.Source.OriginalFileName))
				    {
				        fileIdentifier = Path.GetFileNameWithoutExtension(pitem.InputSource.Source.OriginalFileName);
				    }
				    else if (pitem.InputSource.Source is IPRImageSource)
				    {
                        fileIdentifier = ((IPRImageSource)pitem.InputSource.Source).TheIIPRImageInfo.IPRid;
				    }
				}
				if (pi[0].InputSource.Source is VideoSource)
				{
					returnValue = fileIdentifier;
				}
				else
				{
					returnValue = string.Format("{0}_{1}", pi.ProductID, fileIdentifier);
				}

                
			}
			return returnValue;
		}
		
		/// <summary>
		/// Append a ProductViewModel corresponding to the specified ProductInstance to the list
		/// </summary>
		/// <param name="prod">ProductInstance to process</param>
		/// <param name="viewModelList">List to which ViewModel will be added</param>
		private void AppendViewModelForProduct(IProductInstance prod, List<object> viewModelList)
		{
			ProductViewModel vm = GetProductViewModelForInstance(prod);
			viewModelList.Add(vm);
		}

		/// <summary>
		/// Append a SelectionVideoViewModel corresponding to the InputSource within the specified ProductInstance to the list
		/// </summary>
		/// <param name="prod">ProductInstance to process</param>
		/// <param name="viewModelList">List to which ViewModel will be added</param>
		private void AppendViewModelForVideoSource(IProductInstance prod, List<object> viewModelList)
		{
			SelectionVideoViewModel vm = new SelectionVideoViewModel(prod[0].InputSource, this.SequenceIDforInstance(prod), new string[] { "product" });
			viewModelList.Add(vm);
		}

        /// <summary>
        /// Event handler for adding a product to the cart via PNEHelper.
        /// </summary>
        /// <param name="prod">The event's arguments.</param>
        /// <param name="index">The index at which the event occurred.</param>
        /// <param name="selectIt">If true, the product will be selected.</param>
		private void PneHelperAddedProduct(IProductInstance prod, int index, bool selectIt)
		{
			ProductViewModel vm = GetProductViewModelForInstance(prod);

			CurrentFolderContents.Insert(index, vm);
			if (FolderContentsCache != null)
			{
				FolderContentsCache.InsertImage(vm, index);
			}

			ModifyProductsInOrderForProduct(vm, _folderContentHelpers[this.CurrentlySelectedFolder], false);

			if (selectIt)
			{
				this.CurrentlySelectedItem = vm;

				ScrollSelectedFolderContentItemIntoView?.Invoke(this, null);
			}

			RefreshCartTotals();

			if (selectIt)
			{
				CheckPrintLimits();
			}
		}
        
        /// <summary>
        /// Event handler for removing a product from the cart via PNEHelper.
        /// </summary>
        /// <param name="prod">The event's arguments.</param>
		/// <param name="index"></param>
		private void PneHelperRemovedProduct(IProductInstance prod, int index)
		{

		}

		#region MountedPanelUpsell
		
		protected virtual bool MountedPanelUpsellAvailable
		{
			get
			{
				bool returnValue = false;
		
				bool previouslyOffered = SessionState.ContainsKey("mounted-panel-upsell-offered");
				var menu = KioskMenuManager.Mgr.MakeMenu(MOUNTED_PANELS_MENU_NAME);
				if (menu != null && menu.Count > 0 && UserModeSettings.IsEnabled("UM_MOUNTED_PHOTO_PANEL_INLINE_UPSELL_ENABLED") && !previouslyOffered)
				{
					//Determine the current destinations and available destinations that match the update product's attributes
					bool isThermalPrinter3x2 = (menu[0]["State\\Destination"] == "BehindTheCounterThermal");
					string productMediaType = menu[0]["State\\media-type"];
					int serviceLevelForMultipanel = MultiPanelHelper.GetServiceLevel();
					_mountedPanelUpsellProductList = new ProductSelectionList();//we have to setup an empty list if we don't pull back any prod 
					if (isThermalPrinter3x2)
					{
						DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(productMediaType, (int)MultiheadHelper.DPSSlot, out _enabledPanelDestinations);
					}
					else
					{
						DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(productMediaType, out _enabledPanelDestinations);
					}

					if (_enabledPanelDestinations != null && _enabledPanelDestinations.Length != 0)
					{
						Hashtable checkDestHash = new Hashtable();
						if (isThermalPrinter3x2)
						{
							checkDestHash.Add(eDestinationProperty.ThermalPrinter3x2, "true");
						}
						checkDestHash.Add(eDestinationProperty.MediaType, productMediaType);
						_mountedPanelUpsellProductList = ProductSupportMgr.Mgr.GetProducts(new string[] { "ProdCat_MountedPhotoPanelUpsellProducts" }, null, null, null, 0 , _enabledPanelDestinations, checkDestHash, null, true, serviceLevelForMultipanel);
					}
					returnValue = (_mountedPanelUpsellProductList != null && _mountedPanelUpsellProductList.Count > 0);
				}

				return returnValue;
			}
		}
		
		/// <summary>
		/// Determine the ProductInstance to offer as an upsell, if such an item exists
		/// </summary>
		/// <returns>ProductInstance to upsell (if found), null if not</returns>
		protected virtual IMultiPanelProductInstance DeterminePanelProductToUpsell(out IProductItem productItemForUpsell)
		{
			IMultiPanelProductInstance returnValue = null; 
			productItemForUpsell = null;

			if (this.ProductsInOrder != null && this.ProductsInOrder.Count > 0)
			{
				List<MountedPhotoPanelProductSize> mountedPanelUpsellProductsSizes = this.GetPanelUpsellProductsSizes();

				for (int i = _mountedPanelUpsellProductList.Count - 1; i >= 0; i--)
				{
					ProductSelectionItem item = _mountedPanelUpsellProductList.Item(i);
					MountedPhotoPanelProductSize matchingProduct = mountedPanelUpsellProductsSizes.FirstOrDefault(p => p.ProductID == item.ProductID);

					if (matchingProduct != null)
					{
						foreach (ProductViewModel pvm in this.ProductsInOrder)
						{
							IProductDefinitionInfo productDefinitionInfo = pvm.ProductInstance as IProductDefinitionInfo;
							if (productDefinitionInfo != null)
							{
								if (productDefinitionInfo.PageHeight.HasValue)
								{
									if (productDefinitionInfo.PageWidth.HasValue)
									{
										if (Math.Max(productDefinitionInfo.PageHeight.Value, productDefinitionInfo.PageWidth.Value) == Math.Max(matchingProduct.Height, matchingProduct.Width))
										{
											if (Math.Min(productDefinitionInfo.PageHeight.Value, productDefinitionInfo.PageWidth.Value) == Math.Min(matchingProduct.Height, matchingProduct.Width))
											{
												//set the product item to get the Image Edits from
												productItemForUpsell = pvm.ProductInstance.GetProductItems()[0];

												//set up a product for display in the page and as a placeholder for the upsell panel
												ProductSelectionList EnabledDestList = new ProductSelectionList();
												EnabledDestList.Add(item);
												ProductSupportMgr.Mgr.PopulateProductDestination(EnabledDestList, _enabledPanelDestinations);
												string MounceMountedPanelUpsellMediaType = DestinationMgr.Mgr.GetPropertyForDestination(item.Destination, "MediaType");
												returnValue = _mike.CreateProduct(item.ProductID, item.Destination, MounceMountedPanelUpsellMediaType, this._applicationName, item.ServiceLevel) as IMultiPanelProductInstance;
												break;
											}
										}
									}
								}
							}
						}
					}
					if (returnValue != null)
					{ //have to break out of the for i loop, then the other for loop will clear out the list and enabled destinations again
						break;
					}
				}
			}
			//We need to clear this out at the end, so clients can come back in and retry the operation again if they need to look for their own content (PNE, send to friends)
			_mountedPanelUpsellProductList.Clear();
			_enabledPanelDestinations = null;

			return returnValue;
		}

		protected virtual List<MountedPhotoPanelProductSize> GetPanelUpsellProductsSizes()
		{
			List<MountedPhotoPanelProductSize> mountedPanelUpsellProductsSizes = new List<MountedPhotoPanelProductSize>();
			using (DLXEntities dlxEntities = new DLXEntities())
			{
				try
				{
					ObjectSet<MultiPanelLayout> panels = dlxEntities.MultiPanelLayouts;

					if (panels != null && panels.Count() > 0)
					{
						foreach (ProductSelectionItem item in _mountedPanelUpsellProductList)
						{
							MultiPanelLayout panelSize = panels.FirstOrDefault(m => m.MultiPanelProductIdentifier == item.ProductID);

							if (panelSize != null)
							{
								MountedPhotoPanelProductSize mountedCheckSizeProduct = new MountedPhotoPanelProductSize();
								mountedCheckSizeProduct.ProductID = item.ProductID;
								mountedCheckSizeProduct.Height = panelSize.PanelPrintHeight;
								mountedCheckSizeProduct.Width = panelSize.PanelPrintWidth;

								mountedPanelUpsellProductsSizes.Add(mountedCheckSizeProduct);
							}
						}
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("Exception caught while updating getting size for multi-panel layouts...exception = {0}", ex);
				}
			}

			return mountedPanelUpsellProductsSizes;
		}
		
		protected void NoThanksMountedPanelUpsell(object o)
		{
			DisplayMountedPanelUpsellPopup();
			MountedPanelUpsellViewModel viewModel = o as MountedPanelUpsellViewModel;
			if (viewModel != null)
			{
				viewModel.MultiPanelProduct.Quantity = 0;
				if (viewModel.MultiPanelProduct != null)
				{
					LogAnalyticsInlineUpsellNoThanks(viewModel.MultiPanelProduct.ProductID);
				}
			}
			_actionHandled = true;
			FinishHandleAction();
		}
		
		protected void AddToCartMountedPanelUpsell(object o)
		{
			DisplayMountedPanelUpsellPopup();
			MountedPanelUpsellViewModel viewModel = o as MountedPanelUpsellViewModel;
			if (viewModel != null)
			{
				//Set the Regions of Interest on the product's input source if present
				Roi regionOfInterest = new Roi(new RectangleF(new PointF((float)viewModel.LayoutRoi.TopLeft.X, (float)viewModel.LayoutRoi.TopLeft.Y), new SizeF((float)viewModel.LayoutRoi.Size.Width, (float)viewModel.LayoutRoi.Size.Height)));
				ProductEdits productEdits = viewModel.MultiPanelProduct.GetProductItems()[0].ItemDataSupplier as ProductEdits;
				viewModel.MultiPanelProduct.MultiPanel.Input = productEdits;
				if (ProductItemEditHelper.IsValidRoi(regionOfInterest))
				{
					viewModel.MultiPanelProduct.MultiPanel.Input.RegionOfInterest = regionOfInterest;
				}

				//Add the product (add to cart)
				viewModel.MultiPanelProduct.Quantity = 1;
				//Set the service level to basic
				viewModel.MultiPanelProduct.SetAttribute("serviceLevel", MultiPanelHelper.GetServiceLevel());
				_mike.AddProduct(viewModel.MultiPanelProduct);

				//Tell the Upsell Manager the Upsell has been accepted here
				UpsellManager.Instance.UpsellAccepted("MountedPhotoPanel", viewModel.MultiPanelProduct.Identifier.InstanceID, viewModel.MultiPanelProduct.ProductID);

				LogAnalyticsInlineUpsellAdd(viewModel.MultiPanelProduct.ProductID);
			}
			_actionHandled = true;
			FinishHandleAction();
		}
		
		private void DisplayMountedPanelUpsellPopup()
		{
			MountedPanelUpsellOpen = !MountedPanelUpsellOpen;
		}
		
		public bool MountedPanelUpsellOpen
		{
			get { return _mountedPanelUpsellOpen; }
			set 
			{
				_mountedPanelUpsellOpen = value;
				if (!value) //Don't Reset Processing/Handled flag when opening the Mounted Panel Upsell since disabled with hashtable flag
				{
					_actionHandled = false;
					_processingMountedPanelUpsell = false;
				}
				else
				{
					SessionState.Add("mounted-panel-upsell-offered", true);
				}
				RaisePropertyChanged("MountedPanelUpsellOpen"); 
			}
		}
		
		public MountedPanelUpsellViewModel MountedPanelUpsell
		{
			get { return _mountedPanelUpsellVM; }
			private set { _mountedPanelUpsellVM = value; RaisePropertyChanged("MountedPanelUpsell"); }
		}

		protected void LogAnalyticsInlineUpsellAdd(string productID)
		{
			if (_analytics != null)
			{
				_analytics.TrackEvent(_applicationName, A_VIEW, A_UPSELL_CATEGORY, A_ADD, productID);
			}
		}

		protected void LogAnalyticsInlineUpsellNoThanks(string productID)
		{
			if (_analytics != null)
			{
				_analytics.TrackEvent(_applicationName, A_VIEW, A_UPSELL_CATEGORY, A_NO_THANKS, productID);
			}
		}

		protected void LogAnalyticsEditPanelOpened(string productID)
		{
			if (_analytics != null)
			{
				_analytics.TrackEvent(_applicationName, A_VIEW, A_EDITPANEL_CATEGORY, A_OPEN, productID);
			}
		}
		#endregion

		#region Private Properties

		protected class MountedPhotoPanelProductSize
		{
			public string ProductID { get; set; }
			public double Height { get; set; }
			public double Width { get; set; }
		}

		private bool PermissionToHandleAction
		{
			get
			{
				lock (_actionHandledLock)
				{
					if (_actionHandled)
						return false;

					_actionHandled = true;
					return true;
				}
			}
		}

		/// <summary>
		/// Set the appropriate session state object to indicate that the Change Image input must be used vs. the
		/// capture flow.
		/// </summary>
		private void SetPNEChangeInputFlag()
		{
			SessionState["PNEChangeInputFlag"] = "true";

			if (State.Contains("scan_new_document_done"))
			{
				State.Remove("scan_new_document_done");
			}
			if (!State.Contains("scan_new_document"))
			{
				State["scan_new_document"] = true;
			}
		}

		/// <summary>
		///  Displays Media Surface Restriction message prior to adding the selected item
		/// </summary>
		private bool ShouldSkipDueToMediaSurfaceRestriction(string prodID)
		{
			bool rc = false;

			// If media surface restriction and prodID is of type that forces glossy
			if (MediaSurfaceHelper.IsForceGlossyForProduct(prodID) && IsAskPrintFinish() && !AlreadyOfferedMediaSurfaceRestriction())
			{
				// Display Prompt: 
				// "Your media surface setting requires the purchase of glossy prints. Are you sure you want to continue?"
				// Yes -> go on(true)
				// No -> go back(false)

                MessageBoxModel pModel = new MessageBoxModel();
				String keyText = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(prodID));
				pModel.ContentText = MediaSupport.Instance.GetTextStringSubst("PrintsAndEnlargements.ProductForcesGlossyWarning", keyText);
				pModel.Type = MessageWindowType.YesNo;
				pModel.OkText = "Common.Yes";
				pModel.CancelText = "Common.No";

				pModel.OkCommand = new RpDelegateCommand(
							(o) =>
							{
								rc = false;
							}, 
							(o) =>
							{
								return true;
							});
				pModel.CancelCommand = new RpDelegateCommand(
							(o) =>
							{
								rc = true;
							}, 
							(o) =>
							{
								return true;
							});

				pModel.AutoDismissSeconds = 20;

                if (ShowMessageBox != null)
                    ShowMessageBox(pModel);

                if (pModel.AutoDismissed)
                {
                    rc = true;
                }
			}

			return rc;
		}

		/// <summary>
		/// Determines if the media surface restriction has been offered too many times 
		/// in the same transaction.  If so, we'll stop annoying the customer.
		/// </summary>
		/// <returns></returns>
		private bool AlreadyOfferedMediaSurfaceRestriction()
		{
			bool rc = false;

			if (SessionState.ContainsKey(MSR_SessionName))
			{
				int count = (int)SessionState[MSR_SessionName];
				if (count >= 3)
				{
					rc = true;
				}
				else
				{
					SessionState[MSR_SessionName] = count + 1;
				}
			}
			else
			{
				SessionState.Add(MSR_SessionName, 1);
			}

			return rc;
		}

		/// <summary>
		/// Checks if the current LabOptionPrintFinish, ThermalPrintFinish configuration of type asking 
		/// print surface glossy forces glossy print surface without asking  
		/// </summary>
		/// <returns></returns>
		private bool IsAskPrintFinish()
		{
			bool rc = false;

			if (MediaTypeValue.Contains("lab"))
			{
				rc = (LabSettings.Instance.LabOptionPrintFinish == ("AskCustomer"));
			}
			else if (MediaTypeValue.Contains("thermal"))
			{
				rc = (ThermalSettings.Instance.PrintFinish == ("AskCustomer"));
			}

			return rc;
		}
		/// <summary>
		/// Displays the kiosk message with image
		/// </summary>
		/// <param name="model">Message box model to display</param>
		protected void DisplayMessageImageBox(KioskMessageImageBoxModel model)
		{
            if (ShowMessageImageBox != null)
                ShowMessageImageBox(model);
		}

		#endregion
		private bool IsDIYPhotoMagnet()
		{
			if (CurrentlySelectedProduct != null && CurrentlySelectedProduct.Quantity > 0)
			{
				_isDIYProduct = CurrentlySelectedProduct.ProductInstance.ProductID.Contains("4x6_DIYPhotoMagnet");
			}
			else
			{
				_isDIYProduct = false;
				if(ProductsInOrder != null)
				{
					foreach (ProductViewModel pvm in ProductsInOrder)
					{
						try
						{
							_isDIYProduct = _isDIYProduct || (pvm.ProductInstance.ProductID.Contains("4x6_DIYPhotoMagnet") && pvm.Quantity > 0);
						}
						catch (Exception ex)
						{
							_logger.LogWarn("A problem was encountered while determining if product ID contained 4x6_DIYPhotoMagnet" +
										    ". Stack Trace: " + ex.StackTrace);
						}
					}
				}
			}

			return _isDIYProduct;
		}

		private PriceBandNotificationAction CheckForPriceBandsNotification()
		{
			string priceBandMessage;

			var _printsAndEnlargementsInCart = GetPrintsAndEnlargementsInCart();
			if ((_printsAndEnlargementsInCart.Count > 0)
				&& PriceBandsHelper.Instance.CheckOrderProductsForPriceBandsNotification(_printsAndEnlargementsInCart, out priceBandMessage)
				&& !string.IsNullOrEmpty(priceBandMessage))
			{
				KioskMessageWindowXL priceBandWindow = new KioskMessageWindowXL()
				{
					LabelDatabaseKeys = "PriceLevelNotification.AddMore,PriceLevelNotification.NoThanks",
					ButtonDatabaseKeys = "btnAddMore,btnNoThanks",
					MessageText = priceBandMessage,
					MessageFontKey = "DIALOGBODY2",
					HasPrimaryButton = false,
					AutoDismissSeconds = 60,
					AutoDismissButtonIndex = 1					

				};
				priceBandWindow.ShowDialog();
				if (priceBandWindow.ButtonPressed == 0)
				{
					return PriceBandNotificationAction.AddMore;
				}
			}

			return PriceBandNotificationAction.NoThanks;
		}

		private List<PricingLineItem> GetPrintsAndEnlargementsInCart()
		{
			var _printsAndEnlargementsInCart = new List<PricingLineItem>();
			List<string> _productsList = ProductSizesList?.Keys.ToList();

			// only add non-zero items...
			if (_productsList != null && _productsList.Count > 0)
			{
				for (int i = 0; i < this.MyPricingHelper.Count; i++)
				{
					PricingLineItem line = this.MyPricingHelper[i];
					if (line.type == PricingLineItem.LineType.LINE_TYPE_PHOTO_SIZE
						&& line.quantity > 0
						&& !string.IsNullOrEmpty(line.identifier)
						&& _productsList.Contains(line.identifier))
					{
						if (Cfg.GetBool(PRICING_PRIVATE_CONFIG_KEY, GROUP_TIERED_PRICING, false))
						{
							line.quantity = GetGroupedQuantity(line.priceableItemId);
						}

						_printsAndEnlargementsInCart.Add(line);
					}
				}
			}

			if (_printsAndEnlargementsInCart.Count > 1)
				_printsAndEnlargementsInCart.Sort((a, b) => a.identifier.CompareTo(b.identifier));

			return _printsAndEnlargementsInCart;
		}

		private int GetGroupedQuantity(string priceableItemID)
		{
			int qty = 0;

			for (int i = 0; i < this.MyPricingHelper.Count; i++)
			{
				PricingLineItem line = this.MyPricingHelper[i];
				if (line.type == PricingLineItem.LineType.LINE_TYPE_PHOTO_SIZE
					&& !string.IsNullOrEmpty(line.priceableItemId)
					&& line.priceableItemId == priceableItemID)
				{
					qty += line.quantity;
				}
			}

			return qty;
		}
	}
}
