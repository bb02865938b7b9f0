/*
 * Holds one priceable item's name and its quantity price bands, loaded from and saved back to the
 * shared PricingData singleton. Loading reads each band's minimum quantity, price and fee, then
 * derives each maximum from the next band's minimum. Edits work the other way: they set maximums
 * and rederive minimums in ascending maximum order, so each band starts one above the previous
 * band's maximum. Mutating band methods set a dirty flag, and Save writes only when that flag is
 * set, replacing all of the item's stored bands. PriceBand is the mutable band record and sorts by
 * maximum quantity.
 */
using System;
using System.Collections;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Pricing;

namespace Velneto.PM.AppObjects
{

    public class PriceableItem : ICloneable
    {
        /// <summary>
        /// Open-ended upper bound given to the last band after loading and to the single band left
        /// by DeletePriceBands.
        /// </summary>
        public const int MaxMaxQuantity = Int32.MaxValue;

        LoggingHelper _logger = new LoggingHelper("AppObjects//PriceableItem");

        private string _name;           // product name
        private string _id;             // product ID, KCG-4X6

        /// <summary>
        /// Holds PriceBand objects; indexes used by the public methods refer to positions in this
        /// list.
        /// </summary>
        private ArrayList _bands;

        // flag if the data changed since last save/init
        private bool _dirty;


        /// <summary>
        /// Fetches the shared singleton on each access, so currency settings written here affect
        /// every other user of PricingData.
        /// </summary>
        private PricingData PD
        {
            get
            {
                return PricingData.GetSingleton();
            }
        }

        #region Constructors

        /// <summary>
        /// Reads the item and its bands from PricingData immediately, so the data must be loaded
        /// before construction.
        /// </summary>
        public PriceableItem(string priceableItemID)
        {
            Initialize(priceableItemID);
        }

