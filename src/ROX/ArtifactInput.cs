using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ArtifactInput.
    /// </summary>
    [Serializable]
    public class ArtifactInput : LabeledObject<ArtifactInput>
    {
        public LicensedContent LicensedContent { get; set; }
        public SubsampledImage SubsampledImage { get; set; }
    }
}
