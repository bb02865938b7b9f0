/*
 * Drives the import-queue details view for one order. The constructor resolves a numeric language
 * code and loads a translation table. EnteringForm records which active order to show and how many
 * images to allow. HookedUp starts a background thread that looks up that order in the crib
 * monitor and raises five events in turn with vendor, consumer, product, error and image data.
 * Unhook ends that thread. The getters return null when data is missing or a lookup throws, so any
 * event may carry null.
 */
using System;
using System.Collections;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.OrderManagementSupport;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Net2RetailSettingsHelper;



namespace Velneto.PM.Views.OrderManagement
{
    public class FormOmImportQueueDetailsController
        : KioskFormController, FormOmImportQueueDetails.IController
    {

        /// <summary>
        /// Failures here are logged and never thrown, so construction always completes; Localize
        /// later depends on both the language code and the table set up here.
        /// </summary>
        public FormOmImportQueueDetailsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOmImportQueueDetailsController");

            //Get the language to use in the Localization Table
            try
            {
                // The configured language name is matched case-insensitively against the value
                // names under SystemLanguages, and the integer stored for the matching name
                // becomes the code.
                string strLanguage = Cfg.GetString(LanguageKeyName, CurrentLanguageValueName, "English - US");

                if (Cfg.KeyExists(SystemLanguages) == true)
                {
                    string[] valueNames = Cfg.GetValueNames(SystemLanguages);
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        if (String.Compare(valueNames[i], strLanguage, true) == 0)
                        {
                            _nCurrentLanguageCode = Cfg.GetInt(SystemLanguages, valueNames[i]);
                            // The first match wins; later value names with the same text are not
                            // read.
                            break;
                        }
                    }

                    if (_nCurrentLanguageCode <= 0)
                    {
                        _logger.LogWarn("Could not find a mapping in \"{0}\" for Language=\"{1}\".", SystemLanguages, strLanguage);
                    }
                }
                else
                {
                    _logger.LogWarn("Configuration Key \"{0}\" does not exist", SystemLanguages);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception while getting the current language code.", ex.ToString());
            }
            // Catches every route to a non-positive code: the initial -1, a missing key, no
            // matching name, a zero or negative configured value, or the exception above.
            if (_nCurrentLanguageCode <= 0)
            {
                _logger.LogInfo("Couldn't determine current country code.  Using \"English-US\".");
                _nCurrentLanguageCode = 7;            //Default To English - US
            }

            //Get Translation Table to translate Order States to localized language
            try
            {
                _boFactory = new BOFactory();
                // Localize filters this collection with GetRows; a null table, from a failed cast
                // or the catch below, makes Localize return keys unchanged.
                _translationTable = _boFactory.GetBONoRows("TranslationCollection") as IRowCollectionBase;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception when getting the TranslationCollection: {0}", ex.ToString());
                _translationTable = null;
            }

		}


        /// <summary>
        /// Must run before HookedUp, because the worker thread reads _orderIndx and _maxImgs, which
        /// stay 0 until set here; the cast throws unless the CURRENT-ORDERINDX state entry holds a
        /// boxed int.
        /// </summary>
        public virtual void EnteringForm(int maxImages)
        {

            _orderIndx = (int)this.State["CURRENT-ORDERINDX"];
            _maxImgs = maxImages;

        }



        /// <summary>
        /// Raised on the worker thread, in the order vendor, consumer, product, error, images, so
        /// handlers run off the UI thread.
        /// </summary>
        public virtual event FormOmImportQueueDetails.UpdateInfoEventHandler VendorInformationIsReady;
        public virtual event FormOmImportQueueDetails.UpdateInfoEventHandler ConsumerInformationIsReady;
        public virtual event FormOmImportQueueDetails.UpdateProductInfoEventHandler ProductInformationIsReady;
        public virtual event FormOmImportQueueDetails.UpdateInfoEventHandler ErrorInformationIsReady;
        public virtual event FormOmImportQueueDetails.UpdateImageFilesEventHandler ImageFilesAreReady;




        /// <summary>
        /// Results arrive only through the events above, not as a return value.
        /// </summary>
        public virtual void HookedUp()
        {
            this.StartOrderMonitorThread();
        }


        /// <summary>
        /// Blocks for up to five seconds while the worker finishes, then aborts it.
        /// </summary>
        public virtual void Unhook()
        {
            this.EndOrderMonitorThread();

        }


