using System;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.RalteVan;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
    public class CreateAtHomeProject
    {
        private string _strOriginalFilepath = "";
        private string _strThumbnailpath = "";
        private string _strProductID;
        private string _strProductUsage;
        private int _numPages;
        private long _error;
        private bool _bSelected;
        private bool _bProduceable;
        private bool _bPopulated;
        private int _copies; // temporary storage of the copies in the current product
        private int _initialQuantity = 1;
        private int _incrementQuantity = 1;
        private IProductInstance[] _productInstances;
        private string[] _productDestination;
        private int[] _productService;
        private int _productServiceSelected;
        private string[] _productServiceKeys;
        private RalteVan.ProductOrientation _orientation;
        private string _strCreatorID;

        ///<summary>
        ///NULL Constructor
        ///</summary>
        public CreateAtHomeProject()
        {
        }

        ///<summary>
        ///Constructor, taking in the original filepath, thumbnail filepath, product attribute, number of pages row in the NWX file, and the product orientation
        ///</summary>
        public CreateAtHomeProject(string strOriginalFilepath, string strThumbnailPath, string strProductID, string strProductUsage, int numPages, RalteVan.ProductOrientation theOrientation, string creatorID, long theError)
        {
            _strOriginalFilepath = strOriginalFilepath;
            _strThumbnailpath = strThumbnailPath;
            _strProductID = strProductID;
            _strProductUsage = strProductUsage;
            _numPages = numPages;
            _orientation = theOrientation;
            _strCreatorID =creatorID;
            _error = theError;
            SetQuantities();
        }

        /// <summary>
        /// Property - Returns original file path
        /// </summary>
        public string OriginalFilepath
        {
            get
            {
                return _strOriginalFilepath;
            }
        }

        /// <summary>
        /// Property - Returns thumbnail path
        /// </summary>
        public string ThumbnailPath
        {
            get
            {
                return _strThumbnailpath;
            }
        }

        /// <summary>
        /// Property - Returns product ID
        /// </summary>
        public string ProductID
        {
            get
            {
                return _strProductID;
            }
        }

        /// <summary>
        /// Property - Returns product attribute
        /// </summary>
        public string ProductUsage
        {
            get
            {
                return _strProductUsage;
            }
        }
        /// <summary>
        /// Property - Returns number of pages
        /// </summary>
        public int NumPages
        {
            get
            {
                return _numPages;
            }
        }

        /// <summary>
        /// Property - Returns the error value for the file
        /// </summary>
        public long FileError
        {
            get
            {
                return _error;
            }
        }

        /// <summary>
        /// Property - Gets or sets the flag indicating whether or not this project is selected or not
        /// </summary>
        public bool Selected
        {
            get
            {
                return _bSelected;
            }
            set
            {
                _bSelected = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets the number of copies currently configured
        /// </summary>
        public int Copies
        {
            get
            {
                return _copies;
            }
            set
            {
                _copies = value;
            }
        }

        /// <summary>
        /// Property - Returns whether or not this project is produceable
        /// </summary>
        public bool Produceable
        {
            get
            {
                return _bProduceable;
            }
            set
            {
                _bProduceable = value;
            }
        }

        /// <summary>
        /// Property - Returns whether or not this project is populated
        /// </summary>
        public bool Populated
        {
            get
            {
                return _bPopulated;
            }
            set
            {
                _bPopulated = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets product instance list collection
        /// </summary>
        public IProductInstance[] ProductInstances
        {
            get
            {
                return _productInstances;
            }
            set
            {
                _productInstances = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets product destination collection
        /// </summary>
        public string[] ProductDestination
        {
            get
            {
                return _productDestination;
            }
            set
            {
                _productDestination = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets product service collection
        /// </summary>
        public int[] ProductService
        {
            get
            {
                return _productService;
            }
            set
            {
                _productService = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets the selected service
        /// </summary>
        public int ProductServiceSelected
        {
            get
            {
                return _productServiceSelected;
            }
            set
            {
                _productServiceSelected = value;
            }
        }

        /// <summary>
        /// Property - Gets or sets the servicelevel keys for a given project
        /// </summary>
        public string[] ProductServiceKeys
        {
            get
            {
                return _productServiceKeys;
            }
            set
            {
                _productServiceKeys = value;
            }
        }

        /// <summary>
        /// Property - Returns the current project's orientation
        /// </summary>
        public RalteVan.ProductOrientation Orientation
        {
            get
            {
                return _orientation;
            }
        }
        /// <summary>
        /// Property - Gets or sets the Keypad ID for Item - Run Time Only
        /// </summary>
        public string CreatorID
        {
            get
            {
                return _strCreatorID;
            }
            set
            {
                _strCreatorID = value;
            }
        }

        /// <summary>
        /// Determines the initial quantity for this product.
        /// Only greeting cards have initial and incremental quantities.
        /// </summary>
        public int InitialQuantity
        {
            get
            {
                return _initialQuantity;
            }
        }

        /// <summary>
        /// Determines the incremental quantity for this product.
        /// Only greeting cards have initial and incremental quantities.
        /// </summary>
        public int IncrementQuantity
        {
            get
            {
                return _incrementQuantity;
            }
        }

        private void SetQuantities()
        {
            bool isThermal = false; //is a greetings 4x8 card
            bool isFlatDuplex = false; //is a greetings 5x7
            
            if (!string.IsNullOrEmpty(_strProductID) && IsGreetingCard(out isThermal, out isFlatDuplex))
            {
                if (isThermal)
                {
                    _initialQuantity = GreetingCardsSettings.InitialQuantityDuplexThermal;
                    _incrementQuantity = GreetingCardsSettings.IncrementFactorDuplexThermal;
                }
                else if(isFlatDuplex)
                {
                    bool forceQuantity = GreetingCardsSettings.ForceEvenQuantitiesEnabled;
                    if (forceQuantity)
                    {
                        //Set the initial and incremental quantities both to 2 since this is a greeting card with back prints (duplex).
                        _initialQuantity = _incrementQuantity = 2;
                    }
                }
                else
                {
                    _initialQuantity = GreetingCardsSettings.InitialQuantity;
                    _incrementQuantity = GreetingCardsSettings.IncrementFactor;
                }
            }
        }

        
        private bool IsGreetingCard(out bool is4x8Thermal, out bool is5x7FlatDuplex)
        {
            is4x8Thermal = false; //is a greetings 4x8 card with only a front print - thermal
            is5x7FlatDuplex = false; //is a greetings 5x7 card with front and back prints
            bool isGreetingCard = false;

            IBOFactory boFactory = new BOFactory();
            IRowCollection myRows = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
            IRow[] theRows = myRows.GetRows(true, "CategoryName = 'ProdCat_AllGreetings'");

            string productID;

            if (theRows.Length > 0)
            {
                foreach (IRow theRow in theRows)
                {
                    productID = theRow["ProductIdentifier"].ToString();
                    if (productID.Equals(_strProductID))
                    {
                        isGreetingCard = true;
                        break;
                    }
                }
            }

            myRows.Dispose();
            myRows = null;

            if (isGreetingCard)
            {
                myRows = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                theRows = myRows.GetRows(true, "CategoryName = 'ProdCat_Greetings4x8Thermal'");
                if (theRows.Length > 0)
                {
                    foreach (IRow theRow in theRows)
                    {
                        productID = theRow["ProductIdentifier"].ToString();
                        if (productID.Equals(_strProductID))
                        {
                            is4x8Thermal = true;
                            break;
                        }
                    }
                }

                myRows.Dispose();
                myRows = null;
            }

            if (isGreetingCard &&!is4x8Thermal)
            {
                myRows = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                theRows = myRows.GetRows(true, "CategoryName = 'ProdCat_MyGreetingsFlat_SpecialtyProducts'");

                if (theRows.Length > 0)
                {
                    foreach (IRow theRow in theRows)
                    {
                        productID = theRow["ProductIdentifier"].ToString();
                        if (productID.Equals(_strProductID))
                        {
                            is5x7FlatDuplex = true;
                            break;
                        }
                    }
                }

                myRows.Dispose();
                myRows = null;
            }

            return isGreetingCard;
        }
    }
}
