using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Artifact.
    /// </summary>
    [Serializable]
    public class Artifact : LabeledObject<Artifact>
    {
        public GeneratedMovie GeneratedMovie { get; set; }
        public ArtifactInput[] Input { get; set; }
        public LayeredComposite LayeredComposite { get; set; }
    }
}