		protected override string ActionNavigateValue
		{
			get
			{
                return "TODO: action nav value";
			}
		}

		public override void HandleAction()
		{
			base.HandleAction();

		}

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }

        /// <summary>
        /// Keeps at most _maxImages names; if more are given it takes the first _maxImages-1 and
        /// the final one. Example: 5 files with a limit of 3 gives files 0, 1 and 4.
        /// </summary>
        private void ChooseImageFiles(string[] imgFiles)
        {
            if (imgFiles.Length <= this._maxImages)
            {
                this._imageFileNameList = imgFiles;
            }
            else
            {
                this._imageFileNameList = new string[_maxImages];
                for (int i = 0; i < this._maxImages-1; ++i)
                {
                    this._imageFileNameList[i] = imgFiles[i];
                }
                this._imageFileNameList[this._maxImages-1] = imgFiles[imgFiles.Length-1];    //last one
            }
        }

        /// <summary>
        /// Joins ImagePath and each non-empty FileList entry with a backslash, e.g. img and a.jpg
        /// give img\a.jpg. Returns null when there is no order, no file, no path, no usable name,
        /// or an exception.
        /// </summary>
        private string[] GetListOfFiles()
        {
            try
            {
                if (null == _orderInfo || 1 > _orderInfo.FileList.Count)
                    return null;

                string[] list = new string[_orderInfo.FileList.Count];
                string path = _orderInfo.ImagePath;
                if (null == path || 1 > path.Length)
                    return null;


                int ndx = 0;
                string fn = null;

                //put path on the front of each file name and put in list
                for (int i = 0; i < _orderInfo.FileList.Count; ++i)
                {
                    fn = _orderInfo.FileList[i].ToString();
                    if (null != fn && 1 <= fn.Length)
                    {
                        list[ndx] = path + @"\" + fn;
                        ++ndx;
                    }
                }

                if (0 == ndx)
                    return null;
                else
                    return list;
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormOmImportQueueDetailsController::GetListOfFiles() - Exception={0}", ex.ToString());
                return null;
            }
        }


        /// <summary>
        /// Joins customer ID, first name, last name and day phone, skipping null or empty ones,
        /// with a comma before each field after the ID. Example: ID A1, no first name, last name
        /// Lee, phone 555 gives A1,Lee,555. Throws if _orderInfo is null; GetConsumerInfo catches
        /// that.
        /// </summary>
        private string AssembleConsumerInfo()
        {
            StringBuilder sb = new StringBuilder();
            if ((null != _orderInfo.CustomerID) && (0 < _orderInfo.CustomerID.Length))
                sb.Append(_orderInfo.CustomerID);

            if ((null != _orderInfo.CustomerFirstName) && (0 < _orderInfo.CustomerFirstName.Length))
            {
                sb.Append(",");
                sb.Append(_orderInfo.CustomerFirstName);
            }

            if ((null != _orderInfo.CustomerLastName) && (0 < _orderInfo.CustomerLastName.Length))
            {
                sb.Append(",");
                sb.Append(_orderInfo.CustomerLastName);
            }

            if ((null != _orderInfo.CustomerDayPhone) && (0 < _orderInfo.CustomerDayPhone.Length))
            {
                sb.Append(",");
                sb.Append(_orderInfo.CustomerDayPhone);
            }

            if (0 < sb.Length)
                return sb.ToString();
            return "";

        }


        /// <summary>
        /// Ends any earlier worker first, so this method never leaves two running; the apartment
        /// state is set before Start, as the thread API requires.
        /// </summary>
        private void StartOrderMonitorThread()
        {
            this.EndOrderMonitorThread();

            _orderMonitorThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.GetOrderMonitor));
            _orderMonitorThread.Name = "FormOmImportQueueDetailsCtrl Get OM Thread";
            _orderMonitorThread.IsBackground = true; // Since this is an ongoing thread, we don't want to prevent app shutdown on this...
            _orderMonitorThread.ApartmentState = System.Threading.ApartmentState.STA;
            _orderMonitorThread.Priority = System.Threading.ThreadPriority.BelowNormal; // don't interfere with main application priority
            _orderMonitorThread.Start();
            return;

        }



        /// <summary>
        /// Fetches the shared OmCribMonitor and the order at _orderIndx, then builds and raises
        /// each piece in turn. An exception from the lookup, or one a getter does not catch itself,
        /// stops the sequence without logging, so later events are never raised. The finally clears
        /// _orderMonitorThread so EndOrderMonitorThread skips a finished worker.
        /// </summary>
        private void GetOrderMonitor()
        {
            try
            {
                _omOrderMonitor = OmCribMonitor.Instance;
                _orderInfo = this._omOrderMonitor.ActiveOrders[_orderIndx];


                _logger.LogInfo("FormOmImportQueueDetailsController::GetOrderMonitor() - The Order Monitor has successfully been created.");

                //Get The Vendor Information and raise its event...
                this.RaiseVendorInformationIsReady(GetVendorInfo());


                //Get The Consumer Information and raise its event...
                this.RaiseConsumerInformationIsReady(GetConsumerInfo());


                //Get The Product Information and raise its event...
                this.RaiseProductInformationIsReady(GetProductInfo());


                //Get The Error Information and raise its event...
                this.RaiseErrorInformationIsReady(GetErrorInfo());


                //Get The Image File Information and raise its event...
                this.RaiseImageFilesAreReady(GetImageFiles(this._maxImgs));


                _logger.LogInfo("FormOmImportQueueDetailsController::GetOrderMonitor() - The raising of events has successfully completed.");


                return;

            }
            catch (System.Threading.ThreadAbortException) // Not a legit exception, but we seem to be getting it...
            {
                // Cancels the abort issued by EndOrderMonitorThread so the thread leaves through
                // the normal return instead of the exception being re-raised at the end of the
                // catch.
                System.Threading.Thread.ResetAbort();
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                this._orderMonitorThread = null;
            }

        }


        /// <summary>
        /// Clears the field before joining, so a second call finds nothing to stop. The please-wait
        /// dialog stays up during the join; a thread still alive after 5000 ms is aborted and lands
        /// in the ThreadAbortException handler in GetOrderMonitor.
        /// </summary>
        private void EndOrderMonitorThread()
        {
            if (null != _orderMonitorThread)
            {
                System.Threading.Thread tempHild = _orderMonitorThread;
                _orderMonitorThread = null;

                try
                {
                    this.MyPleaseWaitDialog = "Dialog.PleaseWait";
                    tempHild.Join(5000);
                    if ((null != tempHild) && (tempHild.IsAlive))
                        tempHild.Abort();

                    this.MyPleaseWaitDialog = null;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormOmImportQueueDetailsController::EndOrderMonitorThread() - Exception thrown stopping thread. Exception: " + ex.ToString());
                }
            }

        }


        /// <summary>
        /// Each Raise helper invokes its event only when it has subscribers, since invoking a null
        /// delegate would throw.
        /// </summary>
        private void RaiseVendorInformationIsReady(string info)
        {
            if (null != this.VendorInformationIsReady)
                this.VendorInformationIsReady.Invoke(info);
        }


        private void RaiseConsumerInformationIsReady(string info)
        {
            if (null != this.ConsumerInformationIsReady)
                this.ConsumerInformationIsReady.Invoke(info);
        }


        private void RaiseProductInformationIsReady(string[] info)
        {
            if (null != this.ProductInformationIsReady)
                this.ProductInformationIsReady.Invoke(info);
        }


        private void RaiseErrorInformationIsReady(string info)
        {
            if (null != this.ErrorInformationIsReady)
                this.ErrorInformationIsReady.Invoke(info);
        }


        private void RaiseImageFilesAreReady(string[] images)
        {
            if (null != this.ImageFilesAreReady)
                this.ImageFilesAreReady.Invoke(images);
        }

        

        /// <summary>
        /// A non-null value creates and shows a PleaseWaitDialog labelled with that text, calling
        /// Update before the caller blocks in Join; null hides, disposes and clears any existing
        /// dialog, and does nothing when none exists.
        /// </summary>
        private string MyPleaseWaitDialog
        {
            set
            {
                if (null == value)
                {
                    if (null != _pleaseWaitBox)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.OurDefaultFontControl);
                    _pleaseWaitBox.Visible = true;
                    _pleaseWaitBox.Update();
                }
            }
        }


        
        private string GetVendorInfo()
        {
            try
            {
                return _orderInfo.VendorOrderNumber;
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormOmImportQueueDetailsController::GetVendorInfo() - Exception={0}", ex.ToString());
                return null;
            }
        }



        private string GetConsumerInfo()
        {
            try
            {
                return AssembleConsumerInfo();
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormOmImportQueueDetailsController::GetConsumerInfo() - Exception={0}", ex.ToString());
                return null;
            }
        }


        /// <summary>
        /// Builds one line per ProductTable entry: quantity, " - ", then the text MediaSupport
        /// returns for the key, e.g. 2 and a key whose text is Prints give "2 - Prints". With
        /// finishing instructions enabled, a product's instruction lines follow it, then a
        /// single-space separator line. Lines follow Hashtable enumeration order, not insertion
        /// order. Returns null on an empty table or any exception, including a value that is not a
        /// boxed int.
        /// </summary>
        private string[] GetProductInfo()
        {
            try
            {

                System.Collections.ArrayList prodInfos = new ArrayList();
                Hashtable temp = _orderInfo.ProductTable;
                if ((temp == null) || (temp.Count < 1))
                {
                    _logger.LogErr("FormOmImportQueueDetailsController::GetProductInfo() - Problem getting ProductTable.");
                    return null;
                }


                IDictionaryEnumerator e = temp.GetEnumerator();
                StringBuilder sb = new StringBuilder();

                int maxItems = temp.Count;
                int itemCount = 1; //item # in order

                while (e.MoveNext())
                {
                    sb.Append((int)e.Value);    //qty
                    sb.Append(" - ");

                    sb.Append(Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString((string)e.Key)); //description
                    prodInfos.Add(sb.ToString());
                    sb.Clear();

                    //add our extra instructions (i.e. single lines, etc)
                    if (Net2RetailSettingsHelper.DisplayFinishingInstructions == true)
                    {
                        ArrayList Instructions = N2RFinishingInstructions((string)e.Key);         //key = PLU
                        if (Instructions.Count > 0)
                        {
                            for (int i = 0; i < Instructions.Count; ++i)
                            {
                                prodInfos.Add(Instructions[i]);            //strings with translation applied already
                            }
                            prodInfos.Add(" ");
                        }
                    }

                    itemCount++;
                }

                if (0 == prodInfos.Count)
                {
                    _logger.LogErr("FormOmImportQueueDetailsController::GetProductInfo() - Empty Enumerator.");
                    return null;
                }

                string[] prodinfos = new string[prodInfos.Count];
                for (int i = 0; i < prodInfos.Count; ++i)
                    prodinfos[i] = (string)prodInfos[i];



                return prodinfos;
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormOmImportQueueDetailsController::GetProductInfo() - Exception={0}", ex.ToString());
                return null;
            }


        }


        /// <summary>
        /// Returns the localized error text only for an order flagged in error and an empty string
        /// otherwise; null means the lookup threw, so callers can tell no error from a failure.
        /// </summary>
        private string GetErrorInfo()
        {

            try
            {
                if (this._orderInfo.IsOrderInError)
                {
                    string ret = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(this._orderInfo.ErrorMessage);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormOmImportQueueDetailsController::GetErrorInfo() - Exception={0}", ex.ToString());
                return null;
            }
            return "";
        }




        private string[] GetImageFiles(int maxImgs)
        {
            this._maxImages = maxImgs;

            string[] list = this.GetListOfFiles();
            if (null == list)
                return null;

            ChooseImageFiles(list);
            return _imageFileNameList;
        }


        /// <summary>
        /// Finds the map row for this product with originator Net2Retail and contentType null or 0,
        /// and from the first match's IncomingProductAttributesCollection emits "  name : value"
        /// for each attribute flagged IncludeFinishingInstructions, both parts localized. Returns
        /// an empty list when no row matches; exceptions propagate to GetProductInfo, whose catch
        /// discards the whole product list.
        /// </summary>
        private ArrayList N2RFinishingInstructions(string productID)
        {

            ArrayList instructions = new ArrayList();

            string Origin = "Net2Retail";
            IRowCollectionBase incomingProductMapCollection = _boFactory.GetBO("IncomingProductMapCollection") as IRowCollectionBase;
            StringBuilder filterIPMC = new StringBuilder(
                "productIdentifier = '".Length + productID.Length +
                "' AND originator = '".Length + Origin.Length +
                "' AND ((contentType IS NULL) OR (contentType = 0))".Length);
            filterIPMC.Append("productIdentifier = '");
            // Doubling single quotes keeps the ID inside the quoted literal, e.g. AB'C becomes
            // AB''C.
            filterIPMC.Append(productID.Replace("'", "''"));
            filterIPMC.Append("' AND originator = '");
            filterIPMC.Append(Origin);
            filterIPMC.Append("' AND ((contentType IS NULL) OR (contentType = 0))");

            IRow[] rowsIPMC = incomingProductMapCollection.GetRows(true, filterIPMC.ToString());

            if (rowsIPMC.Length != 0)
            {
                IRowCollectionWithMandatoryFields incomingProductAttributesCollection = rowsIPMC[0].GetChild("IncomingProductAttributesCollection") as IRowCollectionWithMandatoryFields;
                IRow[] rowsIPAC = incomingProductAttributesCollection.GetRows(true);

                string name = null;
                string value = null;

                for (int i = 0; i < rowsIPAC.Length; i++)
                {
                    if ((bool)rowsIPAC[i]["IncludeFinishingInstructions"])
                    {
                        name = Localize(rowsIPAC[i]["name"] as string);
                        value = Localize(rowsIPAC[i]["value"] as string);

                        instructions.Add("  " + name + " : " + value);
                    }
                }
            }

            return instructions;


        }

        /// <summary>
        /// Looks up Net2Retail_ plus key for the current language. Example: key Matte with code 7
        /// builds filter='Net2Retail' AND lookupKey='Net2Retail_Matte' AND LanguageCode='7'.
        /// Returns the key itself when it is null or empty, the table is missing, no row matches or
        /// the first row's text is empty; with several matches the first is used and a warning
        /// logged.
        /// </summary>
        private string Localize(string key)
        {
            _logger.LogDebug("Localize({0}) called", key);

            if ((key == null) || (key.Length == 0) || (_translationTable == null))
            {
                return key;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("filter='Net2Retail' AND lookupKey='Net2Retail_");			// Built-in
            sb.Append(key.Replace("'", "''"));
            sb.Append("' AND LanguageCode='");										// Get from User
            sb.Append(_nCurrentLanguageCode);
            sb.Append("'");

            IRow[] rows = _translationTable.GetRows(true, sb.ToString());

            if (rows.Length > 1)
            {
                _logger.LogWarn("Multiple translation entries exist (filter = \"{0}\")", sb.ToString());
            }

            if ((rows.Length == 0) || ((((string)(rows[0]["text"])).Length == 0)))
            {
                _logger.LogInfo("No localized value available (key = \"{0}\", filter = \"{1}\")", key, sb.ToString());
                return key;	    // No data available in localized table, echo back Key value
            }

            _logger.LogDebug("Localize({0}): {1}", key, (string)rows[0]["text"]);
            return (string)rows[0]["text"];
        }



        //Vars

        private const string SystemLanguages = "Net2RetailStatic\\TranslationLanguageIdMap\\SystemLanguages";
        private const string LanguageKeyName = "Localization\\Language";
        private const string CurrentLanguageValueName = "Current Language";
        /// <summary>
        /// -1 marks unresolved; by the end of the constructor it is always positive.
        /// </summary>
        private int _nCurrentLanguageCode = -1;

        private string[] _imageFileNameList = null;
        /// <summary>
        /// Copy of the limit made by GetImageFiles for ChooseImageFiles; _maxImgs below is the
        /// value EnteringForm received.
        /// </summary>
        private int _maxImages = 0;
        private int _orderIndx = 0;
        private OmCribInfo _orderInfo = null;
        /// <summary>
        /// Set by StartOrderMonitorThread and cleared by both EndOrderMonitorThread and the
        /// worker's finally.
        /// </summary>
        private System.Threading.Thread _orderMonitorThread = null;
        private int _maxImgs = 0;

        private IBOFactory _boFactory = null;
        /// <summary>
        /// Null makes Localize return keys unchanged.
        /// </summary>
        private IRowCollectionBase _translationTable = null;

        private Velneto.PM.OrderManagementSupport.OmCribMonitor _omOrderMonitor = null;
        private LoggingHelper _logger = null;
        private PleaseWaitDialog _pleaseWaitBox = null;
    }

}
