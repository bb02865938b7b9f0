/*
 * A transform collection that forwards small-image configuration and operation lookup to the
 * middle one of exactly three members. Both public methods check the same shape, a non-null member
 * list with a count of three whose entry at index 1 implements the needed interface, and throw
 * otherwise, so they only work once the collection holds exactly three members. It also overrides
 * two base hooks, described below.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using System;
    using IMXANSELOPERATIONCTRLLib;

    [CLSCompliant(false)]
    public class RdipTransformCollection : TransformCollection, IRdipTransform, IWrapAnselOperation
    {
        public RdipTransformCollection(string label, int precedence, string[] inColorSpaces)
            : base(label, precedence, inColorSpaces)
        {
        }

        public void SetSmallImageParam(int imageWidth, int imageHeight)
        {
            if (mXforms == null)
            {
                throw new Exception("RdipTransformCollection.SetSmallImageParam called, but the collection is not populated correctly (mXforms is null)");
            }

            if (mXforms.Count != 3)
            {
                throw new Exception("RdipTransformCollection.SetSmallImageParam called, but the collection is not populated correctly (number of entries in collection = " + mXforms.Count + ")");
            }

            // Index 1 is the middle of the three members; the call is passed on to it unchanged.
            IRdipTransform xform = (mXforms[1] as IRdipTransform);
            if (xform == null)
            {
                throw new Exception("RdipTransformCollection.SetSmallImageParam called, but the collection is not populated correctly (middle entry in collection does not implement IRdipTransform)");
            }

            xform.SetSmallImageParam(imageWidth, imageHeight);
        }

        /// <summary>
        /// Answers false to the base class's EmptyBeforeCheckIn question for this collection type.
        /// </summary>
        protected override bool EmptyBeforeCheckIn
        {
            get { return false; }
        }

        /// <summary>
        /// Empty override: any color space check the base class makes through this hook does
        /// nothing for this collection.
        /// </summary>
        protected override void CheckColorSpacesOK(ITransform xform)
        {
        }

        public IImxAnselOperation GetAnselOperation()
        {
            if (mXforms == null)
            {
                throw new Exception("RdipTransformCollection.GetAnselOperation called, but the collection is not populated correctly (mXforms is null)");
            }

            if (mXforms.Count != 3)
            {
                throw new Exception("RdipTransformCollection.GetAnselOperation called, but the collection is not populated correctly (number of entries in collection = " + mXforms.Count + ")");
            }

            IWrapAnselOperation xform = (mXforms[1] as IWrapAnselOperation);
            if (xform == null)
            {
                throw new Exception("RdipTransformCollection.GetAnselOperation called, but the collection is not populated correctly (middle entry in collection does not implement IWrapAnselOperation)");
            }

            return xform.GetAnselOperation();
        }
    }
}
