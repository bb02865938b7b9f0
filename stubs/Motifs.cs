// Stand-in for the maker's motif library (Velneto.RetailPlatform.Styles: MotifsManager, IMotif), which holds the
// collage motifs: a motif names the layout styles an automatic collage of it can take. The stand-in makes each motif
// of the layout style files of the system base's NGLU layout styles folder (NGLU-root\NGLULayoutStyles, one
// STYLEID.xml a style, where the composition looks its styles up); with no such folder a motif has no layout style.
using System;
using System.Collections.Generic;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Styles
{
    public interface IMotif
    {
        string MotifId { get; }
        List<string> LayoutStyleIds { get; }
    }

    public class MotifsManager
    {
        private static readonly MotifsManager _instance = new MotifsManager();

        public static MotifsManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The motif of that name; null without a name.</summary>
        public IMotif GetMotif(string motifId)
        {
            if (string.IsNullOrEmpty(motifId))
                return null;

            List<string> styleIds = new List<string>();
            string root = PathAccessor.GetPath("NGLU-root");
            if (!string.IsNullOrEmpty(root))
            {
                string folder = Path.Combine(root, "NGLULayoutStyles");
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.xml"))
                        styleIds.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            return new Motif(motifId, styleIds);
        }

        private class Motif : IMotif
        {
            public Motif(string motifId, List<string> layoutStyleIds)
            {
                MotifId = motifId;
                LayoutStyleIds = layoutStyleIds;
            }

            public string MotifId { get; private set; }
            public List<string> LayoutStyleIds { get; private set; }
        }
    }
}
