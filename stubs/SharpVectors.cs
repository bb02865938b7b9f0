// Stand-in for the SharpVectors SVG library (not served by the registry): SVG documents and elements over System.Xml, whose lengths and points read and write the element's attributes; it renders nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace SharpVectors.Dom
{
    public interface INode
    {
    }

    public interface INodeList
    {
        int Count { get; }
        INode this[int index] { get; }
    }

    public interface IDocument
    {
        INodeList GetElementsByTagName(string tagname);
    }

    // the nodes of a document's XmlNodeList that are DOM nodes
    public class NodeList : INodeList
    {
        private readonly System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>();

        public NodeList(System.Xml.XmlNodeList list)
        {
            foreach (System.Xml.XmlNode node in list)
            {
                if (node is INode) nodes.Add((INode)node);
            }
        }

        public int Count { get { return nodes.Count; } }
        public INode this[int index] { get { return nodes[index]; } }
    }
}

namespace SharpVectors.Dom.Css
{
}

namespace SharpVectors.Dom.Resources
{
}

namespace SharpVectors.Xml
{
    public interface IXmlNode
    {
        XmlNodeList ChildNodes { get; }
    }
}

namespace SharpVectors.Dom.Svg
{
    public interface ISvgRenderer
    {
    }

    public class SvgWindow
    {
        public SvgWindow(long innerWidth, long innerHeight, ISvgRenderer renderer)
        {
            InnerWidth = innerWidth;
            InnerHeight = innerHeight;
            Renderer = renderer;
        }

        public SvgWindow(SvgWindow parentWindow, long innerWidth, long innerHeight)
            : this(innerWidth, innerHeight, parentWindow == null ? null : parentWindow.Renderer)
        {
            ParentWindow = parentWindow;
        }

        public long InnerWidth { get; set; }
        public long InnerHeight { get; set; }
        public ISvgRenderer Renderer { get; set; }
        public SvgWindow ParentWindow { get; private set; }
        public SvgDocument Document { get; set; }

        // reads the SVG file of the url into the window's document
        public void LoadDocument(string url)
        {
            Document = new SvgDocument(this);
            Document.Load(url);
        }

        public virtual DirectoryInfo WorkingDir
        {
            get { return new DirectoryInfo(Directory.GetCurrentDirectory()); }
        }

        public virtual string Source { get; set; }

        // no one to show an alert to
        public virtual void Alert(string message)
        {
        }

        public virtual SvgWindow CreateOwnedWindow(long innerWidth, long innerHeight)
        {
            return new SvgWindow(this, innerWidth, innerHeight);
        }
    }

    // an SVG document is an XML document; Load parses the file as XML
    public class SvgDocument : XmlDocument, SharpVectors.Dom.IDocument
    {
        public SvgElement RootElement
        {
            get { return DocumentElement as SvgElement; }
        }

        SharpVectors.Dom.INodeList SharpVectors.Dom.IDocument.GetElementsByTagName(string tagname)
        {
            return new SharpVectors.Dom.NodeList(GetElementsByTagName(tagname));
        }

        private string url = "";

        public SvgDocument(SvgWindow window)
        {
            Window = window;
        }

        public SvgWindow Window { get; private set; }
        public XmlReaderSettings CustomSettings { get; set; }

        public string Url
        {
            get { return url; }
        }

        public override void Load(string filename)
        {
            url = filename;
            if (CustomSettings == null) { base.Load(filename); return; }
            using (XmlReader reader = XmlReader.Create(filename, CustomSettings))
                base.Load(reader);
        }

