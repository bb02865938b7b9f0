/*
 * Defines GraphicItem, a serializable record of one graphic in a composition: its image and mask
 * paths, orientation, source type, pixel size, position, scale, rotation and composed sizes.
 * Besides its public fields it offers a check for whether a path is set, a multi-line text dump of
 * every field for logging, and a field-by-field copy.
 */
using System;
using System.Text;

using ProductSelectOperation = IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation;
using CreativeTextCompose    = IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxDIWCreativeTextCompose;
using GraphicsCompose        = IMXDIWGRAPHICCOMPOSEAGGLib.IImxDIWGraphicCompose;
using ImageOrientation       = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation;
using CreativeSourceType     = IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using System.Xml.Serialization;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// All state is in public fields, so serializers and callers read and write it directly, with
    /// no checks on the values.
    /// </summary>
    [Serializable]
    [CLSCompliant( false )]
    public class GraphicItem
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public GraphicItem()
        {
        }

        /// <summary>
        /// Sets only scale and position; the other fields keep their initial values, such as the
        /// empty mask path.
        /// </summary>
        public GraphicItem(double sf, double x, double y)
        {
            ScaleFactor = sf;
            XLoc = x;
            YLoc = y;
        }
        
        public string GraphicPath;
        /// <summary>
        /// Starts as an empty string, while GraphicPath starts as null; GetSummary prints both as
        /// nothing after the equals sign.
        /// </summary>
        public string GraphicMaskPath = "";
        public ImageOrientation GraphicOrientation;
        public CreativeSourceType SourceType;
        public int Width;
        public int Height;
        public double XLoc = 0.5;
        public double YLoc = 0.5;
        /// <summary>
        /// The parameterless constructor keeps 2.0; the three-argument constructor replaces it.
        /// </summary>
        public double ScaleFactor = 2.0;
        public double RotationAngle;
        public double ComposedWidth;
        public double ComposedHeight;
        public double UnrotatedComposedWidth;
        public double UnrotatedComposedHeight;
        public bool SizeIsReadOnly;

        public Boolean HasGraphicPath
        {
            get
            {
                // False for null or empty only; a path of spaces counts as present.
                return GraphicPath != null && GraphicPath.Length > 0;
            }
        }

        /// <summary>
        /// Each field goes on its own line, and every line begins with a newline, so the result
        /// starts with "\n" and has no trailing newline. Numbers and bools use ToString with the
        /// current culture.
        /// </summary>
        public String GetSummary( int indentCount )
        {
            // Builds a width format first: with indentCount 4 the inner Format gives "{0,4}", and
            // formatting an empty string with it gives four spaces. Zero or a negative count gives
            // no indent.
            String indent = ( indentCount > 0 ) ? string.Format( String.Format( "{{0,{0}}}", indentCount ), "" ) : "";

            StringBuilder summary = new StringBuilder();
            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "GraphicPath = " );
            summary.Append( GraphicPath );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "GraphicMaskPath = " );
            summary.Append( GraphicMaskPath );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "GraphicOrientation = " );
            summary.Append( GraphicOrientation.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "GraphicSourceType = " );
            summary.Append( SourceType.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "Width = " );
            summary.Append( Width.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "Height = " );
            summary.Append( Height.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "XLoc = " );
            summary.Append( XLoc.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "YLoc = " );
            summary.Append( YLoc.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "ScaleFactor = " );
            summary.Append( ScaleFactor.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "RotationAngle = " );
            summary.Append( RotationAngle.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "SizeIsReadOnly = " );
            summary.Append( SizeIsReadOnly.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "ComposedWidth = " );
            summary.Append( ComposedWidth.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "ComposedHeight = " );
            summary.Append( ComposedHeight.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "UnrotatedComposedWidth = " );
            summary.Append( UnrotatedComposedWidth.ToString() );

            summary.Append( "\n" );
            summary.Append( indent );
            summary.Append( "UnrotatedComposedHeight = " );
            summary.Append( UnrotatedComposedHeight.ToString() );

            return ( summary.ToString() );
        }

        /// <summary>
        /// Copies every field into a new object using an object initializer. Strings are immutable,
        /// so sharing them is harmless. A field added to the class must be added here too, or
        /// copies will keep that field's initial value.
        /// </summary>
        public GraphicItem Clone()
        {
            return ( new GraphicItem()
            {
            GraphicPath = this.GraphicPath,
            GraphicMaskPath = this.GraphicMaskPath,
            GraphicOrientation =  this.GraphicOrientation,
            SourceType = this.SourceType,
            Width = this.Width,
            Height = this.Height,
            XLoc = this.XLoc,
            YLoc = this.YLoc,
            ScaleFactor = this.ScaleFactor,
            RotationAngle = this.RotationAngle,
            ComposedWidth = this.ComposedWidth,
            ComposedHeight = this.ComposedHeight,
            UnrotatedComposedWidth = this.UnrotatedComposedWidth,
            UnrotatedComposedHeight  = this.UnrotatedComposedHeight,
            SizeIsReadOnly = this.SizeIsReadOnly
                } );
        }
    }
}
