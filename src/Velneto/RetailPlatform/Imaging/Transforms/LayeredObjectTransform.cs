/*
 * Saves the layout settings of the wrapped object mXform when the transform is built, so they can
 * be restored later. SaveDefaults checks mXform for each of four optional interfaces and copies
 * position, rotation, scale and composed size into private fields. LoadDefaults writes those
 * fields back through the same interfaces.
 */
using System;

using IMXDIWCREATIVETEXTCOMPOSEAGGLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    [CLSCompliant(false)]
	public class LayeredObjectTransform : Transform
	{
        public LayeredObjectTransform(object xform,
                                      int precedence, 
                                      string[] inColorSpaces, 
                                      string outColorSpace)
            : base(xform, precedence, 
                   inColorSpaces, outColorSpace)
        {
            // This runs after the base constructor. It is a virtual call, so an override runs
            // before the body of any derived constructor.
            SaveDefaults();
        }

        // Saves default transform settings.
        protected virtual void SaveDefaults()
        {
            // A null object leaves every field at its initializer value.
            if (mXform == null)
            {
                return;
            }
            // Each interface is optional. The 'as' cast gives null when the object lacks it, and
            // that group of settings is then skipped.
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditComposedPosition ptPosition = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditComposedPosition;
            if (ptPosition != null)
            {
                mXLocation = ptPosition.XLocation;
                mYLocation = ptPosition.YLocation;
            }
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation ptRotation = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation;
            if (ptRotation != null)
            {
                mRotationAngle = ptRotation.RotationAngle;
            }
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio ptAspectRatio = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
            if (ptAspectRatio != null)
            {
                mScaleFactor = ptAspectRatio.ScaleFactor;
            }
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite ptComposite = mXform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite;
            if (ptComposite != null)
            {
                mComposedHeight = ptComposite.ComposedHeight;
                mComposedWidth = ptComposite.ComposedWidth;
            }
        }

        /// <summary>
        /// This mirrors SaveDefaults. It writes only through interfaces the object implements, the
        /// same ones SaveDefaults read, so it restores the values saved at construction.
        /// </summary>
        public void LoadDefaults()
        {
            if (mXform == null)
            {
                return;
            }
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditComposedPosition ptPosition = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditComposedPosition;
            if (ptPosition != null)
            {
                ptPosition.XLocation = mXLocation;
                ptPosition.YLocation = mYLocation;
            }
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation ptRotation = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation;
            if (ptRotation != null)
            {
                ptRotation.RotationAngle = mRotationAngle;
            }
            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio ptAspectRatio = mXform as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
            if (ptAspectRatio != null)
            {
                ptAspectRatio.ScaleFactor = mScaleFactor;
            }
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite ptComposite = mXform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite;
            if (ptComposite != null)
            {
                ptComposite.ComposedHeight = mComposedHeight;
                ptComposite.ComposedWidth = mComposedWidth;
            }
        }
        /// <summary>
        /// These fields hold the snapshot between SaveDefaults and LoadDefaults. The X/Y fields and
        /// the height/width fields are each read and written as a pair.
        /// </summary>
        private double mXLocation;
        private double mYLocation;
        private double mRotationAngle;
        private double mScaleFactor = 0.5; // A reasonable starting default.
        private double mComposedHeight = 1.0;
        private double mComposedWidth = 1.0;
    }
}
