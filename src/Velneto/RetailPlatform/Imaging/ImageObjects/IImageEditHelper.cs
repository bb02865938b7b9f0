using System;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// True if the intentended semantics are followed, this interface could very easily be used in 3rd party extensions ROX.OperationList
    /// implementations (and so Edit Graphs would not be limited to only being made of concete PPS types).
    /// 
    /// This object manages the state of a single one-shot transform (i.e. - one which can be fed from an ROX.OperationList).  You can
    /// indeed subclass this interface for multi-shot transforms, but BeginEdit() would need to acknowledge that possibility.
    /// 
    /// Every concrete IImageEditHelper implementation is responsible for releasing / cleaning-up the transforms which it managed after
    /// each operation.  The user-facing programming model I've attempted to create requires those who subclass this interface to 
    /// initialize and cleanup on their own...this is (of course) because these editors all operator (indirectly) on an ROX.OperationList
    /// and each instance of your object could indeed be potentially be connected on multiple ROX.OperationList instances (at different node
    /// locations or multiple locations...who knows?)!
    /// 
    /// For all accomodating edit graph instances on multiple different topelines, one must only work in flat edit graphs and you must not
    /// rewire your knotlines.  This way the editgraph concatonation behavior described above absolutely remains intuitive.
    /// </summary>
    public interface IImageEditHelper : IInitTransforms, ICloneable
    {
        //--------------------------------------------------------------------------------------
        void Init(string editName, IImageDataSupplier imageDataSupplier);

        //--------------------------------------------------------------------------------------
        string Name
        {
            get;
        }

        //--------------------------------------------------------------------------------------
        EditHelperOriginalState OriginalState
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------
        bool InChain
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------
        void BeginEdit(object transformList);

        //--------------------------------------------------------------------------------------
        void EndEdit(bool bCommit);

        //--------------------------------------------------------------------------------------
        void DiscardTransformReferences();

        //--------------------------------------------------------------------------------------
        void GetTransformsForEditing(ITransformList transformList);

        //--------------------------------------------------------------------------------------
        bool EditValuesChanged
        {
            get;
        }

        //--------------------------------------------------------------------------------------
        string GetSummary(int indent);

        //--------------------------------------------------------------------------------------
        /// <summary>
        /// Editing refers to edit transforms - such as rotate and crop.
        /// </summary>
        bool Editing
        {
            get; 
        }

        //--------------------------------------------------------------------------------------
        /// <summary>
        /// UserApplied indicates that a user-applied edit transform exists in this instance.
        /// </summary>
        bool UserApplied
        {
            get; 
            set; 
        }

        /// <summary>
        /// Gets the precedence of the edit within a cascaded edit system.
        /// </summary>
        int Precedence
        {
            get;
        }
    }
}
