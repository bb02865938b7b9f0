// Stand-in for the retailer POS client (Velneto.RetailPlatform.CriticalPathSolutions): there is no retailer POS here, so
// every command fails and says so in GetLastErrorDetail; the kiosk prices locally (PrivPayProcessing UseLocalPricing).
using System.Collections;

namespace Velneto.RetailPlatform.CriticalPathSolutions
{
    /// <summary>The commands the kiosk sends to the retailer's POS.</summary>
    public class RetailerPOSCommands
    {
        private const string NoPos = "No retailer POS is connected to this machine.";
        private static readonly RetailerPOSCommands mSingleton = new RetailerPOSCommands();
        private string mLastErrorDetail = "";

        public static RetailerPOSCommands GetSingleton()
        {
            return mSingleton;
        }

        /// <summary>The kind of UPC the POS is told to expect.</summary>
        public int UPCType { get; private set; }

        public string GetLastErrorDetail()
        {
            return mLastErrorDetail;
        }

        /// <summary>What the POS answered last: with no POS connected it is never online.</summary>
        public enum PosState
        {
            POS_IS_ONLINE,
            POS_IS_OFFLINE,
            POS_IS_OFFLINE_UPC
        }

        public PosState GetLastErrorState()
        {
            return PosState.POS_IS_OFFLINE;
        }

        public void NewUPCType(int upcType)
        {
            UPCType = upcType;
        }

        public bool LoadUPCs()
        {
            return Fail();
        }

        public bool StartTransaction()
        {
            return Fail();
        }

        public bool VoidTransaction()
        {
            return Fail();
        }

        public bool PriceShoppingCart(out ArrayList fees, out ArrayList taxes, out ArrayList items, out int netCost, out int taxTotal,
            out int due, out int decimalPlaces, BasketItem[] basket)
        {
            fees = new ArrayList();
            taxes = new ArrayList();
            items = new ArrayList();
            netCost = taxTotal = due = decimalPlaces = 0;
            return Fail();
        }

        private bool Fail()
        {
            mLastErrorDetail = NoPos;
            return false;
        }
    }

    /// <summary>A line of the basket the POS is asked to price.</summary>
    public class BasketItem
    {
        public BasketItem(string upc, int quantity)
        {
            UPC = upc;
            Quantity = quantity;
        }

        public string UPC { get; private set; }
        public int Quantity { get; private set; }
    }

    /// <summary>The price the POS gives a basket line, in its smallest currency unit.</summary>
    public class ItemPrices
    {
        public string UPC { get; set; }
        public int Quantity { get; set; }
        public int UnitPrice { get; set; }
        public int ExtendedPrice { get; set; }
    }

    /// <summary>A fee the POS adds to a basket.</summary>
    public class AppliedFees
    {
        public string UPC { get; set; }
        public string Description { get; set; }
        public int Amount { get; set; }
    }

    /// <summary>A tax the POS adds to a basket.</summary>
    public class AppliedTaxes
    {
        public string Description { get; set; }
        public int Amount { get; set; }
    }
}
