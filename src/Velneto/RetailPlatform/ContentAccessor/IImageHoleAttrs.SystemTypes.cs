/*
 * Declares how one image hole is drawn: its region and image opacity, plus an optional border and
 * an optional shadow. Each has a width, a colour and an opacity, and the shadow also has a
 * direction and an outside-region flag.
 */
using System;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IImageHoleAttrs
    {
        Roi RegionOfInterest { get; }
        Double ImageOpacity { get; }     
        Boolean HasBorder { get; }
        Double BorderWidth { get; } 
        Single [] BorderColor { get; }
        Double BorderOpacity { get; }   
        Boolean HasShadow { get; }
        Boolean ShadowOutsideROI { get; } 
        Int32 ShadowDirection { get; }
        Double ShadowWidth { get; } 
        Single [] ShadowColor { get; }
        Double ShadowOpacity { get; }
    }
}