        /// <summary>
        /// Copies each band through PriceBand.Clone, so edits to the copy's bands never touch the
        /// original's. The dirty state is carried over as well.
        /// </summary>
        public PriceableItem(PriceableItem other)
        {
            _name = other.Name;
            _id = other.ID;
            _bands = new ArrayList();
            for (int index = 0; index < other._bands.Count; index++)
            {
                _bands.Add(((PriceBand)other._bands[index]).Clone());
            }
            _dirty = other._dirty;
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Builds one fully loaded PriceableItem per product by index. The name and type returned
        /// by the enumeration are discarded, and each constructor reads the name again.
        /// </summary>
        public static PriceableItem[] GetProductPriceableItems()
        {
            PricingData pricingData = PricingData.GetSingleton();
            string priceableItemID, priceableItemName, priceableItemType;
            int count = pricingData.GetNumberOfPriceableItems(ePriceableItemType.Product);
            PriceableItem[] temp = new PriceableItem[count];
            for (int i = 0; i < count; i++)
            {
                pricingData.GetProductPriceableItem(i, out priceableItemID, out priceableItemName, out priceableItemType);
                temp[i] = new PriceableItem(priceableItemID);
            }
            return temp;
        }

        public static PriceableItem[] GetChargePriceableItems()
        {
            PricingData pricingData = PricingData.GetSingleton();
            string priceableItemID, priceableItemName, priceableItemType;
            int count = pricingData.GetNumberOfPriceableItems(ePriceableItemType.Charge);
            PriceableItem[] temp = new PriceableItem[count];
            for (int i = 0; i < count; i++)
            {
                pricingData.GetChargePriceableItem(i, out priceableItemID, out priceableItemName, out priceableItemType);
                temp[i] = new PriceableItem(priceableItemID);
            }
            return temp;
        }

        /// <summary>
        /// Reloads the shared PricingData, which affects every PriceableItem created afterwards.
        /// </summary>
        public static void Refresh()
        {
            PricingData pdata = PricingData.GetSingleton();
            pdata.Refresh();
            pdata = null;
        }
        public static PriceableItem[] GetAllPriceableItems()
        {
            // Reloads first when PricingHelper reports changed prices, so the items built below
            // read current data.
            if (PricingHelper.PricesUpdated)
                Refresh();
            PriceableItem[] products = GetProductPriceableItems();
            PriceableItem[] charges = GetChargePriceableItems();

            // Products occupy the first products.Length slots and charges follow them, so three
            // products and two charges give indexes 0–2 and 3–4.
            PriceableItem[] temp = new PriceableItem[products.Length + charges.Length];
            products.CopyTo(temp, 0);
            charges.CopyTo(temp, products.Length);
            return temp;
        }
        #endregion

        private void Initialize(string priceableItemID)
        {
            // Sets the currency mode and decimal places before any reads, presumably so the names
            // and band values read below use these settings.
            PD.CurrencyMode = PricingHelper.CurrencyIsUnitsIsh ? eCurrencyMode.Units : eCurrencyMode.Currency;
            PD.DecimalPlaces = PricingHelper.CurrencyDecimalPlaces;
            _id = priceableItemID;
            _name = PD.GetPriceableItemName(_id);

            int numberOfBands = PD.GetNumberOfBandsForItem(_id);
            // Zero bands are only logged. The item is still built with an empty band list, and
            // SetBandMaxQuantityValues returns early for it.
            if (numberOfBands < 1)
            {
                _logger.LogWarn("PriceableItem: Err: # of Bands<1, PriceBand=0, ProductId=" + _id);
            }
            
            _bands = new ArrayList();
            for (int i = 0; i < numberOfBands; i++)
            {
                // Each loaded band has its minimum, fee and price, but a maximum of 0 until the
                // call below fills it in.
                _bands.Add(new PriceBand(ID, i));               
            }            
            SetBandMaxQuantityValues();
            // Freshly loaded data matches storage, so Save would do nothing until an edit is made.
            _dirty = false;
        }

        /// <summary>
        /// Fix max quantity values in bands from the min quantity of the next band
        /// </summary>
        private void SetBandMaxQuantityValues()
        {
            if (_bands.Count == 0)
                return;
            int i = 0;
            PriceBand band;
            // Walks bands in list order, not sorted order. Loaded minimums of 1, 11 and 51 give
            // maximums of 10, 50 and MaxMaxQuantity.
            for (; i < _bands.Count - 1; i++)
            {
                band = (PriceBand)_bands[i];
                band.MaxQuantity = ((PriceBand)_bands[i + 1]).MinQuantity - 1;
            }
            PriceBand last = (PriceBand)_bands[i];
            // After the loop, i is the last index, so the final band always becomes open-ended.
            last.MaxQuantity = MaxMaxQuantity;
        }

        #region Public Properties

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string ID
        {
            get
            {
                return _id;
            }
        }

        public int NumPriceBands
        {
            get
            {
                return _bands.Count;
            }
        }

        /// <summary>
        /// Set the band price info 
        /// </summary>
        public void SetPriceBandInfo(int index, int maxQuantity, decimal bandPrice, decimal bandFee)
        {
            // Out-of-range indexes are ignored silently and leave the dirty flag unchanged.
            if ((index < 0) || (index >= NumPriceBands))
                return;
            PriceBand band = (PriceBand)_bands[index];
            band.MaxQuantity = maxQuantity;
            band.Price = bandPrice;
            band.Fee = bandFee;
            // The minimums are rederived from the new maximums. With maximums of 10, 50 and
            // MaxMaxQuantity, setting band 0's maximum to 20 gives minimums of 1, 21 and 51. The
            // list itself is not reordered.
            SetBandMinQuantityValues();
            _dirty = true;
        }

        /// <summary>
        /// Get price band info
        /// </summary>
        public bool GetPriceBandInfo(int index, ref int minQuantity, ref int maxQuantity, ref decimal bandPrice, ref decimal bandFee)
        {
            // Returns false and leaves every ref argument untouched for an invalid index.
            if ((index < 0) || (index >= NumPriceBands))
                return false;
            PriceBand band = (PriceBand)_bands[index];
            minQuantity = band.MinQuantity;
            bandPrice = band.Price;
            bandFee = band.Fee;
            maxQuantity = band.MaxQuantity;
            return true;
        }

        /// <summary>
        /// Adds a price band to the list. The min quantity will be calculated during save
        /// </summary>
        public void AppendPriceBand(int maxQuantity, decimal bandPrice, decimal bandFee)
        {
            // The new band starts with a minimum of 0, which the recalculation below replaces
            // based on where its maximum falls in sorted order.
            PriceBand band = new PriceBand(maxQuantity, bandPrice, bandFee);
            _bands.Add(band);
            SetBandMinQuantityValues();
            _dirty = true;
        }

        /// <summary>
        /// Add a price band to the list. The max quantities are calculated from the min quantity of the next band
        /// </summary>
        public void InsertPriceBand(int index, int minQuantity, decimal bandPrice, decimal bandFee)
        {
            // The maximum starts at 0 and the minimum is given, so maximums are first derived from
            // the list's minimums. Minimums are then rederived from those maximums.
            // ArrayList.Insert throws for an index outside 0..Count.
            PriceBand band = new PriceBand(0, bandPrice, bandFee);
            band.MinQuantity = minQuantity;
            _bands.Insert(index, band);
            SetBandMaxQuantityValues();
            SetBandMinQuantityValues();
            _dirty = true;
        }

        /// <summary>
        /// Remove a price band from the list
        /// </summary>
        public void RemovePriceBand(int index)
        {
            if ((index < 0) || (index >= NumPriceBands))
                return;
            _bands.RemoveAt(index); 
            SetBandMinQuantityValues();
            _dirty = true;
        }

        /// <summary>
        /// sorts price bands
        /// </summary>
        public void SortPriceBands()
        {
            // Orders bands by MaxQuantity through PriceBand.CompareTo and does not mark the item
            // dirty. Band indexes change after sorting.
            _bands.Sort();
        }

        /// <summary>
        /// Is the data changed since last save/init
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _dirty;
            }
        }

