using System.Drawing;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.PM.Views.ImageEdit
{
    struct BorderInfo
    {
        public Bitmap img; // background image
        public int borderW; // border width
        public int borderH; // border height
        public double userImageX; // x location of user image
        public double userImageY; // y location of user image
        public double userImageW; // user image width
        public double userImageH; // user image height
        public int imageHole; // includes side and between image borders
    }

    public enum NodeContainer_NodeType
    {
        Unknown,FixedImage,FloatingImage,Text,
        NodeContainer_NodeType_Text = Text   // the CCov add-text screen's spelling
    }

    struct TemplateInfo
    {
        public Bitmap img; // background image
        public int borderW; // border width
        public int borderH; // border height
        public double userImageX; // x location of user image
        public double userImageY; // y location of user image
        public double userImageW; // user image width
        public double userImageH; // user image height
        public int imageHole; // includes side and between image borders
    }

    public enum OrientationEnum { Portrait, Landscape, portrait = Portrait, OrientationLandscape = Landscape, LANDSCAPE = Landscape };
    public enum OrientationEnum2
    {
        Portrait, Landscape
    }

    public enum UndoAction 
    {
        ChangeLayout, Shuffle, MakeBigger, MakeSmaller, SwapPictures, MovePicture
    }
}