        // elements are made as the SVG element classes their names stand for
        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI)
        {
            switch (localName)
            {
                case "svg": return new SvgSvgElement(prefix, localName, namespaceURI, this);
                case "rect": return new SvgRectElement(prefix, localName, namespaceURI, this);
                case "circle": return new SvgCircleElement(prefix, localName, namespaceURI, this);
                case "ellipse": return new SvgEllipseElement(prefix, localName, namespaceURI, this);
                case "line": return new SvgLineElement(prefix, localName, namespaceURI, this);
                case "path": return new SvgPathElement(prefix, localName, namespaceURI, this);
                case "polygon": return new SvgPolygonElement(prefix, localName, namespaceURI, this);
                case "polyline": return new SvgPolylineElement(prefix, localName, namespaceURI, this);
                // These four names get no element class of their own, so a g, image, text or use
                // element is only an SvgTransformableElement here, whereas SharpVectors gives them
                // their own classes such as SvgGElement and SvgImageElement.
                case "g": case "image": case "text": case "use": return new SvgTransformableElement(prefix, localName, namespaceURI, this);
                default: return new SvgElement(prefix, localName, namespaceURI, this);
            }
        }

        // the canvas size stays what the document says
        public void SaveCanvasSizeToDoc()
        {
        }
    }

    public class SvgLength
    {
        private readonly XmlElement element;
        private readonly string attribute;

        public SvgLength(XmlElement element, string attribute)
        {
            this.element = element;
            this.attribute = attribute;
        }

        // the attribute's number (user units); 0 when it is missing or not a number
        public double Value
        {
            get
            {
                double v;
                string text = element.GetAttribute(attribute).Trim();
                int unit = text.Length;
                while (unit > 0 && char.IsLetter(text[unit - 1])) unit--;
                // Trailing unit letters are cut off and the bare number is returned, so "2cm"
                // reads 2 and "12px" reads 12, where the SVG DOM's value is in user units and
                // would convert the centimetres; a percent sign is not a letter, so "50%" does not
                // parse and reads 0.
                return double.TryParse(text.Substring(0, unit), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
            set
            {
                element.SetAttribute(attribute, value.ToString("R", CultureInfo.InvariantCulture));
            }
        }
    }

    public class SvgAnimatedLength
    {
        public SvgAnimatedLength(XmlElement element, string attribute)
        {
            AnimVal = new SvgLength(element, attribute);
            // AnimVal and BaseVal are one object here, so writing AnimVal.Value changes the
            // element's attribute; in the SVG DOM animVal is read-only and only baseVal may be
            // set.
            BaseVal = AnimVal;
        }

        public SvgLength AnimVal { get; private set; }
        public SvgLength BaseVal { get; private set; }
    }

    public class SvgElement : XmlElement, SharpVectors.Dom.INode, SharpVectors.Xml.IXmlNode
    {
        public SvgElement(string prefix, string localname, string ns, XmlDocument doc)
            : base(prefix, localname, ns, doc)
        {
        }

        public string Id
        {
            get { return GetAttribute("id"); }
            set { SetAttribute("id", value); }
        }

        protected SvgAnimatedLength Length(string attribute)
        {
            return new SvgAnimatedLength(this, attribute);
        }
    }

    public class SvgTransformableElement : SvgElement
    {
        public SvgTransformableElement(string prefix, string localname, string ns, XmlDocument doc)
            : base(prefix, localname, ns, doc)
        {
        }

        // the lengths and points are read from the attributes each time: nothing cached to bring up to date
        public void UpdateAttributes()
        {
        }
    }

    public class SvgSvgElement : SvgTransformableElement
    {
        public SvgSvgElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }
    }

    public class SvgRectElement : SvgTransformableElement
    {
        public SvgRectElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public SvgAnimatedLength X { get { return Length("x"); } }
        public SvgAnimatedLength Y { get { return Length("y"); } }
        public SvgAnimatedLength Width { get { return Length("width"); } }
        public SvgAnimatedLength Height { get { return Length("height"); } }
        public SvgAnimatedLength Rx { get { return Length("rx"); } }
        public SvgAnimatedLength Ry { get { return Length("ry"); } }
    }

    public class SvgCircleElement : SvgTransformableElement
    {
        public SvgCircleElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public SvgAnimatedLength Cx { get { return Length("cx"); } }
        public SvgAnimatedLength Cy { get { return Length("cy"); } }
        public SvgAnimatedLength R { get { return Length("r"); } }
    }

    public class SvgEllipseElement : SvgTransformableElement
    {
        public SvgEllipseElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public SvgAnimatedLength Cx { get { return Length("cx"); } }
        public SvgAnimatedLength Cy { get { return Length("cy"); } }
        public SvgAnimatedLength Rx { get { return Length("rx"); } }
        public SvgAnimatedLength Ry { get { return Length("ry"); } }
    }

    public class SvgLineElement : SvgTransformableElement
    {
        public SvgLineElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public SvgAnimatedLength X1 { get { return Length("x1"); } }
        public SvgAnimatedLength Y1 { get { return Length("y1"); } }
        public SvgAnimatedLength X2 { get { return Length("x2"); } }
        public SvgAnimatedLength Y2 { get { return Length("y2"); } }
    }

    public class SvgPointF
    {
        public SvgPointF(double x, double y)
        {
            ValueX = x;
            ValueY = y;
        }

        public double ValueX { get; set; }
        public double ValueY { get; set; }
    }

    // a path's "d" text; its points are the numbers of the text taken two by two
    public class SvgPathSegList
    {
        public SvgPathSegList(string pathText)
        {
            PathText = pathText;
        }

        public string PathText { get; set; }

        public IEnumerable<SvgPointF> Points
        {
            get
            {
                var numbers = new List<double>();
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(PathText ?? "", @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?"))
                    numbers.Add(double.Parse(m.Value, CultureInfo.InvariantCulture));
                // Path commands are skipped and the numbers are paired in order, so "M0,0 L10,20
                // H30" gives (0,0) and (10,20) and drops the 30, though H30 draws to x 30. A
                // relative "l5 5" gives (5,5), not a point offset from the last one. The SVG DOM
                // path segment list keeps each command with its own arguments instead.
                for (int i = 0; i + 1 < numbers.Count; i += 2)
                    yield return new SvgPointF(numbers[i], numbers[i + 1]);
            }
        }
    }

    public class SvgPathElement : SvgTransformableElement
    {
        public SvgPathElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public object PathSegList
        {
            get { return new SvgPathSegList(GetAttribute("d")); }
        }
    }

    public class SvgPoint
    {
        public SvgPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public interface ISvgPointList
    {
        uint NumberOfItems { get; }
        SvgPoint GetItem(uint index);
        SvgPoint ReplaceItem(SvgPoint newItem, uint index);
    }

    // the element's "points" attribute as a list; a replaced point is written back to the attribute
    public class SvgPointList : ISvgPointList
    {
        private readonly XmlElement element;
        private readonly List<SvgPoint> points = new List<SvgPoint>();

        public SvgPointList(XmlElement element)
        {
            this.element = element;
            var numbers = new List<double>();
            foreach (string part in element.GetAttribute("points").Split(new[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double v;
                if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) numbers.Add(v);
            }
            for (int i = 0; i + 1 < numbers.Count; i += 2) points.Add(new SvgPoint(numbers[i], numbers[i + 1]));
        }

        public uint NumberOfItems
        {
            get { return (uint)points.Count; }
        }

        public SvgPoint GetItem(uint index)
        {
            return points[(int)index];
        }

        public SvgPoint ReplaceItem(SvgPoint newItem, uint index)
        {
            points[(int)index] = newItem;
            var text = new System.Text.StringBuilder();
            foreach (SvgPoint p in points)
                text.Append(text.Length == 0 ? "" : " ").Append(p.X.ToString("R", CultureInfo.InvariantCulture)).Append(',').Append(p.Y.ToString("R", CultureInfo.InvariantCulture));
            element.SetAttribute("points", text.ToString());
            return newItem;
        }
    }

    public class SvgPolyElement : SvgTransformableElement
    {
        public SvgPolyElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }

        public ISvgPointList AnimatedPoints
        {
            // Each read parses the points attribute anew, and ReplaceItem writes back to it; in
            // the SVG DOM animatedPoints is a read-only list and only points may be changed.
            get { return new SvgPointList(this); }
        }
    }

    public class SvgPolygonElement : SvgPolyElement
    {
        public SvgPolygonElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }
    }

    public class SvgPolylineElement : SvgPolyElement
    {
        public SvgPolylineElement(string prefix, string localname, string ns, XmlDocument doc) : base(prefix, localname, ns, doc) { }
    }
}