        /// <summary>
        /// Fix min quantity values in bands
        /// </summary>
        public void SetBandMinQuantityValues()
        {
            // ArrayList.Clone is a shallow copy, so sorting the copy leaves _bands in its order
            // while the minimums set below change the shared PriceBand objects. At least one band
            // is required, because bands[0] is read unconditionally.
            ArrayList bands = (ArrayList)_bands.Clone();
            bands.Sort();

            // Fix min quantity values in bands 
            PriceBand band = (PriceBand)bands[0];
            // The lowest-maximum band always starts at 1. Each later band starts one above its
            // predecessor's maximum, so maximums of 10, 50 and MaxMaxQuantity give minimums of 1,
            // 11 and 51.
            band.MinQuantity = 1;
            for (int i = 1; i < bands.Count; i++)
            {
                PriceBand b = (PriceBand)bands[i];
                b.MinQuantity = ((PriceBand)bands[i-1]).MaxQuantity + 1;
            }
        }

        /// <summary>
        /// Delete all price bands
        /// </summary>
        public void DeletePriceBands()
        {
            _bands = new ArrayList();
            // Replaces all bands with one band covering 1 to MaxMaxQuantity at zero price and fee.
            PriceBand band = new PriceBand(MaxMaxQuantity,0,0);
            band.MinQuantity=1;
            _bands.Add(band);
            _dirty = true;
        }

        /// <summary>
        /// Save changes 
        /// </summary>
        public void Save() 
        {
            // Returns without writing when nothing has changed since construction; the flag is not
            // cleared after a write.
            if (!_dirty)
                return;
            // must do at least this - just in case someone forgot...
            SetBandMinQuantityValues();
            // Sorting before the write loop makes i the sorted position, which is also the index
            // passed to the barcode override lookup.
            SortPriceBands();
            
            // Existing stored bands are deleted first, so the loop below replaces them completely.
            // Only the minimum quantity is stored; the maximums are rederived from the next band's
            // minimum on the next load.
            PD.DeleteBandData(ID);
            for (int i =0;i<_bands.Count;i++)
            {
                PriceBand band = (PriceBand)_bands[i];
                PD.AddBandData(ID, band.MinQuantity, band.Fee, band.Price, band.Fee, band.Price,
                                BarcodeOverrideHelper.Instance.GetBarcodeOverride(ID, i), 65535);
            }
            
        }

