/*
 * An album seen through read-only values: an id string, a title and an integer index.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IIPRAlbumInfo
    {
        String IRPid
        {
            get;
        }

        String Title
        {
            get;
        }
        int Index
        {
            get;
        }
    }
}
