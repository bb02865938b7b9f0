/*
 * Describes a layout node: a grid with overall and part sizes, rows, columns and aspect, plus a
 * root path, a list of points, per-part quantities and template strings. Two comparers sort nodes,
 * one by Aspect and one by RootPath, both largest first. Equality compares every scalar exactly
 * and treats each of the three lists as an unordered multiset by comparing sorted copies. The hash
 * uses only values that Equals requires to match, so equal nodes always hash alike. Clone gives a
 * copy whose lists can be edited without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using System.Security.Permissions;
using SharpVectors.Dom;
using SharpVectors.Xml;
using SharpVectors.Dom.Css;
using SharpVectors.Dom.Svg;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Sorts by Aspect in descending order, for example aspects 1.0, 2.5, 1.5 sort as 2.5, 1.5,
    /// 1.0.
    /// </summary>
    public class NGLUTemplateRootNodeAspectComparer : IComparer<NGLUTemplateRootNode>
    {
        #region IComparer<NGLUTemplateRootNode> Members

        public int Compare(NGLUTemplateRootNode a, NGLUTemplateRootNode b)
        {
            double aIndex = a.Aspect;
            double bIndex = b.Aspect;

            // The arguments are compared in reverse (b against a), which puts larger values first.
            if (bIndex > aIndex)
                return 1;

            if (bIndex < aIndex)
                return -1;
            else 
                return 0;
        }
        #endregion //IComparer<NGLUTemplateRootNode> Members
    }

    public class NGLUTemplateRootNodeGeometryComparer : IComparer<NGLUTemplateRootNode>
    {
        #region IComparer<NGLUTemplateRootNode> Members

        public int Compare(NGLUTemplateRootNode a, NGLUTemplateRootNode b)
        {
            // Lowering both paths makes the order ignore case, so "A/b" and "a/B" compare as 0.
            string aIndex = a.RootPath.ToLower();
            string bIndex = b.RootPath.ToLower();

            // As in the aspect comparer, b is compared to a, so paths sort in descending
            // culture-aware order.
            if (bIndex.CompareTo(aIndex) == 1)
                return 1;

            if (bIndex.CompareTo(aIndex) == -1)
                return -1;
            else
                return 0;
        }
        #endregion //IComparer<NGLUTemplateRootNode> Members
    }

    public class NGLUTemplateRootNode
    {
        #region Properties
        private List<PointF> mGeometrys = new List<PointF>();
        private string mRootPath = "";
        private List<string> mTemplates = new List<string>();
        private List<int> mQtyPerPart = new List<int>();

        /// <summary>
        /// There is no setter, so callers fill and edit this list in place.
        /// </summary>
        public List<PointF> Geometry
        {
            get { return this.mGeometrys; }
        }
        public string RootPath
        {
            get { return mRootPath; }
            set { mRootPath = value; }
        }
        public List < string > Templates
        {
            get { return this.mTemplates; }
            set { this.mTemplates = value; }
        }
        public List<int> QtyPerPart
        {
            get { return this.mQtyPerPart; }
        }
        /// <summary>
        /// Sums the per-part quantities, for example [2, 3, 4] gives 9. An empty list gives 0.
        /// </summary>
        public int TotalNumberOfInputs
        {
            get 
            {
                return this.mQtyPerPart.ToArray().Sum();
            }
        }
        public double Width { get; set; }
        public double Height { get; set; }
        public double PartWidth { get; set; }
        public double PartHeight { get; set; }
        public int NumberRows { get; set; }
        public int NumberColumns { get; set; }
        public double Aspect { get; set; }

        #endregion //Properties

        #region Overloaded Operators
        /// <summary>
        /// Every input here is either compared directly in Equals or is a list count that must
        /// match for Equals to succeed. That keeps the hash consistent with the order-insensitive
        /// list equality. Unchecked lets the multiply-add wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + this.NumberColumns;
                hash = hash * 31 + this.NumberRows;
                hash = hash * 31 + this.Geometry.Count;
                hash = hash * 31 + this.QtyPerPart.Count;
                hash = hash * 31 + this.Templates.Count;
                return hash;
            }
        }
        public override bool Equals(object obj)
        {
            // The exact type check means an instance of a derived class is never equal to a base
            // instance.
            if (obj == null || GetType() != obj.GetType())
                return false;

            return this.Equals((NGLUTemplateRootNode)obj);
        }
        /// <summary>
        /// Each list is matched as a multiset, so order is ignored but duplicates count. For
        /// example [1,2,2] equals [2,1,2] but not [1,1,2].
        /// </summary>
        public bool Equals(NGLUTemplateRootNode templateRootNode)
        {
            if (templateRootNode == null)
                return false;
            if (object.ReferenceEquals(templateRootNode, this))
                return true;

            bool geometryEquals = false;
            bool qtyPerPart = false;
            bool templIdsEquals = false;
            int hitCnt = 0;

            // Two empty lists match. When the counts differ, the flag stays false.
            if(this.Geometry.Count == 0 && templateRootNode.Geometry.Count == 0)
            {
                geometryEquals = true;
            }
            else if (this.Geometry.Count == templateRootNode.Geometry.Count)
            {
                List<PointF> thisGeometry = new List<PointF>(Geometry);
                List<PointF> otherGeometry = new List<PointF>(templateRootNode.Geometry);
                // Both copies are sorted the same way so that equal multisets line up index by
                // index. The node's own lists are left unsorted.
                thisGeometry.Sort(ComparePoints);
                otherGeometry.Sort(ComparePoints);

                hitCnt = 0;
                for (int x = 0; x < thisGeometry.Count; x++)
                {
                    // Coordinates are compared with exact float equality, with no tolerance.
                    if ((thisGeometry[x].X == otherGeometry[x].X) &&
                         (thisGeometry[x].Y == otherGeometry[x].Y))
                            hitCnt++;                    
                }

                if (hitCnt == Geometry.Count)
                    geometryEquals = true;
            }

            if (this.QtyPerPart.Count == 0 && templateRootNode.QtyPerPart.Count == 0)
            {
                qtyPerPart = true;
            }
            else if (this.QtyPerPart.Count == templateRootNode.QtyPerPart.Count)
            {
                List<int> thisQty = new List<int>(QtyPerPart);
                List<int> otherQty = new List<int>(templateRootNode.QtyPerPart);
                thisQty.Sort();
                otherQty.Sort();

                hitCnt = 0;
                for (int ix = 0; ix < thisQty.Count; ix++)
                {
                    if (thisQty[ix] == otherQty[ix])
                        hitCnt++;
                }

                if (hitCnt == QtyPerPart.Count)
                    qtyPerPart = true;
            }

            if (this.Templates.Count == 0 && templateRootNode.Templates.Count == 0)
            {
                templIdsEquals = true;
            }
            else if(this.Templates.Count == templateRootNode.Templates.Count)
            {
                List<string> thisTemplates = new List<string>(Templates);
                List<string> otherTemplates = new List<string>(templateRootNode.Templates);
                thisTemplates.Sort();
                otherTemplates.Sort();

                hitCnt = 0;
                for (int x = 0; x < thisTemplates.Count; x++)
                {
                    if ((thisTemplates[x] == otherTemplates[x]))
                        hitCnt++;
                }

                if (hitCnt == Templates.Count)
                    templIdsEquals = true;
            }

            // RootPath uses culture-aware, case-sensitive CompareTo, unlike the case-folding
            // geometry comparer. Sizes and aspect must match exactly as doubles.
            return 
                ((this.Aspect == templateRootNode.Aspect) &&
                 (this.Height == templateRootNode.Height) &&
                 (this.Width == templateRootNode.Width) &&
                 (this.mRootPath.CompareTo(templateRootNode.mRootPath) == 0) &&                     
                 (this.NumberColumns == templateRootNode.NumberColumns) &&
                  (this.NumberRows == templateRootNode.NumberRows) &&
                  (this.PartHeight == templateRootNode.PartHeight) &&
                  (this.PartWidth == templateRootNode.PartWidth)) &&
                   geometryEquals && qtyPerPart && templIdsEquals;
        }

        /// <summary>
        /// Orders points by X and then by Y, for example (1,5) before (2,0) and (1,2) before (1,5).
        /// </summary>
        private static int ComparePoints(PointF a, PointF b)
        {
            int result = a.X.CompareTo(b.X);
            return result != 0 ? result : a.Y.CompareTo(b.Y);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Scalars are copied directly. The three lists are rebuilt as new lists holding the same
        /// elements, so adding or removing items in the copy leaves the original unchanged.
        /// </summary>
        public NGLUTemplateRootNode Clone()
        {
            NGLUTemplateRootNode cloned = new NGLUTemplateRootNode();

            if (cloned != null)
            {
                cloned.Height = this.Height;
                cloned.Width = this.Width;
                cloned.mRootPath = String.Copy(this.mRootPath);
                cloned.NumberColumns = this.NumberColumns;
                cloned.NumberRows = this.NumberRows;
                cloned.PartHeight = this.PartHeight;
                cloned.PartWidth = this.PartWidth;
                cloned.Aspect = this.Aspect;

                if (this.Geometry != null)
                    cloned.mGeometrys = new List<System.Drawing.PointF>(this.Geometry);

                if (this.QtyPerPart != null)
                    cloned.mQtyPerPart = new List<int>(this.QtyPerPart);

                if (this.Templates != null)
                    cloned.mTemplates = new List<string>(this.Templates);
            }

            return cloned;
            
        }
        #endregion //Methods
    }
}
