using System;
using System.Drawing;
using System.Collections.Generic;

using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Preview
{
    public class PageInfo
    {
        //instance variables for the view
        public Image _background;
        public String _backgroundFilename;
        public string _backgroundID;
        public bool _dropShadowsEnabled = true;
        public bool _bordersEnabled = true;
        public double _pageWidthInInches;
        public double _pageHeightInInches;
        public List<PictureInfo> _pictures;
        public string _title = "";

        /// <summary>
        /// Constructor - creates the list the same size as the number of pictures on the page.  Gets passed 0 when clearing
        /// out page info
        /// </summary>
        /// <param name="numberOfPictures"></param>
        /// <param name="mike"></param>
        public PageInfo (int numberOfPictures, MIKE mike)
        {
            //Initialize to an empty list, we will get the count and number of spaces from the result after loading the pages.
            if (numberOfPictures <= 0)
            {
                _pictures = new List<PictureInfo>();
            }
            else
            {
                _pictures = new List<PictureInfo>(numberOfPictures);

                while (_pictures.Count < numberOfPictures)
                {
                    _pictures.Add(new PictureInfo(mike));
                }
            }
        }


        //some helper functions for the view
        public bool BackgroundRendered
        {
            get
            {
                return (_background != null);
            }
        }


        /// <summary>
        /// Clear the background id and file name of the page so that canvas knows it needs to reload the image it's instructed to render
        /// </summary>
        public void ClearBackground()
        {
            if (_background != null)
            {
                _background.Dispose();
                _background = null;
                _backgroundFilename = null;
                _backgroundID = null;
            }
        }

        /// <summary>
        /// Return the number of pictures rendered that are on this specific page
        /// </summary>
        /// <param name="renderedImages"></param>
        /// <returns></returns>
        public int NumberPicturesRendered(Dictionary<string, Image> renderedImages)
        {
            int picCount = 0;
            foreach (PictureInfo picInfo in _pictures)
            {
                if (renderedImages.ContainsKey(picInfo.TheProductItemIdentifier.ItemID.ToString()))
                {
                    picCount++;
                }
            }
            return picCount;
        }


        /// <summary>
        /// Takes a dictionary of rendered images and updates the list of pictures on the page with the correct references to the new image.
        /// </summary>
        /// <param name="renderedImages"></param>
        public void UpdatePictureReferences(Dictionary<string, Image> renderedImages)
        {
            //assign the correct rendered images to the correct locations on the page
            foreach (PictureInfo pictureInfo in _pictures)
            {
                pictureInfo._picture = renderedImages[pictureInfo.TheProductItemIdentifier.ItemID.ToString()];
            }
        }

        public bool IsPictureRendered(int index, Dictionary<string, Image> renderedImages)
        {
            return renderedImages.ContainsKey(_pictures[index].TheProductItemIdentifier.ItemID.ToString());
        }

        /// <summary>
        /// Find the picture info that has that productitemID and remove it from the list.  Return the picture or null if not found.
        /// </summary>
        /// <param name="prodItemID"></param>
        public PictureInfo RemovePicture(ProductItemIdentifier prodItemID)
        {
            PictureInfo returnPictureInfo = null;
            int listIndex = 0;
            while(listIndex < _pictures.Count && _pictures[listIndex].TheProductItemIdentifier.ItemID != prodItemID.ItemID)
            {
                listIndex++;
            }

            if (listIndex < _pictures.Count)
            {
                returnPictureInfo = _pictures[listIndex];
                _pictures.RemoveAt(listIndex);
            }

            return returnPictureInfo;
        }

        /// <summary>
        /// Little function to add a picture to the page.
        /// </summary>
        /// <param name="pic"></param>
        public void AddPicture(PictureInfo pic)
        {
            _pictures.Add(pic);
        }

    }
}
