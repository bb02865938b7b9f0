/*
 * Extends the base hole descriptor with a region identifier that travels to and from the
 * ROX.HoleDescriptor. Conversion and loading each delegate first to the base class for the angle
 * fields and its checks, then handle RegionID, copying it only when it is non-empty. DumpROXLabels
 * and LoadFromROXObject hide the base methods rather than override them. A call through a
 * HoleDescriptorBase-typed reference therefore runs the base version and skips RegionID.
 */
#region using statements

using System;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

#endregion

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable()]
    public class HoleDescriptorNGLU : HoleDescriptorBase, IHoleDescriptorNGLU, IConvertToROXObject, ILoadFromROXObject<ROX.HoleDescriptor>
    {
        public HoleDescriptorNGLU(double rotationAngle, bool clientSetTheRotationAngle, string regionID)
            :base(rotationAngle,clientSetTheRotationAngle)
        {
            RegionID = regionID;
        }

        #region IHoleDescriptorNGLU Members

        public string RegionID { get; set; }

        #endregion

        #region IConvertToROXObject Members

        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            //
            // Known ConversionErrorType states:
            // - ConversionErrorType.Success - No error
            // - ConversionErrorType.UnknownError - Exception thrown.
            // - ConversionErrorType.AbortedByUser - User aborted the conversion.
            //
            // Not known ConversionErrorType states:
            // - ConversionErrorType.PathOrFileNotFound

            err = ConversionErrorType.Success;

            // The base call returns null with a non-Success err on missing session data, a missing
            // checker, cancellation or an exception, and the next test passes that result straight
            // on.
            ROX.HoleDescriptor roxHoleDescriptorObj = (ROX.HoleDescriptor)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);

            if (err != ConversionErrorType.Success)
            {
                return null;
            }

            try
            {
                if (sessionData == null)
                {
                    err = ConversionErrorType.UnknownError;
                    return null;
                }

                // Cancellation is checked again here, so a request made during the base conversion
                // still aborts with AbortedByUser.
                if (check == null)
                {
                    err = ConversionErrorType.UnknownError;
                    return null;
                }
                else if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.AbortedByUser;
                    return null;
                }


                // A null or empty RegionID is not written, which leaves the ROX object's RegionID
                // at whatever its constructor gave it.
                if (false == string.IsNullOrEmpty(this.RegionID))
                {
                    roxHoleDescriptorObj.RegionID = this.RegionID;
                }

                return roxHoleDescriptorObj;
            }
            catch (System.Exception)
            {
                err = ConversionErrorType.UnknownError;
            }
            return null;
        }

         public new virtual void DumpROXLabels()
         {
            // No children
        }

        #endregion

        #region ILoadFromROXObject<ROX.HoleDescriptor> Members

        public new virtual void LoadFromROXObject(ROX.HoleDescriptor obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // The base load sets the angle fields first, and it throws on a null obj before this
            // method's own null check is reached.
            base.LoadFromROXObject(obj, order, sessionData, tracker);
            
            // Have to be able to address the data for load to work
            if (obj == null)
            {
                throw new System.NullReferenceException();
            }

            // A null or empty RegionID in the ROX object keeps this instance's current RegionID
            // instead of clearing it.
            if (false == string.IsNullOrEmpty(obj.RegionID))
            {
                this.RegionID = obj.RegionID;
            }
        }

        #endregion
    }
}
