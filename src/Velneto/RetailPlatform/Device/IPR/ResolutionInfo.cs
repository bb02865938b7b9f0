using System;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Device.IPR
{

    [Serializable]
    public class ResolutionInfo
	{
		private Object _imageRes;
        private int _width;
        private int _height;
        private String _fileName;

		public ResolutionInfo() : this(null, 0, 0) {}
		public ResolutionInfo(String res) : this(res, 0, 0) {}
		public ResolutionInfo(String res, int width, int height)
		{
			_imageRes = res;
            _width = width;
            _height = height;
        }

		public Object ImageRes
		{
			get{return (_imageRes);}
			set{_imageRes = value;}
		}

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public String FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public readonly static int THUMB_RES_INDEX = 0;
        public readonly static int SCREEN_RES_INDEX = 1;
        public readonly static int HIGH_RES_INDEX = 2;



        /// <summary>
        /// ConvertIndexToImageSize is a static public method that converts the usual 0, 1, 2 index of ArrRes[] array to the appropriate ImageSize value.
        /// </summary>
        /// <param name="resIndex">resolution index</param>
        /// <returns></returns>
        public static ImageSize ConvertIndexToImageSize(int resIndex)
        {
            if (resIndex == THUMB_RES_INDEX)
            {
                return ImageSize.Thumbnail;
            }
            else if (resIndex == SCREEN_RES_INDEX)
            {
                return ImageSize.ScreenRes;
            }
            else
            {
                return ImageSize.HighRes;
            }
        }

        /// <summary>
        /// ConvertImageSizeToIndex is a static public method that converts the ImageSize into the appropriate index value for the ArrRes[] array.
        /// </summary>
        /// <param name="imgSize">image size</param>
        /// <returns></returns>
        public static int ConvertImageSizeToIndex(ImageSize imgSize)
        {
            if (imgSize == ImageSize.Thumbnail)
            {
                return THUMB_RES_INDEX;
            }
            else if (imgSize == ImageSize.ScreenRes)
            {
                return SCREEN_RES_INDEX;
            }
            else
            {
                return HIGH_RES_INDEX;
            }
        }
    }
}
