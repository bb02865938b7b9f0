namespace Velneto.PM.Views.Preview {
    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.GreetingCard;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    
    internal class FormGreetingCardReviewController: KioskFormController, FormGreetingCardReview.IController {
        #region Member Fields
        
        private const int ExpectedPages = 4;

        /// <summary>
        /// The maximum render size (width or height) we will request in the render request for the card faces.
        /// </summary>
        /// <remarks>
        /// Using a bigger number does not affect quality, it just slows down
        /// the rendering (beyond about 150-200px, should see no visual difference
        /// anyway, only affects printing).
        /// </remarks>
        private const int MaxRenderSize = 700;

        /// <summary>
        /// Name used for rendering requests and logging.
        /// </summary>
        private const string RenderQuestionName = "FormGreetingCardReviewController";
        
        /// <summary>
        /// Name in State collection of value that indicates not to re-initialize the quantity again, if it is
        /// already set appropriately (not on every entry to form, but the entry into the task is a different
        /// story...).
        /// </summary>
        private const string DontSetQuantityMarker = "MyGreetingReview.DonSetQuantity";

        /// <summary>
        /// The global logging helper object. Only one instance ever created, so no need for locking.
        /// </summary>
        private LoggingHelper _loggingHelper;

        /// <summary>
        /// The business object for providing pricing info.
        /// </summary>
        private PricingHelper _pricingHelper;

        /// <summary>
        /// The MIKE object for accessing cart.
        /// </summary>
        private MIKE _mike;

        /// <summary>
        /// The MyGreetings product instance.
        /// </summary>
        private MultiPageProductInstance _productInstance;

        /// <summary>
        /// The flag to indicate whether we should force even quantities of cards for a 2-faced, flat duplexed card.
        /// </summary>
        private bool _forceEvenQuantityForFlatDuplex;

        /// <summary>
        /// The flag to indicate whether we have a 2-faced, flat duplexed card.
        /// </summary>
        private bool _isFlatDuplex;

        /// <summary>
        /// The flag to indicate whether we have a 4x8 Thermal duplexed card.
        /// </summary>
        private bool _is4x8Thermal;

        /// <summary>
        /// Greeting Card Face (part)
        /// </summary>
        private IGreetingCardFace _greetingCardFace = null;

        private IGreetingCardProductInstance _gcpi;

        /// <summary>
        /// Card Greeting business object (Common)
        /// </summary>
        private GreetingCard _greetingCard = null;


        private int _numFaces;

        /// <summary>
        /// indicates if we are antiquate of creative greeting case based on 
        /// current product instance
        /// </summary>
        private bool _isGCPI;

        /// <summary>
        /// Cached amount the quantity is incremented and decremented by.
        /// </summary>
        private int? _copiesIncrement;

        /// <summary>
        /// Cached minimum quantity.
        /// </summary>
        private int? _minimumQuantity;

        /// <summary>
        /// Cached maximum quantity.
        /// </summary>
        private int? _maximunQuantity;
        #endregion Member Fields


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FormGreetingCardReviewController"/> class.
        /// </summary>
        /// <param name="navigator">The <see cref="Navigator"/> that owns this <see cref="FormGreetingCardReviewController"/>.</param>
        public FormGreetingCardReviewController(Navigator navigator): base(navigator) {
        }

        #endregion Constructors

        #region Operations

        /// <summary>
        /// Called by the <see cref="Navigator"/> when this is entering the new dialog.
        /// </summary>
        public virtual void EnteringForm() {
            DisposeBitmapsInUse();
       
            InitializeProduct();
                   
            if (Is4x8Thermal()) {
                this._is4x8Thermal = true;
            } else if (this._numFaces == 2) {
                this._isFlatDuplex = true;
            } else {
                this._isFlatDuplex = false;
            }

            if (GreetingCardsSettings.ForceEvenQuantitiesEnabled) {
                this._forceEvenQuantityForFlatDuplex = true;
            } else {
                this._forceEvenQuantityForFlatDuplex = false;
            }

            
            InitializeQuantity();
            BeginRenderCardFaces();
            
            this.RaiseRefreshFields();
        }

        /// <summary>
        /// Called by the <see cref="Navigator"/> when this is leaving the new dialog.
        /// </summary>
        public virtual void LeavingForm() {
            CancelOutstandingRenderRequests();
            DisposeBitmapsInUse();
            
            this.ProductInstance = null;  //important to ensure we don't retain a pointer to MIKE Product Instance
        }

        #region IFormGreetingReview Operations
        public void InitializeProduct() {
            _numFaces = 0;
            // new code to handle folded greeting cards
            if(State.Contains("CreativeGreetingsProductContentInfo")) {
                this.GreetingCardProductInstance = null;
                _isGCPI = true;
                _numFaces = ((SpecialtyProduct)this.GreetingCardProductInstance.GreetingCard).NumberOfParts;
                return;
            }

            this.ProductInstance = null;
            _isGCPI = false;
            _numFaces = this.ProductInstance.NumberofPagesInProduct;
        }
        /// <summary>
        /// Gets a value indicating whether the quantity can be incremented.
        /// </summary>
        /// <value>
        /// True when the <see cref="CardsOrdered"/> property's value is less than the 
        /// number of prints left allowed by the hardware.
        /// </value>
        public virtual bool CanIncrementQuantity {
            get {
                bool result = this.CardsOrdered + this.CopiesIncrement <= this.MaximumQuantity;
                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the quantity can be decremented.
        /// </summary>
        /// <value>
        /// True when the <see cref="CardsOrdered"/> property's value is greater
        /// than the <see cref="MinimumQuantity"/> property.
        /// </value>
        public virtual bool CanDecrementQuantity {
            get {
                bool result = this.CardsOrdered > this.MinimumQuantity;
                return result;
            }
        }
        
        /// <summary>
        /// Increments the number printed up to <see cref="MaximumQuantity"/>.
        /// </summary>
        public virtual void IncrementQuantity() {
            if (this.CardsOrdered < this.MaximumQuantity) {
                int count = this.CardsOrdered + this.CopiesIncrement;
                if (count > this.MaximumQuantity) {
                    count = this.MaximumQuantity;
                }

                this.CardsOrdered = count;
            }
        }

        /// <summary>
        /// Decrements the number printed down to <see cref="MinimumQuantity"/>.
        /// </summary>
        public virtual void DecrementQuantity() {
            if (this.CardsOrdered > this.MinimumQuantity) {
                int count = this.CardsOrdered - this.CopiesIncrement;
                if (count < this.MinimumQuantity) {
                    count = this.MinimumQuantity;
                }

                this.CardsOrdered = count;
            }
        }

        /// <summary>
        /// Sets the number printed.
        /// </summary>
        /// <param name="number">An integer value.
        ///   <para>A negative value indicates the quantity should be 'reset' (that is, remove State items).</para>
        ///   <para>Between 0 and the <see cref="MinimumQuantity"/> will be constrained to the minimum quantity.</para>
        ///   <para>Greater than the <see cref="MaximumQuantity"/> will be constrained to the maximum quantity.</para>
        /// </param>
        public virtual void SetCardsOrdered(int number) {
            if (number < 0) {
                // "Reset" the quantity
                this.CardsOrdered = 0;
                this._isFlatDuplex = false;
                this._is4x8Thermal = false;
                this._copiesIncrement = null;
                this._minimumQuantity = null;
                this._maximunQuantity = null;
                State.Remove(DontSetQuantityMarker);
            } else {
                // DeterminePrintsOrdered() might return something outside our 'bounds' (for x2005 we
                // were getting regularly quantity of 1000, for instance, where maximum quantity was
                // that set in config as 99, since we were paper constrained).

                if (number < this.MinimumQuantity) {
                    number = this.MinimumQuantity;
                }

                if (number > this.MaximumQuantity) {
                    this.RaiseMaximumQuantityExceeded(number, this.MaximumQuantity);
                    number = this.MaximumQuantity;
                }

                this.CardsOrdered = number;
            }
        }

        /// <summary>
        /// Gets or sets the number copies for this product.
        /// </summary>
        public virtual int CardsOrdered {
            get {
                int number = 0;

                if (_isGCPI) {
                    number = this.GreetingCardProductInstance.Quantity;
                } else {
                    number = this.ProductInstance.Quantity;
                }

                return number;
            }
            private set {
                if (_isGCPI) {
                    this.GreetingCardProductInstance.Quantity = value;
                } else {
                    this.ProductInstance.Quantity = value;
                }

                this.RaiseRefreshFields();
            }
        }

        /// <summary>
        /// Gets the number prints ordered including prints in this editor and all other prints not
        /// in this editor.
        /// </summary>
        public virtual int PrintsOrdered {
            get {
                this.PricingHelper.Refresh();
                int count = this.PricingHelper.PrintsOrdered(false);
                return count;
            }
        }

        /// <summary>
        /// Gets the number of card faces for this product.
        /// </summary>
        public int CardFaces {
            get {
                return _numFaces;
            }
        }

        /// <summary>
        /// Gets the formatted order total.
        /// </summary>
        public virtual string OrderTotal {
            get {
                this.PricingHelper.Refresh();
                decimal amt = this.PricingHelper.Total;
                string total = PricingHelper.FormatAmount(amt);
                return total;
            }
        }

        /// <summary>
        /// Gets a value indicating whether order totals should be displayed (that this
        /// greeting card cost should be included in order total) on this screen.
        /// </summary>
        public virtual bool ShowOrderTotal {
            get {
                bool result = PricingHelper.PricingEnabled;
                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether number printed should be displayed (that this
        /// greeting card cost should be included in overall printed count) on this screen.
        /// </summary>
        public virtual bool ShowPrintsOrdered {
            get {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the custom quantity button should be available.
        /// </summary>
        public virtual bool ShowCustomQuantityButton {
            get {
                bool result = false;
                if (Is4x8Thermal()) {
                    result = GreetingCardsSettings.CustomQuantitiesEnabledDuplexThermal;
                } else if (this._numFaces == 2) {
                    if (!GreetingCardsSettings.ForceEvenQuantitiesEnabled) {
                        result = GreetingCardsSettings.CustomQuantitiesEnabled;
                    }
                } else {
                    result = GreetingCardsSettings.CustomQuantitiesEnabled;
                }

                return result;
            }
        }

        public bool ShouldComputeBorder()
        {
            bool shouldComputeBorder = false;

            string destination = GreetingCardProductInstance.ProductDestination;
            if (destination != null)
            {
                if (destination.Equals("DuplexEPLP"))
                {
                    shouldComputeBorder = true;
                }
            }

            return shouldComputeBorder;
        }
        #endregion IFormGreetingReview Operations

        #endregion Operations

        #region Events
        
        /// <summary>
        /// Fires when: ready/updated card face (rendered image) is available.
        /// </summary>
        public event Action<int, Bitmap> CardFaceReady;

        /// <summary>
        /// Fires when: we want to update our Edit on a dialog card. Edits can be applied by external
        /// code, so the 'edit card' dialog's constructor/ui needs to be 'updated' when a finished
        /// edit is done.
        /// </summary>
        public event EventHandler RefreshFields;

        /// <summary>
        /// Fires when: user sets a custom quantity that is greater than the maximum we can print.
        /// </summary>
        public event Action<int, int> MaximumQuantityExceeded;

        #region Event raising helpers
        
        /// <summary>
        /// Raises the CardFaceReady event if there is a delegate.
        /// </summary>
        /// <param name="index">As given in <see cref="CardFaceReady"/>.</param>
        /// <param name="bmp">As given in <see cref="CardFaceReady"/>.</param>
        protected void RaiseCardFaceReady(int index, Bitmap bmp) {
            if (this.CardFaceReady != null) {
                try {
                    this.CardFaceReady(index, bmp);
                } catch (Exception exc) {
                    LoggingHelper.LogErr("Exception throw raising CardFaceReady(" + index + "," + bmp + "); " + exc.ToString());
                }
            }
        }

        public bool IsLandscape
        {
            get {
                string cardOrientation = (string)State["card-orientation"];
                if (cardOrientation.Equals("Landscape")) {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Raises the RefreshFields event if there is a delegate.
        /// </summary>
        protected void RaiseRefreshFields() {
            if (this.RefreshFields != null) {
                try {
                    this.RefreshFields(this, null);
                } catch (Exception exc) {
                    LoggingHelper.LogErr("Exception throw raising RefreshFields()" + exc.ToString());
                }
            }
        }

        /// <summary>
        /// Raises the MaximumQuantityExceeded event if there is a delegate.
        /// </summary>
        /// <param name="selected">as specified in <see cref="MaximumQuantityExceeded"/>.</param>
        /// <param name="limit">as specified in <see cref="MaximumQuantityExceeded"/>.</param>
        protected void RaiseMaximumQuantityExceeded(int selected, int limit) {
            if (this.MaximumQuantityExceeded != null) {
                try {
                    this.MaximumQuantityExceeded(selected, limit);
                } catch (Exception exc) {
                    LoggingHelper.LogErr("Exception throw raising MaximumQuantityExceeded(selected="
                            + selected + ",limit=" + limit + "); " + exc.ToString());
                }
            }
        }
        #endregion Event raising helpers 
        #endregion Events

        #region Support
        #region Convenience Properties
        /// <summary>
        /// Gets the global logging helper object instance we use.
        /// </summary>
        /// <remarks>
        /// Since only one instance, no locks needed. If multiple instances of this task give rise
        /// to possibility of multiple instances of this dialog then we may need to lock in here
        /// to 'share' the same global logger.
        /// </remarks>
        protected LoggingHelper LoggingHelper {
            get {
                if (this._loggingHelper == null) {
                    this._loggingHelper = new LoggingHelper(FormGreetingCardReviewController.RenderQuestionName);
                }

                return this._loggingHelper;
            }
        }
        #region Quantity Limits
        /// <summary>
        /// Gets the maximum number copies for this product.
        /// </summary>
        protected virtual int MaximumQuantity {
            get {
                if (this._maximunQuantity == null) {
                    if (this._isFlatDuplex && this._forceEvenQuantityForFlatDuplex) {
                        this._maximunQuantity = 100;
                    } else if (this._is4x8Thermal) {
                        this._maximunQuantity = this.GetStateInt("maximum-print-count", 99);

                        int factor = GreetingCardsSettings.IncrementFactorDuplexThermal;
                        if (factor > 1) {
                            long leftOver = 0;
                            Math.DivRem(this._maximunQuantity.Value, factor, out leftOver);
                            if (leftOver > 0) {
                                this._maximunQuantity += factor;
                            }
                        }
                    } else {
                        this._maximunQuantity = this.GetStateInt("maximum-print-count", 99);
                    }
                }

                return this._maximunQuantity.Value;
            }
        }

        /// <summary>
        /// Gets the minimum number copies for this product.
        /// </summary>
        protected virtual int MinimumQuantity {
            get {
                if (this._minimumQuantity == null) {
                    if (this._isFlatDuplex && this._forceEvenQuantityForFlatDuplex) {
                        this._minimumQuantity = 2;
                    } else if (this._is4x8Thermal) {
                        this._minimumQuantity = 1;

                        int factor = GreetingCardsSettings.InitialQuantityDuplexThermal;
                        if (factor > 1) {
                            this._minimumQuantity = factor;
                        }
                    } else {
                        this._minimumQuantity = this.GetStateInt("minimum-print-count", 1);
                    }
                }

                return this._minimumQuantity.Value;
            }
        }
        #endregion Quantity Limits

        /// <summary>
        /// Gets the business object to use for computing pricing.
        /// </summary>
        protected PricingHelper PricingHelper {
            get {
                if (this._pricingHelper == null) {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    this._pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
                }
                return this._pricingHelper;
            }
        }
        
        /// <summary>
        /// Gets the MIKE instance to use.
        /// </summary>
        protected MIKE Mike {
            get {
                if (this._mike == null) {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    this._mike = (MIKE)session.GetBusinessObject("mike");
                }

                return this._mike;
            }
        }

        /// <summary>
        /// Gets the amount that the copies should be incremented and decremented by.
        /// </summary>
        protected virtual int CopiesIncrement {
            get {
                if (this._copiesIncrement == null) {
                    if (this._isFlatDuplex && this._forceEvenQuantityForFlatDuplex) {
                        this._copiesIncrement = 2;
                    } else if (this._is4x8Thermal) {
                        this._copiesIncrement = GreetingCardsSettings.IncrementFactorDuplexThermal;
                    } else {
                        this._copiesIncrement = GreetingCardsSettings.IncrementFactor;
                    }
                }
                return this._copiesIncrement.Value;
            }
        }
        #endregion Convenience Properties

        #region Greeting Card Product Instances
        private ProductInstanceIdentifier GetInstanceIdentifier() {
            ProductInstanceIdentifier instanceID = null;
            try {
                if (this.State.Contains("MyGreetings-prod-identifier")) {
                    int instanceKey = (int)this.State["MyGreetings-prod-identifier"];
                    instanceID = new ProductInstanceIdentifier(instanceKey);
                }
            } catch (Exception exc) {
                this.LoggingHelper.LogErr("Error getting product InstanceID out of State: " + exc.ToString());
                instanceID = null;
            }

            return instanceID;
        }
        
        protected IGreetingCardProductInstance GreetingCardProductInstance
        {
            get
            {
                if (this._gcpi != null)
                {
                    return this._gcpi;
                }
               
                ProductInstanceIdentifier instanceID = this.GetInstanceIdentifier();
                if (instanceID != null) {
                    
                    IProductInstance pi = this.Mike.ConvertProductInstanceID(instanceID);
                    if (pi != null) {
                        this._gcpi = pi as IGreetingCardProductInstance;
                        if (this._gcpi == null) {
                            this.LoggingHelper.LogErr("Product instance identified in State is not IGreetingCardProductInstance");
                        }
                    }
                }

                if (this._gcpi == null) {
                    // Since throttling, sometimes FormGreetingCardController gets in a bad productinstance situation -
                    // probably because it is really confused which GC is which. So here we re-question MIKE. Maybe
                    // perfectly fine when multiple pages already - in that case, I believe State["MyGreetings-prod-identifier"]
                    // works for this form.
                    string productID = this.GetStateString("CURRENTPRODUCTID", "MissingProductID");
                    string appName = this.GetStateString("application-name", "MissingApplicationName");
                    
                    IProductInstance[] products = this.Mike.GetProducts(productID, appName);
                    if (products == null || products.Length == 0) {
                        this.LoggingHelper.LogErr("GetProduct called, but product instance not found in MIKE: productID=" + productID + "; State[application-name]=" + appName);
                        throw new Exception("Product instance not found in MIKE!");
                    }

                    this._gcpi = products[products.Length - 1] as IGreetingCardProductInstance;
                    if (this._gcpi == null) {
                        throw new Exception("Product instance is not IGreetingCardProductInstance");
                    }
                }

                return this._gcpi;
            }
            set
            {
                this._gcpi = value;
            }
        }

        /// <summary>
        /// Gets the product instance for editing from state.
        /// </summary>
        protected MultiPageProductInstance ProductInstance {
            get {
                if (this._productInstance != null) {
                    return this._productInstance;
                }
               
                ProductInstanceIdentifier instanceID = this.GetInstanceIdentifier();
               
                if (instanceID != null) {
                    IProductInstance pi = this.Mike.ConvertProductInstanceID(instanceID);
                    if (pi != null) {
                        this._productInstance = pi as MultiPageProductInstance;
                        if (this._productInstance == null) {
                            this.LoggingHelper.LogErr("Product instance identified in State is not MultiPageProductInstance");
                        }
                    }
                }

                if (this._productInstance == null) {
                    // Since throttling, sometimes FormGreetingCardController gets in a bad productinstance situation -
                    // probably because it is really confused which GC is which. So here we re-question MIKE. Maybe
                    // perfectly fine when multiple pages already - in that case, I believe State["MyGreetings-prod-identifier"]
                    // works for this form.
                    string productID = this.GetStateString("CURRENTPRODUCTID", "MissingProductID");
                    string appName = this.GetStateString("application-name", "MissingApplicationName");
                    
                    IProductInstance[] products = this.Mike.GetProducts(productID, appName);
                    if (products == null || products.Length == 0) {
                        this.LoggingHelper.LogErr("GetProduct called, but product instance not found in MIKE: productID=" + productID + "; State[application-name]=" + appName);
                        throw new Exception("Product instance not found in MIKE!");
                    }

                    this._productInstance = products[products.Length - 1] as MultiPageProductInstance;
                    if (this._productInstance == null) {
                        throw new Exception("Product instance is not MultiPageProductInstance");
                    }
                }

                return this._productInstance;
            }
            set {
                this._productInstance = value;
            }
        }
        #endregion Greeting Card Product Instances

        #region IState Value Extraction
        /// <summary>
        /// Gets the value of the specified key as a string from State, or the given default if not
        /// found in State.
        /// </summary>
        /// <param name="key">The key in State to search for.</param>
        /// <param name="defaultValue">The default value to use if the key is not in State.</param>
        /// <returns>The value of the State entry as a string, or the default if not found.</returns>
        protected string GetStateString(string key, string defaultValue) {
            string val = defaultValue;

            if (this.State.Contains(key)) {
                val = this.State[key].ToString();
            }

            return val;
        }

        /// <summary>
        /// Gets the value of the specified key as an integer from State, or the given default if not
        /// found in State or if the found value cannot be converted to an integer for some reason.
        /// </summary>
        /// <param name="key">The key in State to search for.</param>
        /// <param name="defaultValue">The default value to use when the key is not in the State or when
        ///   the value cannot be converted to an integer.</param>
        /// <returns>The value in State, or the default value for any problems extracting the value.</returns>
        protected int GetStateInt(string key, int defaultValue) {
            int val = defaultValue;

            if (this.State.Contains(key)) {
                string str = this.State[key].ToString();
                try {
                    val = int.Parse(str);
                } catch {
                    this.LoggingHelper.LogErr("Could not convert State value to int: State[" + key + "]=" + str);
                }
            }

            return val;
        }
        #endregion IState Value Extraction


        /// <summary>
        /// Initializes the quantity for this instance out of the state collection, or to some default value
        /// if not set in State.
        /// </summary>
        /// <remarks>
        /// Setting or resetting of quantity is not performed if already set appropriately.
        /// </remarks>
        protected virtual void InitializeQuantity() {
           
            if (this.State.Contains(FormGreetingCardReviewController.DontSetQuantityMarker)) {
                return;
            }
             

            // ! We want at least this.MinimumQuantity cards to start.
            if (this.CardsOrdered <= this.MinimumQuantity) {
                int count = 0;
                if (this._isFlatDuplex && this._forceEvenQuantityForFlatDuplex) {
                    count = 2;
                } else if (_is4x8Thermal) {
                    count = GreetingCardsSettings.InitialQuantityDuplexThermal;
                } else {
                    count = GreetingCardsSettings.InitialQuantity;
                }

                if (count < this.MinimumQuantity) {
                    count = this.MinimumQuantity;
                }

                this.CardsOrdered = count;
            }
           
            this.State[FormGreetingCardReviewController.DontSetQuantityMarker] = "true";
        }

        private bool Is4x8Thermal() {
            bool result = false;

            String productID = "";

            if (_isGCPI) {
                 productID = GreetingCardProductInstance.ProductID;
            } else {
                productID  = this.ProductInstance.ProductID;
            }
            if (productID != null) {
                IBOFactory bof = new BOFactory();
                IRowCollection categories4x8Thermal = (IRowCollection)bof.GetBO("CategoryToProductXRefCollection", true);
                IRow[] add = categories4x8Thermal.GetRows(true, "CategoryName = 'ProdCat_Greetings4x8Thermal'");
                if (add.Length > 0) {
                    String cartId;
                    foreach (IRow r in add) {
                        cartId = r["ProductIdentifier"].ToString();
                        if (cartId.Equals(productID)) {
                            result = true;
                            break;
                        }
                    }
                }
                categories4x8Thermal.Dispose();
            }
            return result;
        }

        public double GetProductWidth() {
            double width = 0.0;
            if (_isGCPI) {
                _currentProductID = GreetingCardProductInstance.ProductID;
            } else {
                _currentProductID = this.ProductInstance.ProductID;
            }
            if (_currentProductID != null) {
                IBOFactory bof = new BOFactory();
                IRowCollection productInfo = (IRowCollection)bof.GetBO("ProductInfoCollection", true);
                IRow[] rows = productInfo.GetRows(true, "ProductIdentifier = '"+ _currentProductID.Replace("'", "''") +"'");
                
                if (rows.Length > 0) {
                    //We only expect one row
                    String pageWidth = rows[0]["PageWidth"].ToString();
                    width = System.Convert.ToDouble(pageWidth);
                }
            }
            return width;
        }

        public double GetProductHeight()
        {
            double height = 0.0;

            if (_isGCPI)
            {
                _currentProductID = GreetingCardProductInstance.ProductID;
            }
            else
            {
                _currentProductID = this.ProductInstance.ProductID;
            }

            if (_currentProductID != null)
            {
                IBOFactory bof = new BOFactory();
                IRowCollection productInfo = (IRowCollection)bof.GetBO("ProductInfoCollection", true);
                IRow[] rows = productInfo.GetRows(true, "ProductIdentifier = '" + _currentProductID.Replace("'", "''") + "'");
               
                if (rows.Length > 0)
                {
                    //We only expect one row
                    String pageHeight = rows[0]["PageHeight"].ToString();
                    height = System.Convert.ToDouble(pageHeight);
                }
            }
            return height;
        }

        int[] _form2ProductIndexMap = new int[] {
            0,  // form front 
            3,  // form inside left
            2,  // form inside right
            1   // form back
        };

        string _productIdentifier = "";

        string _currentProductID = "";
        /// <summary>
        /// Called to begin the render requests for each of the card faces.
        /// </summary>
        private void BeginRenderCardFaces() {
            for (int formPageIndex = 0; formPageIndex < this._numFaces; formPageIndex++) {
                int productPageIndex = formPageIndex;

                if (!_isGCPI && _numFaces > 2) {
                    productPageIndex = _form2ProductIndexMap[formPageIndex];
                }

                this.SubmitCardFaceRenderRequest(productPageIndex, formPageIndex);
            }
        }

        /// <summary>
        /// List of outstanding rendering requests (not processed yet). Faces may be removed at
        /// various 'random' times from this list upon callback.
        /// </summary>
        private List<RenderRequest> _outstandingRequests = new List<RenderRequest>();

        /// <summary>
        /// Submits a render request for a card face.
        /// </summary>
        /// <remarks>
        /// Possible notes:
        /// - Not sure what the h/w turnaround time might be for collect with no cvg input. Probably
        ///   will be too fast for us to see.
        /// - should do render of more than one page at a time. So, track requests made. Start
        ///   show progress dialog. As each zone is rendered update overall progress, update the
        ///   zone progress, and get rid of requests as completed (removed from collection but otherwise
        ///   ignored/safe to ignore since null or disposed).
        /// - rendering either done and recorded with out use of a request except progress in which case
        ///   may be safe to just ignore the request - same effect (better in fact since gui may shut down
        ///   at end - although did see 1 time error in [4].Dispose()).
        /// </remarks>
        private void SubmitCardFaceRenderRequest(int prodPageIndex, int formPageIndex) {
            IRenderable toBeRendered = null;
            if (_isGCPI) {
                //From the greeting card object we get again the corespondent face 
                //the " IGreetingCardFace " face attribuite is the trigering atribuite for the Card Greeting 
                IGreetingCardFace greetingCardFace = this.GreetingCardProductInstance.GreetingCard.GetFace(prodPageIndex);
                toBeRendered = greetingCardFace;
            } else {
                this.ProductInstance.CurrentPageIndex = prodPageIndex;
                toBeRendered = this.ProductInstance.GetPage() as IRenderable;
            }

            if (toBeRendered != null) {
                MyRenderRequest request = new MyRenderRequest(FormGreetingCardReviewController.RenderQuestionName, toBeRendered, this.CardFaceImageReady, FormGreetingCardReviewController.MaxRenderSize);
                request.Index = formPageIndex;
                request.InputRes = ImageSize.Res300;
                
                // ............................................................
                // ! Begin render request - as though someone else called us when they
                // ! needed to display a greeting card face, something like above.
                // ............................................................
                RenderThread.Queue.Add(request);

                // ............................................................
                // Keep track of render requests (though the processing could have
                // been done and finished before we get down here).
                // ............................................................
                lock (this._outstandingRequests) {
                    this._outstandingRequests.Add(request);
                }
            }
        }

        /// <summary>
        /// Callback used for each card face.
        /// </summary>
        /// <param name="req">The original render request.</param>
        /// <param name="renderInfo">The rendering info.</param>
        private void CardFaceImageReady(RenderRequest req, RenderDoneEventArgs renderInfo) {
            MyRenderRequest rendReq = req as MyRenderRequest;

            if (req != null) {
                req.OnRenderDone -= this.CardFaceImageReady;
                lock (this._outstandingRequests) {
                    this._outstandingRequests.Remove(req);
                }

                int idx = rendReq.Index;

                Bitmap image = renderInfo.RenderedImage as Bitmap;
                if (image == null) {
                    this.LoggingHelper.LogErr("Null image returned for page " + idx
                        + " ([0]=front [1]=inside-left/top [2]=inside-right/bottom [3]=back); render status="
                        + renderInfo.Status.ToString());
                } else if (!FormGreetingCardReviewController.CheckBitmap(image)) {
                    this.LoggingHelper.LogErr("Invalid image returned for page " + idx
                        + " ([0]=front [1]=inside-left/top [2]=inside-right/bottom [3]=back); render status="
                        + renderInfo.Status.ToString());
                    image = null;
                } else {
                    this.RaiseCardFaceReady(idx, image);
                    this._bitmapsInUse.Add(image);
                }
            }
        }

        /// <summary>
        /// Checks to see if the Bitmap is valid ("not disposed").
        /// </summary>
        /// <param name="bitmap">The bitmap to check.</param>
        /// <returns>Returns true if bitmap works (width can be accessed from it).</returns>
        private static bool CheckBitmap(Bitmap bitmap) {
            bool result = true;
            try {
                int width = bitmap.Width;
            } catch {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Cancels all our outstanding render requests.
        /// </summary>
        private void CancelOutstandingRenderRequests() {
            try {
                RenderThread.Queue.Delete(this._outstandingRequests.ToArray());
            } finally {
                lock (this._outstandingRequests) {
                    this._outstandingRequests.Clear();
                }
            }
        }

        /// <summary>
        /// Disposes the bitmap parameter (if there is one).
        /// </summary>
        /// <param name="bitmap">The bitmap to dispose. May be null.</param>
        private static void DisposeBitmap(ref Bitmap bitmap) {
            if (bitmap != null) {
                try {
                    bitmap.Dispose();
                } catch { }
                bitmap = null;
            }
        }

        private void DisposeBitmapsInUse() {
            foreach (Bitmap bmp in this._bitmapsInUse) {
                Bitmap current = bmp;
                DisposeBitmap(ref current);
            }
            this._bitmapsInUse.Clear();
        }

        private List<Bitmap> _bitmapsInUse = new List<Bitmap>();
        #endregion Support
        #region IFormGreetingCardReviewController Members

        public void HandleImmediacy() {
            if (State.Contains("output-immediacy") && State["output-immediacy"] != null) {

            } else {
                if(State.Contains("ProductDestination") ) {
                    String destination = State["ProductDestination"].ToString();
                    switch(destination) {
                       
                        case "HUB":
                            State["GC-output-immediacy"] = "Hub";
                            State["output-immediacy"] = "Hub";

                            break;
                        default:
                            State["GC-output-immediacy"] = "";
                            State["output-immediacy"] = "";
                            break;
                    }
                }
            }
        }

        #endregion

    }
}