        /// <summary>
        /// Marked index. 
        /// Note, in order to control the fact that one can mark nothing use -1
        /// </summary>
        public int MarkedBand
        {
            // Returns the first marked band, or -1 when none is marked.
            get
            {
                for (int i = 0; i < _bands.Count; i++)
                {
                    if (((PriceBand)_bands[i]).Marked)
                        return i;
                }
                return -1;
            }

            set
            {
                // Marks only the band at value and clears every other band. Passing -1 or any
                // out-of-range value clears all marks. The dirty flag is not changed.
                for (int i = 0; i < _bands.Count; i++)
                {
                    if (i == value)
                        ((PriceBand)_bands[i]).Marked = true;
                    else
                        ((PriceBand)_bands[i]).Marked = false;
                }
            }           
        }

        /// <summary>
        /// Check if price qty Max at index is unique 
        /// </summary>
        public bool QtyMaxIsUnique(int index)
        {
            if ((index < 0) || (index >= NumPriceBands))
                return false;
            // The band at index is counted too, so the result is true only when no other band
            // shares its maximum.
            int qtyMax = ((PriceBand)_bands[index]).MaxQuantity;
            int count = 0;
            for (int i = 0; i < _bands.Count; i++)
            {
                if (((PriceBand)_bands[i]).MaxQuantity == qtyMax)
                    count++;
            }
            return (count > 1 ? false : true);
        }

        public object Clone()
        {
            return new PriceableItem(this);
        }

        #endregion 

    }

    /// <summary>
    /// Mutable quantity range with price and fee; ordering and equality for sorting use only the
    /// maximum quantity.
    /// </summary>
    internal class PriceBand : IComparable, ICloneable
    {
        private PricingData PD
        {
            get
            {
                return PricingData.GetSingleton();
            }
        }

        private int _minQuantity;
        private int _maxQuantity;
        private decimal _bandPrice;
        private decimal _bandFee;

        private bool _marked;
 
        #region Constructors 
       
       /// <summary>
       /// Reads the band's minimum, fee and price from PricingData at this index. The maximum is
       /// left at 0 for the owning item to derive.
       /// </summary>
       public PriceBand(string priceableItem, int index )
        {            
            PD.GetBandData(priceableItem, index, 
                           out _minQuantity, out _bandFee, out _bandPrice);
            _maxQuantity = 0;
            _marked = false;
        }

       /// <summary>
       /// Constructor
       /// </summary>
        public PriceBand(int maxQuantity, decimal bandPrice , decimal bandFee)
        {
            // The minimum starts at 0 and is expected to be set by the owning item's minimum
            // recalculation.
            _maxQuantity = maxQuantity;
            _minQuantity = 0;
            _bandPrice = bandPrice;
            _bandFee = bandFee;
            _marked = false;
        }

        /// <summary>
        /// Copies every field, including the marked flag.
        /// </summary>
        public PriceBand(PriceBand other)
        {
            _maxQuantity = other._maxQuantity;
            _minQuantity = other._minQuantity;
            _bandFee = other._bandFee;
            _bandPrice = other._bandPrice;
            _marked = other._marked;
        }
        #endregion

        #region Public Properties

        public bool Marked
        {
            get
            {
                return _marked;
            }

            set
            {
                _marked = value;
            }
        }

        public int MinQuantity
        {
            get
            {
                return _minQuantity;
            }

            set
            {
                _minQuantity = value;
            }
        }

        public int MaxQuantity
        {
            get
            {
                return _maxQuantity;
            }

            set
            {
                _maxQuantity = value;
            }
        }

        public decimal Price
        {
            get
            {
                return _bandPrice;
            }
            set
            {
                _bandPrice = value;
            }
        }

        public decimal Fee
        {
            get
            {
                return _bandFee;
            }
            set
            {
                _bandFee = value;
            }
        }

        #endregion

        #region interface IComparable
       
        public int CompareTo(Object obj)
        {
            PriceBand other = obj as PriceBand;
            // A null or non-PriceBand argument compares as greater, so this band sorts before it.
            if (other == null)
                return -1;
            // Compares only maximum quantities, so bands with equal maximums compare equal.
            return this._maxQuantity.CompareTo(other._maxQuantity);
        }

        #endregion 

        public object Clone()
        {
            return new PriceBand(this);
        }
    }
}
