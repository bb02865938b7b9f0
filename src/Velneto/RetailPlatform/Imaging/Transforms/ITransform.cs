/*
 * Core contract for a node in a transform chain: each node wraps an underlying transform object,
 * links to an upstream source, declares its input and output color spaces and a precedence, and is
 * reference counted through AddRef and Release.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface ITransform
    {
        object Xform { get; }
        string Label { get; }
        ITransform GetSource();
        void SetSource(ITransform upstreamXform);
        ITransform Source_NoAddRef { get; }
        int AddRef();
        int Release();
        int ReferenceCount { get; }
        int Precedence { get; }
        string[] InputColorSpaces { get; }
        string OutputColorSpace { get; }
        void DumpGraph(string filename, string stuffToAppendToDumpedFile);
        /// <summary>
        /// UnmanagedTransform does not have a name. ManagedTransforms do.
        /// </summary>
        string ControlName { get; }
        void SetCaching(int outCPIndex, bool bDoCaching);
    }
}
