/*
 * Holds one SVG layout description (overall and part sizes, grid counts, an aspect value, a root
 * path, a point list, per-part quantities and template names) and two comparers for sorting lists
 * of such layouts. The aspect comparer orders nodes by Aspect, largest first, and the geometry
 * comparer orders them by lower-cased RootPath in descending order. Equals compares the scalar
 * fields exactly and treats each of the three lists as an unordered collection by sorting copies.
 * Clone gives the copy its own lists, so changing one node's lists never changes the other's.
 */
namespace Velneto.RetailPlatform.NGLU
{
    using Velneto.RetailPlatform.Styles;

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public class NGLUSvgRootNodeAspectComparer : IComparer<NGLUSvgRootNode>
    {
        /// <summary>
        /// Used for Sorting SvgRootNodes by Aspect so we can then
        /// start searching thru the (hundreds?) of svg layouts associated with
        /// that Aspect
        ///   IComparer.Compare(x,y)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public int Compare(NGLUSvgRootNode a, NGLUSvgRootNode b)
        {
            double x = a.Aspect;
            double y = b.Aspect;

            // Comparing y against x reverses the usual order: with a.Aspect 1.5 and b.Aspect 2.0
            // this returns 1, so b sorts ahead of a. A NaN aspect is neither greater nor less than
            // any value, so it compares as 0 with every node.
            if (y > x)
            {
                return 1; //a before y(greater x first in list).
            }
            else if (y < x)
            {
                return -1; //a after y(lower x later in list).
            }
            else
            {
                return 0; //a and y are the same.
            }
        }
    }

    /// <summary>
    /// Orders nodes by RootPath ignoring letter case, in descending order; both RootPath values
    /// must be non-null because ToLower is called on them.
    /// </summary>
    public class NGLUSvgRootNodeGeometryComparer : IComparer<NGLUSvgRootNode>
    {
        public int Compare(NGLUSvgRootNode a, NGLUSvgRootNode b)
        {
            string x = a.RootPath.ToLower();
            string y = b.RootPath.ToLower();

            // Because y.CompareTo(x) is used, a path such as "zeta" sorts ahead of "alpha".
            if (y.CompareTo(x) == 1)
            {
                return 1; //a before y(greater x first in list).
            }
            else if (y.CompareTo(x) == -1)
            {
                return -1;//a after y(lower x later in list).
            }
            else
            {
                return 0; //a and y are the same.
            }
        }
    }

