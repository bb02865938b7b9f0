/*
 * Holds a hole's rotation angle and a flag saying whether the client set it, and moves both to and
 * from a ROX.HoleDescriptor. ConvertToROXObject checks the session data and cancellation before
 * building a new ROX object. LoadFromROXObject copies the values back and fills in defaults for
 * fields the ROX object marks as unspecified. HoleDescriptorNGLU calls both methods first, so the
 * checks here run before its own work.
 */
#region using statements

using System;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

#endregion

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable()]
    public class HoleDescriptorBase : IHoleDescriptorBase, IConvertToROXObject, ILoadFromROXObject<ROX.HoleDescriptor>
    {

        public HoleDescriptorBase(double rotationAngle, bool clientSetTheRotationAngle)
        {
            RotationAngle = rotationAngle;
            ClientSetTheRotationAngle = clientSetTheRotationAngle;
        }

        #region IHoleDescriptorBase Members

        public virtual double RotationAngle { get; set; }

        public virtual bool ClientSetTheRotationAngle { get; set; }

        #endregion

        #region IConvertToROXObject Members

        public virtual object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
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

            // Any exception inside is swallowed and reported as UnknownError with a null result,
            // so callers must check err rather than catch.
            try
            {
                if (sessionData == null)
                {
                    err = ConversionErrorType.UnknownError;
                    return null;
                }

                // A missing cancellation checker counts as a failure, not as "never cancelled".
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

                ROX.HoleDescriptor roxHoleDescriptorObj = new ROX.HoleDescriptor();

                roxHoleDescriptorObj.RotationAngle = this.RotationAngle;
                // Both Specified flags are always set, so even a 0.0 angle or a false flag is
                // marked present in the ROX object.
                roxHoleDescriptorObj.RotationAngleSpecified = true;
                roxHoleDescriptorObj.ClientSetTheRotationAngle = this.ClientSetTheRotationAngle;
                roxHoleDescriptorObj.ClientSetTheRotationAngleSpecified = true;

                return roxHoleDescriptorObj;
            }
            catch (System.Exception)
            {
                err = ConversionErrorType.UnknownError;
            }
            return null;
        }


        public virtual void DumpROXLabels()
        {
            // No children
        }

        #endregion

        #region ILoadFromROXObject<ROXHoleDescriptor> Members

        public virtual void LoadFromROXObject(ROX.HoleDescriptor obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // This runs before the null check, so it executes even when obj is null.
            this.DumpROXLabels();

            // Have to be able to address the data for load to work
            if (obj == null)
            {
                throw new System.NullReferenceException();
            }

            // Unspecified fields get defaults and overwrite whatever this instance held. For
            // example, a ROX object with neither Specified flag set loads as angle 0.0 with
            // ClientSetTheRotationAngle true.
            if (obj.RotationAngleSpecified)
            {
                RotationAngle = obj.RotationAngle;
            }
            else
            {
                RotationAngle = 0.0;
            }

            if (obj.ClientSetTheRotationAngleSpecified)
            {
                ClientSetTheRotationAngle = obj.ClientSetTheRotationAngle;
            }
            else
            {
                ClientSetTheRotationAngle = true;
            }
        }

        #endregion
    }
}
