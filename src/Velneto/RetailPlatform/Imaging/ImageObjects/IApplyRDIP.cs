/*
 * Exposes one read-only string, CurrentRDIP, for implementers to report; the interface itself sets
 * no format or null rule.
 */
#region Using Directives


#endregion

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IApplyRDIP
    {
        //--------------------------------------------------------------------------------------------
        string CurrentRDIP
        {
            get;
        }
    }
}