    public class NGLUSvgRootNode
    {
        /// <summary>
        /// The hash mixes only the row and column counts and two list sizes. Nodes that Equals
        /// reports as equal always have these four values in common, so they produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + NumberRows;
                hash = hash * 31 + NumberColumns;
                hash = hash * 31 + Geometry.Count;
                hash = hash * 31 + QtyPerPart.Count;
                return hash;
            }
        }

        public override bool Equals(Object obj)
        {
            if (Object.ReferenceEquals(null, obj))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class is never
            // equal to a base instance.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            return Equals(obj as NGLUSvgRootNode);
        }

        public bool Equals(NGLUSvgRootNode svgRootNode)
        {
            if (Object.ReferenceEquals(null, svgRootNode))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, svgRootNode))
            {
                return true;
            }

            bool geometryEq = false;
            bool qtyPerPartEq = false;
            bool templatesEq = false;
            int i = 0;

            // Geometry is compared as a multiset: sorted copies (by X, then Y) leave the original
            // lists in their order. For example, {(1,2),(0,5)} and {(0,5),(1,2)} both sort to
            // [(0,5),(1,2)], every position matches, i reaches 2, and the lists count as equal.
            if (  0 == Geometry.Count
                  && 0 == svgRootNode.Geometry.Count
               )
            {
                geometryEq = true;
            }
            else if (Geometry.Count == svgRootNode.Geometry.Count)
            {
                List<PointF> geometryA = new List<PointF>(Geometry);
                List<PointF> geometryB = new List<PointF>(svgRootNode.Geometry);
                geometryA.Sort((p, q) => p.X != q.X ? p.X.CompareTo(q.X) : p.Y.CompareTo(q.Y));
                geometryB.Sort((p, q) => p.X != q.X ? p.X.CompareTo(q.X) : p.Y.CompareTo(q.Y));
                i = 0;
                for (int j = 0; j < Geometry.Count; j++)
                {
                    if (geometryA[j].X == geometryB[j].X)
                    {
                        if (geometryA[j].Y == geometryB[j].Y)
                        {
                            i++;
                        }
                    }
                }
                if (i == Geometry.Count)
                {
                    geometryEq = true;
                }
            }

            // Quantities are compared the same way, so [3,1] equals [1,3], while [1,1,3] does not
            // equal [1,3,3].
            if ( 0 == QtyPerPart.Count
                   && 0 == svgRootNode.QtyPerPart.Count
               )
            {
                qtyPerPartEq = true;
            }
            else if (QtyPerPart.Count == svgRootNode.QtyPerPart.Count)
            {
                List<int> qtyA = new List<int>(QtyPerPart);
                List<int> qtyB = new List<int>(svgRootNode.QtyPerPart);
                qtyA.Sort();
                qtyB.Sort();

                i = 0;
                for (int j = 0; j < QtyPerPart.Count; j++)
                {
                    if (qtyA[j] == qtyB[j])
                    {
                        i++;
                    }
                }
                if (i == QtyPerPart.Count)
                {
                    qtyPerPartEq = true;
                }
            }

            // Template names are also compared regardless of order. The sorted copies are matched
            // with ==, which is ordinal, so "A" and "a" count as different names.
            if (0 == mTemplates.Count
                && 0 == svgRootNode.mTemplates.Count
                )
            {
                templatesEq = true;
            }
            else if (mTemplates.Count == svgRootNode.mTemplates.Count)
            {
                List<string> templatesA = new List<string>(mTemplates);
                List<string> templatesB = new List<string>(svgRootNode.mTemplates);
                templatesA.Sort();
                templatesB.Sort();
                i = 0;
                for (int j = 0; j < mTemplates.Count; j++)
                {
                    if (templatesA[j] == templatesB[j])
                    {
                        ++i;
                    }
                }
                if (i == mTemplates.Count)
                {
                    templatesEq = true;
                }
            }
            // Every scalar must match exactly, with no tolerance for doubles. The root path is
            // compared with string.CompareTo, which is culture-sensitive and, unlike the geometry
            // comparer, does not ignore letter case.
            return ( Aspect == svgRootNode.Aspect
                 && Height == svgRootNode.Height
                 && Width == svgRootNode.Width
                 && mRootPath.CompareTo(svgRootNode.mRootPath) == 0
                 && NumberColumns == svgRootNode.NumberColumns
                 && NumberRows == svgRootNode.NumberRows
                 && PartHeight == svgRootNode.PartHeight
                 && PartWidth == svgRootNode.PartWidth
                 && geometryEq
                   && qtyPerPartEq
                   && templatesEq
                 );
        }

        /// <summary>
        /// The copy gets new lists holding the same PointF values, ints and immutable strings, so
        /// adding to or removing from the clone's lists leaves this node untouched.
        /// </summary>
        public NGLUSvgRootNode Clone()
        {
            
            NGLUSvgRootNode clone = new NGLUSvgRootNode();
            if (clone != null)
            {
                clone.Height = Height;
                clone.Width = Width;
                clone.mRootPath = string.Copy(mRootPath);
                clone.NumberColumns = NumberColumns;
                clone.NumberRows = NumberRows;
                clone.PartHeight = PartHeight;
                clone.PartWidth = PartWidth;
                clone.Aspect = Aspect;
                if (Geometry != null)
                {
                    clone.mGeometrys = new List<PointF>(Geometry);
                }
                if (QtyPerPart != null)
                {
                    clone.mQtyPerPart = new List<int>(QtyPerPart);
                }
                if (Templates != null)
                {
                    clone.mTemplates = new List<string>(Templates);
                }
            }
 
            return clone;
        }

        /// <summary>
        /// Returns the live list, so callers fill the geometry by adding to it. There is no setter,
        /// and Clone is the only code that assigns this field.
        /// </summary>
        public List<PointF> Geometry
        {
            get { return this.mGeometrys; }
        }

        public string RootPath
        {
            get { return this.mRootPath; }
            set { this.mRootPath = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference, so later changes the caller makes to that
        /// list show up in this node.
        /// </summary>
        public List<string> Templates
        {
            get { return this.mTemplates; }
            set { this.mTemplates = value; }
        }

        /// <summary>
        /// Like Geometry, this returns the live list with no setter, and callers add quantities
        /// directly.
        /// </summary>
        public List<int> QtyPerPart
        {
            get { return this.mQtyPerPart; }
        }

        /// <summary>
        /// Sums the per-part quantities: [2,3,4] gives 9 and an empty list gives 0. LINQ's int Sum
        /// is checked, so a total beyond int.MaxValue throws OverflowException.
        /// </summary>
        public int TotalNumberOfInputs
        {
            get { return mQtyPerPart.ToArray().Sum(); }
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public double PartWidth { get; set; }

        public double PartHeight { get; set; }

        public int NumberRows { get; set; }

        public int NumberColumns { get; set; }

        /// <summary>
        /// Aspect is stored separately and never derived from Width and Height here, so callers
        /// must set it; it is the sort key for the aspect comparer.
        /// </summary>
        public double Aspect { get; set; }

        //VERY IMPORTANT NOTE
        //IF we add a new member variable then we
        // MUST also update Equals() method ABOVE
        // and the Clone() method

        private List<PointF> mGeometrys = new List<PointF>();

        private string mRootPath = "";

        /// <summary>
        /// The lists start out empty, not null, so the Count checks in Equals and the sum in
        /// TotalNumberOfInputs work on a freshly created node.
        /// </summary>
        private List<string> mTemplates = new List<string>();

        private List<int> mQtyPerPart = new List<int>();        
    }
}
