using System.Collections.Generic;

namespace Velneto.PM.Views.SelroTor
{
    //This is the interface used by FormKPKMainMenu to interact with various 
    //controls on each tab.
    public interface ITopScreenQuadControl
    {
        void GetTopScreenInformation(out string menu, out System.Collections.Generic.Dictionary<string, object> oneTimeSettings);
        void SetTopScreenHotSpotVisible(bool hotSpotButtonVisibleAndActive);
    }

    public delegate void TopScreenEventHandler(string menu, System.Collections.Generic.Dictionary<string, object> oneTimeSettings);
}
