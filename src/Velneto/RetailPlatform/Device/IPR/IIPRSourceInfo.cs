/*
 * Lists the kinds of source item and the identity fields each source item carries. Image and Still
 * share Photo's value, and None shares Unknown's.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public enum IPRItemType
    {
       Unknown = 0,
       Photo = 1,
       Video = 2,
       Album = 3,
       Screenshot = 4,
       Other = 5,
       Friend = 6,
       Company = 7,
       WorkPlace = 8,
       Font = 9,
       Template = 10,
       Design = 11,
       Media = 12,
       Image = Photo,
       Still = Photo,
       None = Unknown
    }

    public interface IIPRSourceInfo
    {
        IPRItemType ItemType {get;set;}
        String IPRid {get; set;}
        String Title {get; set;}
        String Description {get; set;}
    }
}
