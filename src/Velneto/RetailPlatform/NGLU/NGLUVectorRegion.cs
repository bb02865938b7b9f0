/*
 * Measures, scales and moves the SVG shape held by a vector region, and records its size and
 * position as region attributes. Each public entry point branches on the element's tag name
 * ("ellipse", "rect", "path", "circle", "polyline", "polygon" and, for the measuring getters,
 * "line"), casts the shared _SvgElement to the matching SharpVectors type and calls a per-shape
 * overload. AdjustScale and ShiftRegion change the element's coordinates in place and then call
 * SetRegionDimensions, so the stored attributes are read from the updated geometry. Getters return
 * raw SVG units, while SetRegionDimensions and the area overloads divide by 300. Path extents come
 * from the points of the path's segment list and are widened by a 1% pad; other shapes read their
 * attributes or point lists directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Drawing.Imaging ;
using SharpVectors;
using SharpVectors.Dom.Svg;


using System.Xml ;

using Velneto.RetailPlatform.CommonDefs;


namespace Velneto.RetailPlatform.NGLU { 
  /// <summary>
  /// NGLU vector region derived from NGLURegion
  /// </summary>
  [Serializable]
  public partial class NGLUVectorRegion : NGLURegion {
    // Constructors

    public NGLUVectorRegion() {
      // New regions start with automatic layout off and a unit path scale; the same defaults are
      // set in both constructors.
      IsAutoLayout = false;
      PathScale = 1.0;
    }

    /// <summary>
    /// Same defaults as the parameterless constructor, after the base class has been built from the
    /// given layout style.
    /// </summary>
    public NGLUVectorRegion(Velneto.RetailPlatform.Styles.ILayoutStyle style)
      : base(style) {
      IsAutoLayout = false;
      PathScale = 1.0;
    }

    // Properties

    public SvgShapeType SvgShapeType {
      get {
        return _SvgShapeType;
      }
      set {
        _SvgShapeType = value;
      }
    }

    /// <summary>
    /// Creates the list on first read, so callers never see null here, even after the setter is
    /// given null.
    /// </summary>
    public List<SvgElement> SvgGraphicShapes {
      get {
        if (_SvgGraphicShapes == null) {
          _SvgGraphicShapes = new List<SvgElement>();
        }
        return _SvgGraphicShapes;
      }
      set {
        _SvgGraphicShapes = value;
      }
    }

    public double PathScale { get; set; }

    /// <summary>
    /// Method to populate RegionWidth, Regionheight, RegionXloc and RegionYloc.
    /// </summary>
    public override void SetRegionDimensions() {
      // Each value is the raw SVG measure divided by 300, e.g. a rect 600 wide at X 150 is stored
      // as RegionWidth 2 and RegionXloc 0.5. The getters return 0 for a missing element or an
      // unhandled tag, so those attributes are then stored as 0.
      SetAttribute("RegionWidth", GetRegionWidth() / 300);
      SetAttribute("RegionHeight", GetRegionHeight() / 300);
      SetAttribute("RegionXloc", GetRegionXloc() / 300);
      SetAttribute("RegionYloc", GetRegionYloc() / 300);
    }

    /// <summary>
    /// Gets a bounding rectangle for the region's SVG shape
    /// </summary>
    /// <returns></returns>
    public RectangleF GetBoundingRect() {
      // Unlike SetRegionDimensions, this keeps the raw SVG units from the four getters and only
      // narrows them to float.
      return new RectangleF(
         Convert.ToSingle(GetRegionXloc())
       , Convert.ToSingle(GetRegionYloc())
       , Convert.ToSingle(GetRegionWidth())
       , Convert.ToSingle(GetRegionHeight())
       );
    }

    /// <summary>
    /// Builds the union of the extents of all the given shapes. A scratch region is pointed at each
    /// shape in turn so the usual tag-based getters can measure it. The first shape seeds the
    /// bounds, and each later one that the bounds do not already contain grows them edge by edge.
    /// Example: seed (10,10,50,50) and next shape (40,5,30,80) gives a right edge of 70, so width
    /// 60, then a top of 5, so Y 5 and height 80: result (10,5,60,80).
    /// </summary>
    public RectangleF GetUnrotatedBoundingSvgRect(List<SvgElement> _shapes) {
      RectangleF bounds = new RectangleF(0, 0, 0, 0);
      NGLUVectorRegion reg = new NGLUVectorRegion();

      try {
        for (int i = 0; i < _shapes.Count; i++) {
          SvgElement svgElementShape = _shapes[i];
          reg.SvgElement = svgElementShape;
          // A rectangle of all zeros counts as not yet seeded, so any shape measured as (0,0,0,0)
          // is treated the same way and the next shape seeds the bounds instead.
          if (bounds.X == 0 && bounds.Y == 0
            && bounds.Width == 0 && bounds.Height == 0) {
            bounds.X = (float)reg.GetRegionXloc();
            bounds.Y = (float)reg.GetRegionYloc();
            bounds.Width = (float)reg.GetRegionWidth();
            bounds.Height = (float)reg.GetRegionHeight();
          }
          else {
            RectangleF newBounds = new RectangleF(
              (float)reg.GetRegionXloc()
              , (float)reg.GetRegionYloc()
              , (float)reg.GetRegionWidth()
              , (float)reg.GetRegionHeight()
              );
            if (!bounds.Contains(newBounds)) {
              // The right and bottom edges are extended before the left and top are moved, because
              // the width and height sums use the current X and Y; moving X first would change the
              // right edge being measured.
              if (bounds.X + bounds.Width < newBounds.X + newBounds.Width) {
                bounds.Width = newBounds.X + newBounds.Width - bounds.X;
              }
              // Moving X left keeps the right edge fixed by adding the distance moved to the
              // width.
              if (bounds.X > newBounds.X) {
                bounds.Width = bounds.X + bounds.Width - newBounds.X;
                bounds.X = newBounds.X;
              }
              if (bounds.Y + bounds.Height < newBounds.Y + newBounds.Height) {
                bounds.Height = newBounds.Y + newBounds.Height - bounds.Y;
              }
              if (bounds.Y > newBounds.Y) {
                bounds.Height = bounds.Y + bounds.Height - newBounds.Y;
                bounds.Y = newBounds.Y;
              }
            }
          }
        }
      }
      catch (Exception ex) {
        // On any failure, such as an element whose tag does not match its runtime type, the error
        // is logged and the bounds built so far are returned.
        Log.LogErr(ex.Message);
      }
      return bounds;
    }

    /// <summary>
    /// Scale the object shape of the region
    /// </summary>
    /// <param name="scale"></param>
    public bool AdjustScale(double scale) {
      // Returns the result of the per-shape scale call; a null element, a "line" element or an
      // unhandled tag returns false.
      bool success = false;
      if (_SvgElement != null) {

        // Perform the requested task
        if (!success) {
          // The cast is chosen by tag name only, so an element whose name does not match its
          // SharpVectors class throws InvalidCastException here.
          switch (_SvgElement.Name) {
            case "ellipse": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Ellipse;
                break;
              }
            case "rect": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Rect;
                break;
              }
            case "path": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Path;
                break;
              }
            case "circle": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Circle;
                break;
              }
            case "polyline": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Polyline;
                break;
              }
            case "polygon": {
                success = SetSvgScale((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement, scale);
                this.SvgShapeType = SvgShapeType.Polygone;
                break;
              }
          }
        }
        // Perform post success activities
        SetRegionDimensions();

      }
      return success;
    }

    /// <summary>
    /// Gets the x location of the region
    /// </summary>
    /// <returns></returns>
    public override double GetRegionXloc() {
      // Returns 0 when there is no element or its tag is not one of the seven handled names. The
      // same dispatch pattern is used by the Y, width and height getters that follow.
      double value = 0;
      if ((_SvgElement != null) && (value == 0)) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement);
              break;
            }
          case "rect": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement);
              break;
            }
          case "path": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement);
              break;
            }
          case "circle": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement);
              break;
            }
          case "polyline": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement);
              break;
            }
          case "polygon": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement);
              break;
            }
          case "line": {
              value = GetSvgXloc((SharpVectors.Dom.Svg.SvgLineElement)_SvgElement);
              break;
            }
        }
      }
      return value;
    }

    /// <summary>
    /// Gets the y location of the region
    /// </summary>
    /// <returns></returns>
    public override double GetRegionYloc() {
      // Top edge in raw SVG units, chosen by tag name; 0 for a null element or an unhandled tag.
      double value = 0;
      if ((_SvgElement != null) && (value == 0)) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement);
              break;
            }
          case "rect": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement);
              break;
            }
          case "path": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement);
              break;
            }
          case "circle": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement);
              break;
            }
          case "polyline": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement);
              break;
            }
          case "polygon": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement);
              break;
            }
          case "line": {
              value = GetSvgYloc((SharpVectors.Dom.Svg.SvgLineElement)_SvgElement);
              break;
            }
        }
      }
      return value;
    }

    /// <summary>
    /// Gets the width of the region
    /// </summary>
    /// <returns></returns>
    public override double GetRegionWidth() {
      // Width in raw SVG units, chosen by tag name; paths include the 1% pad added by their width
      // overload.
      double value = 0;
      if ((_SvgElement != null) && (value == 0)) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement);
              break;
            }
          case "rect": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement);
              break;
            }
          case "path": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement);
              break;
            }
          case "circle": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement);
              break;
            }
          case "polyline": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement);
              break;
            }
          case "polygon": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement);
              break;
            }
          case "line": {
              value = GetSvgWidth((SharpVectors.Dom.Svg.SvgLineElement)_SvgElement);
              break;
            }
        }
      }
      return value;
    }

    /// <summary>
    /// Gets the height of the region
    /// </summary>
    /// <returns></returns>
    public override double GetRegionHeight() {
      // Height in raw SVG units, chosen by tag name; paths include the 1% pad added by their
      // height overload.
      double value = 0;
      if ((_SvgElement != null) && (value == 0)) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement);
              break;
            }
          case "rect": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement);
              break;
            }
          case "path": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement);
              break;
            }
          case "circle": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement);
              break;
            }
          case "polyline": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement);
              break;
            }
          case "polygon": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement);
              break;
            }
          case "line": {
              value = GetSvgHeight((SharpVectors.Dom.Svg.SvgLineElement)_SvgElement);
              break;
            }
        }
      }
      return value;
    }

    /// <summary>
    /// Gets the area of the region
    /// </summary>
    /// <returns></returns>
    public double GetSvgArea() {
      // Area divided by 300 squared. Only five tags are handled; "polyline", "line" and any other
      // tag return 0.
      double value = 0;
      if ((_SvgElement != null) && (value == 0)) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              value = GetSvgArea((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement);
              break;
            }
          case "rect": {
              value = GetSvgArea((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement);
              break;
            }
          case "path": {
              value = GetSvgArea((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement);
              break;
            }
          case "circle": {
              value = GetSvgArea((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement);
              break;
            }
          case "polygon": {
              value = GetSvgArea((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement);
              break;
            }
        }
      }
      return value;
    }

    // shape type = ellipse
    private double GetSvgArea(SharpVectors.Dom.Svg.SvgEllipseElement svgElement) {
      // Ellipse area is pi times both radii, e.g. Rx 300 and Ry 150 give 300*150*pi/90000, about
      // 1.571.
      return (svgElement.Rx.AnimVal.Value * svgElement.Ry.AnimVal.Value * Math.PI) / 300 / 300;
    }

    // shape type = rect
    private double GetSvgArea(SharpVectors.Dom.Svg.SvgRectElement svgElement) {
      // Each side is divided by 300 before multiplying, so a 600 by 300 rect gives 2 * 1 = 2.
      return ((svgElement.Height.AnimVal.Value / 300) * (svgElement.Width.AnimVal.Value / 300));
    }

    // shape type = path
    private double GetSvgArea(SharpVectors.Dom.Svg.SvgPathElement svgElement) {

      // The path text is parsed into a WPF PathGeometry, whose GetArea measures the enclosed area,
      // and the result is divided by 300 squared like the other shapes.
      SharpVectors.Dom.Svg.SvgPathSegList psl = (SharpVectors.Dom.Svg.SvgPathSegList)svgElement.PathSegList;

      System.Windows.Media.PathGeometry pg = new System.Windows.Media.PathGeometry(
          System.Windows.Media.PathFigureCollection.Parse(psl.PathText)
      );
      return pg.GetArea() / 300 / 300;
    }

    // shape type = circle
    private double GetSvgArea(SharpVectors.Dom.Svg.SvgCircleElement svgElement) {
      // Circle area is pi times R squared, e.g. R 300 gives pi.
      return (svgElement.R.AnimVal.Value * svgElement.R.AnimVal.Value * Math.PI) / 300 / 300;
    }

    // shape type = polygon
    private double GetSvgArea(SharpVectors.Dom.Svg.SvgPolygonElement svgElement) {
      // Uses the shoelace trapezoid sum over the polygon's points.
      ISvgPointList svgPointList = ((SharpVectors.Dom.Svg.SvgPolyElement)svgElement).AnimatedPoints;
      List<PointF> points = new List<PointF>();
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        points.Add(new PointF((float)svgPointList.GetItem(i).X, (float)svgPointList.GetItem(i).Y));
      }
      // Repeating the first point closes the ring so the last edge back to the start is included.
      // With no points, points[0] throws ArgumentOutOfRangeException.
      points.Add(points[0]);

      // Each term is (x next minus x) times (y next plus y); the sum is halved and its absolute
      // value taken, so point order does not change the result. Example: square
      // (0,0),(300,0),(300,300),(0,300) sums to -180000, halved and made positive is 90000,
      // divided by 300 twice is 1.
      var area = Math.Abs(points.Take(points.Count() - 1)
         .Select((p, i) => (points[i + 1].X - p.X) * (points[i + 1].Y + p.Y))
         .Sum() / 2) / 300d / 300d;
      return area;
    }

    /// <summary>
    /// Adds the element only if no element already in the list has the same OuterXml text, so equal
    /// markup is never stored twice.
    /// </summary>
    public void SafeAddSvgGraphicShapes(SvgElement element) {
      bool exists = false;
      try {
        for (int i = 0; i < SvgGraphicShapes.Count; i++) {
          // If the list is empty the loop never runs and the element is added without being read.
          // An exception while comparing is logged and the element is then added, since no match
          // has been recorded.
          if (SvgGraphicShapes[i].OuterXml.CompareTo(element.OuterXml) == 0) {
            exists = true;
            break;
          }
        }
      }
      catch (Exception ex) {
        Log.LogErr(ex.Message);
      }
      if (!exists) {
        SvgGraphicShapes.Add(element);
      }
    }

    // shape type = ellipse
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgEllipseElement element) {
      // Left edge of an ellipse is its centre X minus the X radius, e.g. Cx 100 and Rx 40 give 60.
      return element.Cx.AnimVal.Value - element.Rx.AnimVal.Value;
    }

    // shape type = rect
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgRectElement element) {
      return element.X.AnimVal.Value;
    }

    // shape type = path
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgPathElement element) {
      // Returns the smallest X among the path's segment points, moved left by half of a 1% pad of
      // the X span so that it lines up with the padded width. Example: points spanning X 10 to 110
      // give a width of 100 padded to 101 and an Xloc of 10 - 0.5 = 9.5. With no points it returns
      // 0.
      double xLoc = 0;
      double padFactor = 0.01;
      List<SvgPointF> poly = ((SvgPathSegList)element.PathSegList).Points.ToList();
      double minx = 0, maxx = 0;
      double width, spaceToAdd;

      // Get Min and Max X coordinates
      for (int i = 0; i < poly.Count; i++) {
        if (i == 0) {
          xLoc = poly[i].ValueX;
        }
        // xLoc follows the same minimum as minx; both are kept and xLoc is the value returned.
        if ((poly[i].ValueX < xLoc)) {
          xLoc = poly[i].ValueX;
        }

        if (i == 0) {
          minx = poly[i].ValueX;
          maxx = poly[i].ValueX;
        }
        if (poly[i].ValueX < minx) {
          minx = poly[i].ValueX;
        }
        if (poly[i].ValueX > maxx) {
          maxx = poly[i].ValueX;
        }
      }
      width = (maxx - minx);
      // Equals span * padFactor / 2, i.e. half the extra width added by GetSvgWidth for paths.
      spaceToAdd = (((maxx - minx) * (1 + padFactor)) - width) / 2;
      return xLoc - spaceToAdd;
    }

    // shape type = circle
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgCircleElement element) {
      return element.Cx.AnimVal.Value - element.R.AnimVal.Value;
    }

    // shape type = polyline
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgPolylineElement element) {
      // Smallest X among the polyline's points, with no padding; an empty point list returns 0.
      double value = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          value = svgPointList.GetItem(i).X;
        }

        if (svgPointList.GetItem(i).X < value) {
          value = svgPointList.GetItem(i).X;
        }
      }
      return value;
    }

    // shape type = polygon
    private double GetSvgXloc(SharpVectors.Dom.Svg.SvgPolygonElement element) {
      // Smallest X among the polygon's points, with no padding; an empty point list returns 0.
      double value = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          value = svgPointList.GetItem(i).X;
        }

        if (svgPointList.GetItem(i).X < value) {
          value = svgPointList.GetItem(i).X;
        }
      }
      return value;
    }

    // shape type = line
    public double GetSvgXloc(SharpVectors.Dom.Svg.SvgLineElement element) {
      // Left end of a line is the smaller of X1 and X2; ties take X1.
      double value = 0;
      if (element.X1.AnimVal.Value <= element.X2.AnimVal.Value) {
        value = element.X1.AnimVal.Value;
      }
      else {
        value = element.X2.AnimVal.Value;
      }
      return value;
    }

    // shape type = ellipse
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgEllipseElement element) {
      // Top edge of an ellipse is its centre Y minus the Y radius.
      return (element.Cy.AnimVal.Value - element.Ry.AnimVal.Value);
    }

    // shape type = rect
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgRectElement element) {
      return element.Y.AnimVal.Value;
    }

    // shape type = path
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgPathElement element) {
      // Smallest Y among the path's segment points, moved up by half of a 1% pad of the Y span to
      // match GetSvgHeight for paths. Example: Y 0 to 200 gives a height of 202 and a Yloc of -1.
      // With no points it returns 0.
      double yLoc = 0;
      double padFactor = 0.01;
      List<SvgPointF> poly = ((SvgPathSegList)element.PathSegList).Points.ToList();
      double miny = 0, maxy = 0;
      double height, spaceToAdd;

      // Get Min and Max Y coordinates
      for (int i = 0; i < poly.Count; i++) {
        if (i == 0) {
          yLoc = poly[i].ValueY;
        }
        if ((poly[i].ValueY < yLoc)) {
          yLoc = poly[i].ValueY;
        }

        if (i == 0) {
          miny = poly[i].ValueY;
          maxy = poly[i].ValueY;
        }
        if (poly[i].ValueY < miny) {
          miny = poly[i].ValueY;
        }
        if (poly[i].ValueY > maxy) {
          maxy = poly[i].ValueY;
        }
      }
      height = (maxy - miny);
      spaceToAdd = (((maxy - miny) * (1 + padFactor)) - height) / 2;

      return yLoc - spaceToAdd;
    }

    // shape type = circle
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgCircleElement element) {
      return element.Cy.AnimVal.Value - element.R.AnimVal.Value;
    }

    // shape type = polyline
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgPolylineElement element) {
      // Smallest Y among the polyline's points; 0 when there are none.
      double value = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          value = svgPointList.GetItem(i).Y;
        }

        if (svgPointList.GetItem(i).Y < value) {
          value = svgPointList.GetItem(i).Y;
        }
      }
      return value;
    }

    // shape type = polygon
    private double GetSvgYloc(SharpVectors.Dom.Svg.SvgPolygonElement element) {
      // Smallest Y among the polygon's points; 0 when there are none.
      double value = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          value = svgPointList.GetItem(i).Y;
        }

        if (svgPointList.GetItem(i).Y < value) {
          value = svgPointList.GetItem(i).Y;
        }
      }
      return value;
    }

    // shape type = line
    public double GetSvgYloc(SharpVectors.Dom.Svg.SvgLineElement element) {
      // Top end of a line is the smaller of Y1 and Y2.
      double value = 0;
      if (element.Y1.AnimVal.Value <= element.Y2.AnimVal.Value) {
        value = element.Y1.AnimVal.Value;
      }
      else {
        value = element.Y2.AnimVal.Value;
      }
      return value;
    }

    // shape type = ellipse
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgEllipseElement element) {
      // Full height of an ellipse is twice its Y radius.
      return element.Ry.AnimVal.Value * 2;
    }

    // shape type = rect
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgRectElement element) {
      return element.Height.AnimVal.Value;
    }

    // shape type = path
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgPathElement element) {
      // Height of the path's segment points plus 1%, e.g. a Y span of 200 gives 202. A path with
      // one point or none gives 0.
      double miny = 0, maxy = 0;
      double padFactor = 0.01;
      List<SvgPointF> poly = ((SvgPathSegList)element.PathSegList).Points.ToList();

      // Get Min and Max Y coordinates
      for (int i = 0; i < poly.Count; i++) {
        if (i == 0) {
          miny = poly[i].ValueY;
          maxy = poly[i].ValueY;
        }
        if (poly[i].ValueY < miny) {
          miny = poly[i].ValueY;
        }
        if (poly[i].ValueY > maxy) {
          maxy = poly[i].ValueY;
        }
      }

      return (maxy - miny) * (1 + padFactor);
    }

    // shape type = circle
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgCircleElement element) {
      // Circle height and width are both the diameter, twice R.
      return element.R.AnimVal.Value * 2;
    }

    // shape type = polyline
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgPolylineElement element) {
      // Y span of the polyline's points with no padding; 0 for one point or none.
      double miny = 0, maxy = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          miny = svgPointList.GetItem(i).Y;
          maxy = svgPointList.GetItem(i).Y;
        }
        if (svgPointList.GetItem(i).Y < miny) {
          miny = svgPointList.GetItem(i).Y;
        }
        if (svgPointList.GetItem(i).Y > maxy) {
          maxy = svgPointList.GetItem(i).Y;
        }
      }

      return (maxy - miny);
    }

    // shape type = polygon
    private double GetSvgHeight(SharpVectors.Dom.Svg.SvgPolygonElement element) {
      // Y span of the polygon's points with no padding; 0 for one point or none.
      double miny = 0, maxy = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          miny = svgPointList.GetItem(i).Y;
          maxy = svgPointList.GetItem(i).Y;
        }
        if (svgPointList.GetItem(i).Y < miny) {
          miny = svgPointList.GetItem(i).Y;
        }
        if (svgPointList.GetItem(i).Y > maxy) {
          maxy = svgPointList.GetItem(i).Y;
        }
      }

      return (maxy - miny);
    }

    // shape type = line
    public double GetSvgHeight(SharpVectors.Dom.Svg.SvgLineElement element) {
      // Absolute difference of Y1 and Y2, so the result is never negative whichever end is higher.
      double value = 0;
      if (element.Y1.AnimVal.Value <= element.Y2.AnimVal.Value) {
        value = element.Y2.AnimVal.Value - element.Y1.AnimVal.Value;
      }
      else {
        value = element.Y1.AnimVal.Value - element.Y2.AnimVal.Value;
      }
      return value;
    }

    // shape type = ellipse
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgEllipseElement element) {
      // Full width of an ellipse is twice its X radius.
      return element.Rx.AnimVal.Value * 2;
    }

    // shape type = rect
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgRectElement element) {
      return element.Width.AnimVal.Value;
    }

    // shape type = path
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgPathElement element) {
      // X span of the path's segment points plus 1%, e.g. a span of 100 gives 101. The X location
      // overload subtracts half of the added 1 so the padding is split across both sides.
      double minx = 0, maxx = 0;
      double padFactor = 0.01;
      List<SvgPointF> poly = ((SvgPathSegList)element.PathSegList).Points.ToList();

      // Get Min and Max X coordinates
      for (int i = 0; i < poly.Count; i++) {
        if (i == 0) {
          minx = poly[i].ValueX;
          maxx = poly[i].ValueX;
        }
        if (poly[i].ValueX < minx) {
          minx = poly[i].ValueX;
        }
        if (poly[i].ValueX > maxx) {
          maxx = poly[i].ValueX;
        }
      }

      return (maxx - minx) * (1 + padFactor);
    }

    // shape type = circle
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgCircleElement element) {
      return element.R.AnimVal.Value * 2;
    }

    // shape type = polyline
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgPolylineElement element) {
      // X span of the polyline's points with no padding; 0 for one point or none.
      double minx = 0, maxx = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          minx = svgPointList.GetItem(i).X;
          maxx = svgPointList.GetItem(i).X;
        }
        if (svgPointList.GetItem(i).X < minx) {
          minx = svgPointList.GetItem(i).X;
        }
        if (svgPointList.GetItem(i).X > maxx) {
          maxx = svgPointList.GetItem(i).X;
        }
      }

      return (maxx - minx);
    }

    // shape type = polygon
    private double GetSvgWidth(SharpVectors.Dom.Svg.SvgPolygonElement element) {
      // X span of the polygon's points with no padding; 0 for one point or none.
      double minx = 0, maxx = 0;
      ISvgPointList svgPointList = ((SvgPolyElement)element).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        if (i == 0) {
          minx = svgPointList.GetItem(i).X;
          maxx = svgPointList.GetItem(i).X;
        }
        if (svgPointList.GetItem(i).X < minx) {
          minx = svgPointList.GetItem(i).X;
        }
        if (svgPointList.GetItem(i).X > maxx) {
          maxx = svgPointList.GetItem(i).X;
        }
      }

      return (maxx - minx);
    }

    // shape type = line
    public double GetSvgWidth(SharpVectors.Dom.Svg.SvgLineElement element) {
      // Absolute difference of X1 and X2.
      double value = 0;
      if (element.X1.AnimVal.Value <= element.X2.AnimVal.Value) {
        value = element.X2.AnimVal.Value - element.X1.AnimVal.Value;
      }
      else {
        value = element.X1.AnimVal.Value - element.X2.AnimVal.Value;
      }
      return value;
    }

    // shape type = polygon
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgPolygonElement svgPolygonElement, double scale) {
      // Multiplies every point about the origin (0,0), so position as well as size changes, e.g.
      // (10,20) at scale 2 becomes (20,40). Each point is replaced in place in the element's point
      // list.
      for (uint i = 0; i < ((SvgPolyElement)svgPolygonElement).AnimatedPoints.NumberOfItems; i++) {
        SvgPoint svgPoint = new SharpVectors.Dom.Svg.SvgPoint(
          ((SvgPolyElement)svgPolygonElement).AnimatedPoints.GetItem(i).X * scale,
          ((SvgPolyElement)svgPolygonElement).AnimatedPoints.GetItem(i).Y * scale);
        ((SvgPolyElement)svgPolygonElement).AnimatedPoints.ReplaceItem(svgPoint, i);
      }
      return true;
    }

    // shape type = line
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgLineElement svgLineElement, double scale) {
      // All four end coordinates are multiplied about the origin, so the line both grows and moves
      // away from (0,0).
      svgLineElement.X1.AnimVal.Value = svgLineElement.X1.AnimVal.Value * scale;
      svgLineElement.Y1.AnimVal.Value = svgLineElement.Y1.AnimVal.Value * scale;
      svgLineElement.X2.AnimVal.Value = svgLineElement.X2.AnimVal.Value * scale;
      svgLineElement.Y2.AnimVal.Value = svgLineElement.Y2.AnimVal.Value * scale;
      return true;
    }

    // shape type = polyline
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgPolylineElement svgPolylineElement, double scale) {
      // Same origin-based scaling as for polygons, applied to each polyline point in turn.
      ISvgPointList svgPointList = ((SvgPolyElement)svgPolylineElement).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        SvgPoint svgPoint = new SharpVectors.Dom.Svg.SvgPoint(
          svgPointList.GetItem(i).X * scale,
          svgPointList.GetItem(i).Y * scale);
        svgPointList.ReplaceItem(svgPoint, i);
      }
      return true;
    }

    // shape type = circle
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgCircleElement svgCircleElement, double scale) {
      bool success = false;
      // Centre and radius are multiplied together, so the circle keeps its place relative to the
      // origin, e.g. Cx 50, R 10 at scale 2 becomes Cx 100, R 20.
      svgCircleElement.Cx.AnimVal.Value = (svgCircleElement.Cx.AnimVal.Value * scale);
      svgCircleElement.Cy.AnimVal.Value = (svgCircleElement.Cy.AnimVal.Value * scale);
      svgCircleElement.R.AnimVal.Value = (svgCircleElement.R.AnimVal.Value * scale);
      return success;
    }

    // shape type = Mask Rect
    // Check if this is a full region mask shape
    public bool IsMaskShapeElement(SvgElement svgRectElement) {
      // Returns true only when width and height are exactly "100%" and fill is exactly "white";
      // the comparisons are case-sensitive and any missing attribute gives false. Any element may
      // be passed, not only rects.
      bool success = false;

      if ((svgRectElement.Attributes["width"] != null) &&
          (svgRectElement.Attributes["height"] != null) &&
          (svgRectElement.Attributes["fill"] != null)
      ) {
        XmlAttribute width = svgRectElement.Attributes["width"];
        XmlAttribute height = svgRectElement.Attributes["height"];
        XmlAttribute fill = svgRectElement.Attributes["fill"];

        if ((width.Value == "100%") && (height.Value == "100%") && (fill.Value == "white")) {
          // This is a mask element
          success = true;
        }
      }
      return success;
    }

    // shape type = Rectangle
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgRectElement svgRectElement, double scale) {
      // A full-region mask rect is left untouched, so it keeps covering the whole region while
      // other shapes are resized; true is returned either way.
      if (!IsMaskShapeElement(svgRectElement)) {
        svgRectElement.X.AnimVal.Value = svgRectElement.X.AnimVal.Value * scale;
        svgRectElement.Y.AnimVal.Value = svgRectElement.Y.AnimVal.Value * scale;
        // Corner radii are scaled along with the size, so rounded corners keep their proportion.
        svgRectElement.Rx.AnimVal.Value = svgRectElement.Rx.AnimVal.Value * scale;
        svgRectElement.Ry.AnimVal.Value = svgRectElement.Ry.AnimVal.Value * scale;
        svgRectElement.Width.AnimVal.Value = svgRectElement.Width.AnimVal.Value * scale;
        svgRectElement.Height.AnimVal.Value = svgRectElement.Height.AnimVal.Value * scale;
      }
      return true;
    }

    // shape type = ellipse
    public bool SetSvgScale(SharpVectors.Dom.Svg.SvgEllipseElement svgEllipseElement, double scale) {
      // Centre and both radii are multiplied about the origin, the same way as for circles.
      svgEllipseElement.Cx.AnimVal.Value = svgEllipseElement.Cx.AnimVal.Value * scale;
      svgEllipseElement.Cy.AnimVal.Value = svgEllipseElement.Cy.AnimVal.Value * scale;
      svgEllipseElement.Rx.AnimVal.Value = svgEllipseElement.Rx.AnimVal.Value * scale;
      svgEllipseElement.Ry.AnimVal.Value = svgEllipseElement.Ry.AnimVal.Value * scale;
      return true;
    }

    /// <summary>
    /// Shift the object shape of the region
    /// </summary>
    /// <param name="xShift"></param>
    /// <param name="yShift"></param>
    public bool ShiftRegion(double xShift, double yShift) {
      // Moves the element by the given offsets and then refreshes the stored attributes. Returns
      // false for a null element or a tag outside the six handled; "line" is not dispatched here
      // even though a line overload exists.
      bool success = false;
      if (_SvgElement != null) {
        switch (_SvgElement.Name) {
          case "ellipse": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgEllipseElement)_SvgElement, xShift, yShift);
              break;
            }
          case "rect": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgRectElement)_SvgElement, xShift, yShift);
              break;
            }
          case "path": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgPathElement)_SvgElement, xShift, yShift);
              break;
            }
          case "circle": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgCircleElement)_SvgElement, xShift, yShift);
              break;
            }
          case "polyline": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgPolylineElement)_SvgElement, xShift, yShift);
              break;
            }
          case "polygon": {
              success = ShiftSvgElement((SharpVectors.Dom.Svg.SvgPolygonElement)_SvgElement, xShift, yShift);
              break;
            }
        }
        // Called for any present element, even one whose tag matched no case.
        SetRegionDimensions();
      }
      return success;
    }

    // shape type = polygon
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgPolygonElement svgPolygonElement, double xShift, double yShift) {
      // Each point is replaced by a new point offset by the shift, e.g. (10,20) with shift (5,-5)
      // becomes (15,15).
      ISvgPointList svgPointList = ((SvgPolyElement)svgPolygonElement).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        double x = svgPointList.GetItem(i).X + xShift;
        double y = svgPointList.GetItem(i).Y + yShift;
        SharpVectors.Dom.Svg.SvgPoint svgPoint = new SharpVectors.Dom.Svg.SvgPoint(x, y);
        svgPointList.ReplaceItem(svgPoint, i);
      }
      return true;
    }

    // shape type = line
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgLineElement svgLineElement, double xShift, double yShift) {
      // Both ends move by the same offsets, so length and angle are kept.
      svgLineElement.X1.AnimVal.Value = svgLineElement.X1.AnimVal.Value + xShift;
      svgLineElement.Y1.AnimVal.Value = svgLineElement.Y1.AnimVal.Value + yShift;
      svgLineElement.X2.AnimVal.Value = svgLineElement.X2.AnimVal.Value + xShift;
      svgLineElement.Y2.AnimVal.Value = svgLineElement.Y2.AnimVal.Value + yShift;

      return true;
    }

    // shape type = polyline
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgPolylineElement svgPolylineElement, double xShift, double yShift) {
      // Offsets every polyline point in place, as for polygons.
      ISvgPointList svgPointList = ((SvgPolyElement)svgPolylineElement).AnimatedPoints;
      for (uint i = 0; i < svgPointList.NumberOfItems; i++) {
        double x = svgPointList.GetItem(i).X + xShift;
        double y = svgPointList.GetItem(i).Y + yShift;
        SharpVectors.Dom.Svg.SvgPoint svgPoint = new SharpVectors.Dom.Svg.SvgPoint(x, y);
        svgPointList.ReplaceItem(svgPoint, i);
      }
      return true;
    }

    // shape type = circle
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgCircleElement svgCircleElement, double xShift, double yShift) {
      // Only the centre moves; the radius stays the same.
      svgCircleElement.Cx.AnimVal.Value += xShift;
      svgCircleElement.Cy.AnimVal.Value += yShift;

      return true;
    }

    // shape type = rect
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgRectElement svgRectElement, double xShift, double yShift) {
      // A mask rect stays at its place, as it does in SetSvgScale; true is returned either way.
      if (!IsMaskShapeElement(svgRectElement)) {
        svgRectElement.X.AnimVal.Value += xShift;
        svgRectElement.Y.AnimVal.Value += yShift;
      }
      return true;
    }

    // shape type = ellipse
    public bool ShiftSvgElement(SharpVectors.Dom.Svg.SvgEllipseElement svgEllipseElement, double xShift, double yShift) {
      // Only the centre moves; both radii stay the same.
      svgEllipseElement.Cx.AnimVal.Value += xShift;
      svgEllipseElement.Cy.AnimVal.Value += yShift;

      return true;
    }
  }
}
