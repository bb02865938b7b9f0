/*
 * Temporarily turns a calendar back-cover part upside down and later restores it, using the part's
 * reorient edit. The constructor checks that the part is a back cover of a duplex product whose
 * "FlipBackCover" property is true, reads the current orientation, writes its 180-degree
 * counterpart and commits the edit. PostAddObjectToOrder then writes the saved orientation back.
 * Each edit is committed with EndEdit(true) on success; on any failure it is cancelled with
 * EndEdit(false) and the original exception is rethrown.
 */
using Velneto.RetailPlatform.Imaging.EditHelpers;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>
    /// Handles rotating the back cover of a duplex calendar by 180 degrees in
    /// the AddObjectToOrder operation that happens at the end of IConvertObject,
    /// then undoes the rotation after the rest of AddObjectToOrder has done its thing.
    /// </summary>
    internal class BackCoverAddObjectToOrderHelper
    {
        /// <summary>
        /// Set only once the flip has been committed, so a non-null value means a restore is still
        /// owed.
        /// </summary>
        private Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPartInternal mBackCover;
        /// <summary>
        /// Orientation read before the flip; PostAddObjectToOrder writes it back.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.Common.Orientation mOrigOrientation;

        public BackCoverAddObjectToOrderHelper(Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPartInternal part)
        {
            mBackCover = null;
            // Parts that are not eligible leave mBackCover null, which makes PostAddObjectToOrder
            // do nothing.
            if (!IsBackCover(part) || !ShouldFlipBackCover(part)) { return; }

            var reorientHelper = BeginEdit(part, Velneto.RetailPlatform.Imaging.Common.EditNames.ReorientName, false);
            try
            {
                mOrigOrientation = reorientHelper.ReadNamedOrientationParameter(ReorientHelper.parmOrientation);
                // Rotate180 reads mOrigOrientation, so it must be assigned on the line above
                // first.
                reorientHelper.WriteNamedOrientationParameter(ReorientHelper.parmOrientation, Rotate180(mOrigOrientation));
            }
            catch
            {
                CancelEdit(part);
                throw;
            }

            part.EndEdit(true);
            // Assigned after EndEdit(true) succeeds, so a failed flip never triggers a restore.
            mBackCover = part;
        }

        public BackCoverAddObjectToOrderHelper PostAddObjectToOrder()
        {
            if (mBackCover != null)
            {
                var part = mBackCover;
                // Cleared before the restore edit begins, so a second call, or a call after a
                // failed restore, does not write the orientation again.
                mBackCover = null;
                var reorientHelper = BeginEdit(part, Velneto.RetailPlatform.Imaging.Common.EditNames.ReorientName, false);
                try
                {
                    reorientHelper.WriteNamedOrientationParameter(ReorientHelper.parmOrientation, mOrigOrientation);
                }
                catch
                {
                    CancelEdit(part);
                    throw;
                }

                part.EndEdit(true);
            }

            // Returns null so the caller can assign the result back and drop its reference to this
            // helper.
            return null;
        }

        private bool IsBackCover(Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart part)
        {
            return part != null && Velneto.RetailPlatform.SpecialtyProduct.Common.PartType.BackCover == part.PartType;
        }

        private bool ShouldFlipBackCover(Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart part)
        {
            var sp = part.MySpecialtyProduct;
            if (sp == null || !sp.IsDuplex) { return false; }
            // The property defaults to "false"; bool.Parse throws on any value that is not "true"
            // or "false", ignoring case.
            return bool.Parse((string)sp.GetProductProperty("FlipBackCover", "false", true));
        }

        /// <summary>
        /// Each of the four orientations maps to its opposite, for example Landscape to
        /// Landscape180 and back, so applying it twice returns the start value.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.Common.Orientation Rotate180(Velneto.RetailPlatform.Imaging.Common.Orientation currOrientation)
        {
            switch (mOrigOrientation)
            {
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Portrait: return Velneto.RetailPlatform.Imaging.Common.Orientation.Reverse;
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Reverse: return Velneto.RetailPlatform.Imaging.Common.Orientation.Portrait;
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Landscape: return Velneto.RetailPlatform.Imaging.Common.Orientation.Landscape180;
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Landscape180: return Velneto.RetailPlatform.Imaging.Common.Orientation.Landscape;
                default: throw new System.Exception(string.Format("Unrecognized Orientation value: {0}", currOrientation));
            }
        }

        private Velneto.RetailPlatform.Imaging.Common.IEditFormHelper BeginEdit(Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage editor, string editName, bool renderable)
        {
            // A null helper is turned into an exception so that callers can use the result without
            // checking it.
            var helper = editor.BeginEdit(editName, renderable);
            if (helper == null)
            {
                throw new System.Exception(string.Format(
                    "Velneto.RetailPlatform.Calendar.BackCoverAddObjectToOrderHelper could not apply edit to back cover (BeginEdit(\"{0}\",{1}) returned null)",
                    editName, renderable));
            }
            return helper;
        }

        /// <summary>
        /// Calls editor.EndEdit(false), swallows any exceptions. Intended for use in cleaning up
        /// after a preceding exception.
        /// </summary>
        private void CancelEdit(Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage editor)
        {
            // Any exception from the cancel is dropped, so the caller's rethrow reports the first
            // failure.
            try { editor.EndEdit(false); }
            catch { /* swallow exceptions; we're just going to throw the original one later */ }
        }
    }
}
