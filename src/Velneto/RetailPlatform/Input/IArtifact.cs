using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// Something the kiosk makes from other inputs (a generated movie, a composite): it holds up to
    /// MaxNumberOfInputs inputs by index (implemented by Artifact).
    /// </summary>
    public interface IArtifact
    {
        /// <summary>How many inputs the artifact takes.</summary>
        int MaxNumberOfInputs { get; }
        /// <summary>How many inputs it holds now.</summary>
        int CurrentNumberOfInputs { get; }
        /// <summary>The input at <paramref name="index"/> (null where there is none).</summary>
        IConvertArtifactInput this[int index] { get; set; }
        /// <summary>Adds an input at the end; false when the artifact is full.</summary>
        bool AddInput(IConvertArtifactInput input);
        /// <summary>Puts an input at <paramref name="index"/>.</summary>
        void Insert(int index, IConvertArtifactInput input);
        /// <summary>Removes an input; false when it was not held.</summary>
        bool RemoveInput(IConvertArtifactInput input);
        /// <summary>Removes and returns the input at <paramref name="index"/>.</summary>
        IConvertArtifactInput RemoveAt(int index);
        /// <summary>Where an input is held, -1 when it is not.</summary>
        int IndexOf(IConvertArtifactInput targetInput);
    }
}
