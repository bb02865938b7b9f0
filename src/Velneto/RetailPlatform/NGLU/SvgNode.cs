namespace Velneto.RetailPlatform.NGLU
{
    using System.Collections.Generic;

    public class SvgNode
    {
        public string AspRegKey { get; set; } // Svg layouts dir root name, and num regions per layout in directory

        public SNodes S { get; set; }

        public class SNodes
        {
            public List<SNode> Nodes { get; set; }
        }

        public class SNode
        {
            public string FilterKey { get; set; } // svgGeometry + QtyPerPart + Aspect
            public string Title { get; set; } // svg layout file name
        }
    }
}
