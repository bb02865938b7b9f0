/*
 * Holds a layer's position and rotation in fields that mirror attributes of an image transform
 * chain. The constructor fills these fields from configured defaults. Any setter call that changes
 * a value first calls InitWritableAttributes, which reads the current position and rotation from a
 * chain before the new value is stored. InitTransforms later writes the fields back onto each
 * matching transform in a list, but only once the writable attributes are marked initialized. The
 * same three values are added to text summaries, copied into and out of ROX objects, and copied
 * onto clones.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.BusinessObjects;

using ROX;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public abstract class LayeredMoveableObject : LayeredObject, ILoadFromROXObject<ROX.LayeredMoveableObject>
    {
        /// <summary>
        /// Setters compare with exact double equality, so assigning the value already held does
        /// nothing and skips initialization.
        /// </summary>
        private double mXLocation;
        private double mYLocation;
        private double mRotationAngle;

        public LayeredMoveableObject()
        {
            // These go through the property setters, so a configured value other than the field
            // default of 0 calls InitWritableAttributes during construction.
            RotationAngle = Cfg.GetDouble(ConfigKeyPath, "RotationAngle", 0.0);
            ScaleFactor = Cfg.GetDouble(ConfigKeyPath, "ScaleFactor", 0.5);
            XLocation = Cfg.GetDouble(ConfigKeyPath, "XLocation", 0.0);
            YLocation = Cfg.GetDouble(ConfigKeyPath, "YLocation", 0.0);
        }

        /// <summary>
        /// The capability properties below return fixed values and do not depend on any state.
        /// </summary>
        public override Movability Movability
        {
            get
            {
                return Movability.Movable;
            }
        }

        public override Rotatability Rotatability
        {
            get
            {
                return Rotatability.Rotatable;
            }
        }

        public override double RotationAngle
        {
            get
            {
                return mRotationAngle;
            }
            set
            {
                if (mRotationAngle != value)
                {
                    // This must run before the assignment because it overwrites mRotationAngle
                    // with the chain's value; assigning first would lose the new angle.
                    InitWritableAttributes(null);

                    mRotationAngle = value;
                }
            }
        }

        public override ScaleApplicationMode ScaleApplicationMode
        {
            get
            {
                return ScaleApplicationMode.ApplyToParentShortSide;
            }
        }

        public override Sizeability Sizeability
        {
            get
            {
                return Sizeability.Sizeable;
            }
        }

        public override double XLocation
        {
            get
            {
                return mXLocation;
            }
            set
            {
                if (mXLocation != value)
                {
                    // Same order as in RotationAngle: the chain value is loaded first, then the
                    // new location replaces it.
                    InitWritableAttributes(null);

                    mXLocation = value;
                }
            }
        }

        public override double YLocation
        {
            get
            {
                return mYLocation;
            }
            set
            {
                if (mYLocation != value)
                {
                    // Initialization first, then assignment, so the caller's value is the one
                    // kept.
                    InitWritableAttributes(null);

                    mYLocation = value;
                }
            }
        }

        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // If the writable attributes have never been initialized; i.e., the user hasn't out
            // of the box modified any values, then there's no reason to push them back to the
            // underlying transforms. We skip setting away
            if (mWritableAttributesInitialized == false)
            {
                return;
            }

            // Each transform is tested separately for the position and rotation interfaces; a
            // transform may support one, both or neither, and unsupported ones are left unchanged.
            int xformCount = xformList.Count;
            for (int i = 0; i < xformCount; i++)
            {
                ITransform xform = xformList.At(i);
                try
                {
                    // Apply imported attributes
                    IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition cPos =
                        xform.Xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition; 
                    if (cPos != null)
                    {
                        cPos.XLocation = mXLocation;
                        cPos.YLocation = mYLocation;
                    }

                    IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation rot =
                        xform.Xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation;
                    if (rot != null)
                    {
                        rot.RotationAngle = mRotationAngle;
                    }
                }
                finally
                {
                    // Release our reference since transforms are ref counted
                    xform.Release();
                    xform = null;
                }
            }

            // The base pushes its own attributes after this class's values. The early return above
            // also skips this call when nothing has been initialized.
            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

        #region ISummarize Members

        public override string GetSummary(int indentCount)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetSummary(indentCount));

            string s = "";
            if (indentCount > 0)
            {
                // The format pads an empty string to the given width; for example indentCount 3
                // gives "{0,3}", so three spaces plus four more makes seven. Zero or a negative
                // count gives only the four spaces.
                s = string.Format("{0," + indentCount.ToString() + "}", "");
            }
            s += "    ";

            sb.Append(s);
            sb.Append("XLocation = " + XLocation.ToString() + "\n");
            sb.Append(s);
            sb.Append("YLocation = " + YLocation.ToString() + "\n");
            sb.Append(s);
            sb.Append("Rotation = " + RotationAngle.ToString() + "\n");

            return sb.ToString();
        }

        #endregion ISummarize Members

        #region IConvertToROXObject Members

        public override Object ConvertToROXObject(Order order, object relatedObj,
            SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;

            try
            {
                // A cancelled conversion returns null with Cancelled before the base conversion
                // starts.
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }
                
                // The base call writes into the same err, so its status reaches the caller, and
                // this object is still returned whatever status the base reports.
                return new ROX.LayeredMoveableObject
                {
                    LayeredObject = (ROX.LayeredObject)base.ConvertToROXObject(order,
                        relatedObj, sessionData, check, out err),
                    XLocation = XLocation,
                    YLocation = YLocation,
                    Rotation = RotationAngle
                };
            }
            catch (Exception exc)
            {
                this.Log.LogErr("Unexpected exception in LayeredMoveableObject.ConvertToROXObject: {0}",
                    exc.ToString());
                // Any exception from this method or the base conversion ends as InternalError with
                // a null result.
                err = ConversionErrorType.InternalError;
            }
            return null;
        }

        /// <summary>
        /// Only delegates; this class adds no labels of its own.
        /// </summary>
        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }
        #endregion IConvertToROXObject Members

        #region ILoadFromROXObject<ROX.LayeredMoveableObject> Members

        public void LoadFromROXObject(ROX.LayeredMoveableObject roxLayeredObj, Order order,
            SessionData sessionData, ITrackLoadProgress tracker)
        {
            // The base state is loaded first. The three values then go through the setters, so any
            // that differ from the current value trigger InitWritableAttributes before being
            // stored.
            base.LoadFromROXObject(roxLayeredObj.LayeredObject, order, sessionData, tracker);

            XLocation = roxLayeredObj.XLocation;
            YLocation = roxLayeredObj.YLocation;
            RotationAngle = roxLayeredObj.Rotation;
        }
        
        #endregion ILoadFromROXObject<ROX.LayeredMoveableObject> Members

        #region Attribute Initializers

        protected override void InitWritableAttributes(ITransform xform)
        {
            // Returns at once when the flag is already set, so the chain is read only while it is
            // unset.
            if (mWritableAttributesInitialized == true)
            {
                return;
            }

            bool createdChain = false;

            try
            {
                // Init any non-source attributes that need both source and chain information
                if (xform == null)
                {
                    // When no transform is passed in, a chain is built at this object's ImageSize
                    // in sRGB 8-bit and its status is checked. Only this locally built chain is
                    // released in finally; a transform the caller passes in stays the caller's to
                    // release.
                    createdChain = true;
                    xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
                    ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTransform)xform.Xform).StatusOK();
                }

                // These are direct casts, unlike the as-casts in InitTransforms, so a chain that
                // lacks either interface throws InvalidCastException.
                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition pos =
                    (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition)xform.Xform;
                mXLocation = pos.XLocation;
                mYLocation = pos.YLocation;

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation rot =
                    (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation)xform.Xform;
                mRotationAngle = rot.RotationAngle;

                // The base reads its own attributes from the same transform after these fields are
                // filled.
                base.InitWritableAttributes(xform);
            }
            finally
            {
                if (createdChain)
                {
                    if (xform != null)
                    {
                        xform.Release();
                        xform = null;
                    }
                }
            }
        }

        #endregion Attribute Initializers

        #region Clone Implementation

        /// <summary>
        /// Values are copied through the clone's IEditableLayer setters, so each value that differs
        /// on the clone runs the clone's InitWritableAttributes first. A clone that does not
        /// implement IEditableLayer throws on the cast.
        /// </summary>
        protected override void CloneMembers(ILayeredObject clone)
        {
            base.CloneMembers(clone);

            ((IEditableLayer)clone).XLocation = XLocation;
            ((IEditableLayer)clone).YLocation = YLocation;
            ((IEditableLayer)clone).RotationAngle = RotationAngle;
        }

        #endregion Clone Implementation
    }
}
