using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// A region of an NGLU page layout: the place of one image (its attributes: RegionXloc/Yloc/Width/Height,
    /// ImageLayoutXloc/Yloc/Width/Height, RotationAngle... in inches), the image placed in it and the image's text boxes.
    /// </summary>
    [Serializable]
    public class NGLURegion : NGLUObject, INGLURegion
    {
        private NGLUObject mMyObject;
        private List<NGLUTextBox> mTextBoxes = new List<NGLUTextBox>();

        public NGLURegion()
        {
        }

        public NGLURegion(ILayoutStyle style)
        {
            _LayoutStyle = style;
        }

        public string RegionID { get; set; }

        /// <summary>The region takes part in the automatic layout (superglue); a vector region does not.</summary>
        public bool IsAutoLayout { get; set; } = true;

        /// <summary>An image is placed in the region</summary>
        public bool HasImage
        {
            get { return null != mMyObject; }
        }

        public object GetRegionAttribute(string name)
        {
            return GetAttribute(name);
        }

        public void SetRegionAttribute(string name, object value)
        {
            SetAttribute(name, value);
        }

        /// <summary>The justification of the image in the region, as the layout template names it.</summary>
        public string Justification { get; set; }

        public ILayoutStyle LayoutStyle
        {
            get { return _LayoutStyle; }
        }

        /// <summary>The image placed in the region.</summary>
        public override NGLUObject GetMyObject()
        {
            return mMyObject;
        }

        public override void SetMyObject(NGLUObject ngluObj)
        {
            mMyObject = ngluObj;
        }

        public INGLUImage GetImage()
        {
            return mMyObject as INGLUImage;
        }

        public ISource GetSource()
        {
            INGLUImage image = GetImage();
            return image == null ? null : image.ImageSourceObj;
        }

        public List<NGLUTextBox> GetMyTextBoxes()
        {
            return mTextBoxes;
        }

        public void SetMyTextBoxes(List<NGLUTextBox> textBoxes)
        {
            mTextBoxes = textBoxes ?? new List<NGLUTextBox>();
        }

        public int GetNumberOfNGLUTextBox()
        {
            return mTextBoxes.Count;
        }

        public INGLUTextBox GetNGLUTextBox(int index)
        {
            return (0 <= index && index < mTextBoxes.Count) ? mTextBoxes[index] : null;
        }

        public virtual double GetRegionXloc()
        {
            return GetDouble("RegionXloc");
        }

        public virtual double GetRegionYloc()
        {
            return GetDouble("RegionYloc");
        }

        public virtual double GetRegionWidth()
        {
            return GetDouble("RegionWidth");
        }

        public virtual double GetRegionHeight()
        {
            return GetDouble("RegionHeight");
        }

        /// <summary>Sets the region's place attributes (RegionXloc/Yloc/Width/Height) from its shape: a plain region has them already</summary>
        public virtual void SetRegionDimensions()
        {
        }

        private double GetDouble(string name)
        {
            return HasAttribute(name) ? Convert.ToDouble(GetAttribute(name)) : 0.0;
        }
    }
}
