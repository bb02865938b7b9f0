/*
 * Declares a disposable contract for editing an image's mask. It exposes the original and masked
 * images, a begin and end pair with an InMaskEdit flag, and the editable mask itself. It also
 * covers discard and commit with a pending-commit flag, plus saving the mask in a default or a
 * chosen file type. Because it extends IDisposable, whoever holds an instance is responsible for
 * disposing it.
 */
using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //----------------------------------------------------------------------------------------------
    /// <summary>
    /// 
    /// Internal usage ONLY - UNSTABLE - DO NOT use without explicit authorization!
    /// 
    /// </summary>
    public interface IDoMaskEdits : IDisposable
    {
        //------------------------------------------------------------------------------------------
        Image OriginalUserImage
        {
            get;
        }

        //------------------------------------------------------------------------------------------
        Image MaskedUserImage
        {
            get;
        }

        //------------------------------------------------------------------------------------------
        void BeginMaskEdit();

        //------------------------------------------------------------------------------------------
        void EndMaskEdit();

        //------------------------------------------------------------------------------------------
        bool InMaskEdit
        {
            get;
        }

        //------------------------------------------------------------------------------------------
        IEditableMask EditableMask
        {
            get;
        }

        /// <summary>
        ///        Discards any changes made during the present mask edits.  Original edit states are restored.
        /// </summary>
        void DiscardMaskEdits();

        //------------------------------------------------------------------------------------------
        void CommitMaskEdits();

        //------------------------------------------------------------------------------------------
        MaskFileType DefaultMaskFileType
        {
            // The parameterless and filename-only save overloads take no file type, while the
            // third names one explicitly; DefaultMaskFileType and SupportedMaskFileTypes describe
            // the choices an implementer offers.
            get;
        } 

        //------------------------------------------------------------------------------------------
        MaskFileType[] SupportedMaskFileTypes
        {
            get;
        }

        //------------------------------------------------------------------------------------------
        void SaveMaskToFile();

        //------------------------------------------------------------------------------------------
        void SaveMaskToFile(string maskFilename);

        //------------------------------------------------------------------------------------------
        void SaveMaskToFile(string maskFilename, MaskFileType maskFileType);

        //------------------------------------------------------------------------------------------
        bool MaskEditsCommitPending
        {
            get;
        }

    }
}
