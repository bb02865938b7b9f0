/*
 * LoadFromChain takes a chain holder, an image source and three untyped objects, and returns a
 * boolean.
 */
using ImageChainHolderLib = IMXIMAGECHAINHOLDERLib;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageEditHelper3
    {
        bool LoadFromChain(ImageChainHolderLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection);
    }
}
