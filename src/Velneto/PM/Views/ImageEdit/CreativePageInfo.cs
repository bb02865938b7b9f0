using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public class CreativePageInfo
    {
        /// <summary>
        /// This property can originate from three different places:
        /// 1) when it is saved in the work item theme,
        /// 2) from a theme rendering call,
        /// 3) from the theme when it is created.
        /// From the theme for an MGC, it is kept there in mscName.
        /// </summary>
        public Image _background;
        public string _backgroundFilename;
        public string _backgroundID;
        public double _pageWidthInInches;
        public double _pageHeightInInches;
        public bool _dropShadowsEnabled;
        public bool _bordersEnabled;
        /// <summary>
        /// A collection of all the pictures on a single creative page.
        /// </summary>
        public List<CreativePictureInfo> _pictures;
        /// <summary>
        /// A list of all the nodes - both texts and picture nodes.
        /// </summary>
        public List<MGCHelper.NodeInfo> _nodes;
        /// <summary>
        /// Definition of a creative page:
        /// 1) only has one background,
        /// 2) only has nodes (any number),
        /// 3) only has pictures (any number).
        /// This value just indicates what creative page this object represents.
        /// </summary>
        public int _creativePage;
        /// <summary>
        /// For notes on the possible classifications for MGCs.
        /// </summary>
        public MGCHelper.CardClass _cardClass;
        /// <summary>
        /// For notes on the possible orientations for MGCs.
        /// </summary>
        public MGCHelper.Orientation _orientation;
        /// <summary>
        /// This is an index of the layout that was generated from the theme in MGCTheme.cs .
        /// </summary>
        public int LayoutIndex;
        /// <summary>
        /// This is an index of the theme that was generated from the layout in MGCTheme.cs .
        /// </summary>
        public int ThemeIndex;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="numberOfPictureNodes">The number of pictures that this creative
        /// page will have.</param>
        public CreativePageInfo(int numberOfPictureNodes, MIKE mike)
        {
            if (numberOfPictureNodes <= 0)
            {
                _pictures = new List<CreativePictureInfo>();
                return;
            }

            _pictures = new List<CreativePictureInfo>(numberOfPictureNodes);
            while (_pictures.Count < numberOfPictureNodes)
            {
                _pictures.Add(new CreativePictureInfo(mike));
            }
        }

        /// <summary>
        /// Returns a list of the locations of all of the fixed image nodes on the 
        /// creative page.
        /// </summary>
        public List<RectangleF> FixedImageNodeLocations
        {
            get
            {
                List<RectangleF> list = new List<RectangleF>();
                if (_nodes != null)
                {
                    for (int i = 0; i < _nodes.Count; i++)
                    {
                        if (_nodes[i].nodeType == MGCHelper.NodeType.FixedImage)
                        {
                            list.Add(_nodes[i].imageAttributes.Location);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a list of the locations of all of the floating image nodes on the
        /// creative page.
        /// </summary>
        public List<RectangleF> FloatingImageNodeLocations
        {
            get
            {
                List<RectangleF> list = new List<RectangleF>();
                if (_nodes != null)
                {
                    for (int i = 0; i < _nodes.Count; i++)
                    {
                        if (_nodes[i].nodeType == MGCHelper.NodeType.FloatingImage)
                        {
                            list.Add(_nodes[i].imageAttributes.Location);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a list of the floating image nodes on the creative page.
        /// </summary>
        public List<MGCHelper.NodeInfo> FloatingImageNodes
        {
            get
            {
                List<MGCHelper.NodeInfo> list = new List<MGCHelper.NodeInfo>();
                if (_nodes != null)
                {
                    for (int i = 0; i < _nodes.Count; i++)
                    {
                        if (_nodes[i].nodeType == MGCHelper.NodeType.FloatingImage)
                        {
                            list.Add(_nodes[i]);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a list of the fixed image nodes on the creative page.
        /// </summary>
        public List<MGCHelper.NodeInfo> FixedImageNodes
        {
            get
            {
                List<MGCHelper.NodeInfo> list = new List<MGCHelper.NodeInfo>();
                if (_nodes != null)
                {
                    for (int i = 0; i < _nodes.Count; i++)
                    {
                        if (_nodes[i].nodeType == MGCHelper.NodeType.FixedImage)
                        {
                            list.Add(_nodes[i]);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a list of the referenced text nodes on the creative page.
        /// </summary>
        public List<MGCHelper.NodeInfo> TextNodes
        {
            get
            {
                List<MGCHelper.NodeInfo> list = new List<MGCHelper.NodeInfo>();
                if (_nodes != null)
                {
                    for (int i = 0; i < _nodes.Count; i++)
                    {
                        if (_nodes[i].nodeType == MGCHelper.NodeType.Text)
                        {
                            list.Add(_nodes[i]);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Determines if the background has been rendered or not.  If it
        /// has been, then it can be displayed in the preview.
        /// </summary>
        public bool BackgroundRendered
        {
            get
            {
                return _background == null ? false : true;
            }
        }

        /// <summary>
        /// Employed when the creative page background needs to be re-rendered.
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
        /// Counts a number of pictures that currently has a thumbnail.
        /// </summary>
        /// <param name="renderedImages"></param>
        /// <returns></returns>
        public int NumberPicturesRendered(Dictionary<string, Image> renderedImages)
        {
            int numRendered = 0;
            foreach (CreativePictureInfo item in _pictures)
            {
                if (renderedImages.ContainsKey(item.TheProductItemIdentifier.ItemID.ToString()))
                {
                    numRendered++;
                }
            }
            return numRendered;
        }

        /// <summary>
        /// Employed when a rendering has been completed.  Updates pointers to the
        /// rendered image.
        /// </summary>
        /// <param name="renderedImages"></param>
        public void UpdatePictureReferences(Dictionary<string, Image> renderedImages)
        {
            foreach (CreativePictureInfo item in _pictures)
            {
                item._picture = renderedImages[item.TheProductItemIdentifier.ItemID.ToString()];
            }
        }

        /// <summary>
        /// Employed when we need to know whether a picture needs to be rendered
        /// or if it has already been rendered.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>True if it is rendered, else false.</returns>
        public bool IsPictureRendered(int index, Dictionary<string, Image> renderedImages)
        {
            return renderedImages.ContainsKey(_pictures[index].TheProductItemIdentifier.ItemID.ToString());
        }

        /// <summary>
        /// Used by controller to remove a creative picture info.
        /// </summary>
        /// <param name="prodItemID">This is the product item 
        /// identifier that is associated with the picture 
        /// that is to be removed.</param>
        /// <returns>This is the picture that has been removed.  Null is returned
        /// if the passed in prodItemID item was not found in the
        /// creative page's list of pictures.</returns>
        public CreativePictureInfo RemovePicture(ProductItemIdentifier prodItemID)
        {
            CreativePictureInfo removedPicture = null;
            int index = 0;
            while ((index < _pictures.Count) &&
                    (_pictures[index].TheProductItemIdentifier.ItemID != prodItemID.ItemID))
            {
                index++;
            }
            if (index < _pictures.Count)
            {
                removedPicture = _pictures[index];
                _pictures.RemoveAt(index);
            }
            return removedPicture;
        }

        /// <summary>
        /// Adds a picture.
        /// </summary>
        /// <param name="pic">The picture to be added.</param>
        public void AddPicture(CreativePictureInfo pic)
        {
            _pictures.Add(pic);
        }
    }
}
