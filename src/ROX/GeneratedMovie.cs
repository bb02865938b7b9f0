using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) GeneratedMovie.
    /// </summary>
    [Serializable]
    public class GeneratedMovie : LabeledObject<GeneratedMovie>
    {
        public string FileName { get; set; }
        public bool PanZoom { get; set; }
        public string Theme { get; set; }
        public string[] Title { get; set; }
    }
}
