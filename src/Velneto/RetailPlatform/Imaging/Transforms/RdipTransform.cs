/*
 * Wraps an imaging transform that exposes an IImxAnselOperation, either directly or as the first
 * such member of a transform collection, and sets a small-image flag on that operation from the
 * image's area in units of 1024 by 1024 pixels. The constructor looks the operation up once, so a
 * wrapped object without one fails at creation rather than later; each call of SetSmallImageParam
 * looks it up again instead of keeping it in a field.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using System;
    using IMXANSELOPERATIONCTRLLib;
    using IMXTRANSFORMCOLLECTIONCTRLLib;

    [CLSCompliant(false)]
    public class RdipTransform : Transform, IRdipTransform, IWrapAnselOperation
    {
        private double mSmallImageSize;

        public RdipTransform(object xform, int precedence, String[] inColorSpaces, string outColorSpace, double smallImageSize)
            : base(xform,precedence,inColorSpaces,outColorSpace)
        {
            mSmallImageSize = smallImageSize;

            GetAnselOperation(); // just to throw an exception now if the 
                                 //  transform we're wrapping doesn't implement IImxAnselOperation
        }

        public void SetSmallImageParam(int imageWidth, int imageHeight)
        {
            IImxAnselOperation op = GetAnselOperation();
            // The pixel product is scaled to units of 1024 by 1024; for example 2048 by 1536 gives
            // 3145728 / 1048576 = 3.0, so with a threshold of 3.0 the flag is set to 1, since
            // equality counts as small.
            double imageSize = imageWidth * imageHeight / (1024.0 * 1024.0);
            if (imageSize <= mSmallImageSize)
            {
                op.setAnselContextValueShort("_PM_SmallImage_", 1);
            }
            else
            {
                op.setAnselContextValueShort("_PM_SmallImage_", 0);
            }
        }

        public IImxAnselOperation GetAnselOperation()
        {
            IImxAnselOperation op = (Xform as IImxAnselOperation);
            if (op == null)
            {
                // When the object is not an operation itself, the collection's members are scanned
                // in index order and the first one that is an operation is returned.
                IImxTransformCollection collection = (Xform as IImxTransformCollection);
                if (collection == null)
                {
                    throw new Exception("IMX Transform wrapped by RdipTransform does not implement IImxAnselOperation nor IImxTransformCollection");
                }
                else
                {
                    for (int index = 0; index < collection.NumXforms; ++index)
                    {
                        op = (collection.GetXform(index) as IImxAnselOperation);
                        if (op != null)
                        {
                            break;
                        }
                    }
                    if (op == null)
                    {
                        throw new Exception("IMX Transform wrapped by RdipTransform is an ImxTransformCollection that does not contain any transforms that implement IImxAnselOperation");
                    }
                }
            }
            return op;
        }
    }
}
