namespace Velneto.RetailPlatform.NGLU
{
	using System;
	using System.Collections.Generic;
	using Velneto.RetailPlatform.Styles;
	using System.Linq;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using System.Drawing;

	/// <summary>
	/// SuperGlueGroupCell subclass of SuperGlueElement
	/// </summary>
	public class SuperGlueGroupCell : SuperGlueElement, ISuperGlueGroup
	{
        /// <summary>
        /// The tolerance
        /// </summary>
        private double _tolerance = 0.015;
        /// <summary>
        /// Backing bitmap for the shared measuring Graphics. It is static, so every cell in the
        /// process measures text on the same surface; ScreenGfx creates it lazily.
        /// </summary>
        private static Bitmap _textbitmap = null;
        /// <summary>
        /// Graphics made from _textbitmap and used only for MeasureString calls. It inherits the
        /// bitmap's 300 dpi, which GetTextHeight relies on when it reads DpiY.
        /// </summary>
        private static Graphics _onScreenGfx = null;
        /// <summary>
        /// Guards both the one-time creation in ScreenGfx and every measurement in
        /// SGGCMeasureString, because System.Drawing graphics objects must not be used from several
        /// threads at once.
        /// </summary>
        private static object ScreenGfxlockObject = new object();

        /// <summary>
        /// List of SuperGlueObjects in this SuperGlueGroupCell
        /// </summary>
        private List<SuperGlueGroupCell> _superGlueObjectList = new List<SuperGlueGroupCell>();
        /// <summary>
        /// True means the children are laid out left to right as a row; false means they are
        /// stacked top to bottom as a column. Only the first AddSuperGlueGroupCell call on an empty
        /// group sets it through that path.
        /// </summary>
        private bool _Horizontal;
        /// <summary>
        /// Spacing between the first two children, taken from their positions when the second child
        /// is added. It stays zero for groups with fewer than two children and is used by the
        /// XLoc/YLoc setters and the GroupWidth/GroupHeight getters.
        /// </summary>
        private decimal _gutter;
        /// <summary>
        /// Splits caption text on single spaces only, so tabs and line breaks stay inside a word.
        /// </summary>
        private char[] _splitchar = new char[]{' '};

        /// <summary>
        /// HorizontalGutter - horizontal space in inches between items in this SuperGlueGroupCell
        /// </summary>
        public double _HorizontalGutter;

        /// <summary>
        /// VerticalGutter - vertical space in inches between items in this SuperGlueGroupCell
        /// </summary>
        public double _VerticalGutter;


        #region properties

        /// <summary>
        /// Gets or sets the Layoutstyle.
        /// </summary>
        public ILayoutStyle Layoutstyle { get; set; }

        /// <summary>
        /// Gets or sets the maximum loop count.
        /// </summary>
        public int MaxLoopCount { get; set; }

        /// <summary>
        /// Set to true at the end of MakeColumnImagesSameWidth.
        /// </summary>
        private bool IsColumnImagesSameWidth { get; set; }

        /// <summary>
        /// Set to false at the end of MakeRowImagesSameHeight.
        /// </summary>
        private bool IsRowImagesSameHeight { get; set; }

        private int NumberOfLinesCaptionText { get; set; }

        /// <summary>
        /// Filled only by the constructor that takes a region; it stays null for the other two
        /// constructors.
        /// </summary>
        public NGLURegion ngluRegion { get; set; }
        #endregion

		#region Constructors
			/// <summary>
			/// SuperGlueGroupCell Constructor 
			/// </summary>
			public SuperGlueGroupCell()
			{
                // Leaves Layoutstyle null, so SupportCaptions reports true for cells built this
                // way.
                HasImage = false;
                MaxLoopCount = 8;
                IsColumnImagesSameWidth = false;
                IsRowImagesSameHeight = false;
			}

            /// <summary>
            /// SuperGlueGroupCell Constructor
            /// </summary>
            /// <param name="layoutstyle">add a ILayoutStyle instance</param>
            public SuperGlueGroupCell(ILayoutStyle layoutstyle)
            {
                // Same defaults as the parameterless constructor; only the style differs.
                Layoutstyle = layoutstyle;
                HasImage = false;
                MaxLoopCount = 8;
                IsColumnImagesSameWidth = false;
                IsRowImagesSameHeight = false;
            }

			/// <summary>
			/// SuperGlueGroupCell Destructor
			/// </summary>
			~SuperGlueGroupCell()
			{
				// Only empties the list; the child cells themselves are not touched.
				if (null != _superGlueObjectList)
					_superGlueObjectList.Clear();      
			}
            #endregion

            #region Properties

            /// <summary>
            /// Decides whether captions take part in layout. With no layout style the answer is
            /// true. SetTextXloc, SetTextYloc and GetTextHeight consult it, and when it is false
            /// GetTextHeight zeroes the geometry of caption boxes it skips.
            /// </summary>
            public bool SupportCaptions
            {
                get
                {
                    bool supportCaptions = true;
                    if (null != Layoutstyle)
                    {
                        supportCaptions = Layoutstyle.SupportsCaption;
                    }

                    return supportCaptions;
                }
            }

            /// <summary>
			/// Gets or sets by reference parent SuperGlueGroupCell  (SuperGlueGroupCell as a SuperGlueGroup)
			/// </summary>
        public SuperGlueGroupCell SuperGlueGroupParent { get; set; }

        public double Tolerance
        {
            get
            {
                return _tolerance;
            }

            set
            {
                _tolerance = value;
                // Pushes the new tolerance into every child, and through their setters into every
                // descendant, so a whole subtree shares one stop threshold for MakeRowThisWidth
                // and MakeColumnThisHeight.
                for (int i = 0; i < _superGlueObjectList.Count; ++i)
                {
                    _superGlueObjectList[i].Tolerance = _tolerance;
                }
            }
        }

        /// <summary>
		/// Gets or sets HorizontalGutter - horizontal space in inches between items in this SuperGlueGroupCell
		/// </summary>
		public double HorizontalGutter
		{
			get
			{
				return _HorizontalGutter;
			}

			set
			{
				_HorizontalGutter = value;
				// The value is stored on this cell before the loop, so a failure while pushing it
				// down leaves this cell updated and some descendants unchanged. CellLayoutHeight,
				// ImageLayoutHeight and ImageLayoutYloc add this value between vertically stacked
				// children.
				try
				{
					for(int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						_superGlueObjectList[i].HorizontalGutter = value;
					}
				}
				catch(Exception ex)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.HorizontalGutter - threw an exception: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Gets or sets VerticalGutter - vertical space in inches between items in this SuperGlueGroupCell
		/// </summary>
		public double VerticalGutter
		{
			get
			{
				return _VerticalGutter;
			}

			set
			{
				_VerticalGutter = value;
				// Stored first, then pushed into every descendant. CellLayoutWidth,
				// ImageLayoutWidth and ImageLayoutXloc add this value between side-by-side
				// children.
				try
				{
					for(int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						_superGlueObjectList[i].VerticalGutter = value;
					}
                }
				catch(Exception ex)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.VerticalGutter - threw an exception: " + ex.Message);
				}
			}
		}

		public Graphics ScreenGfx
		{
			get
			{
				// Double-checked creation: the outer test avoids taking the lock once the objects
				// exist, and the inner test stops a second waiting thread from creating them
				// again.
				if (null == _textbitmap || null == _onScreenGfx)
				{
					lock (ScreenGfxlockObject)
					{
						if (null == _textbitmap || null == _onScreenGfx)
						{
							// 300 dpi resolution makes one inch equal 300 pixels, the factor every
							// inch-to-pixel conversion in this class uses.
							_textbitmap = new Bitmap (1024, 1024, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
							_textbitmap.SetResolution(300f, 300f);
							_onScreenGfx = Graphics.FromImage(_textbitmap);
						}
					}
				}
				// Returns the shared object without locking; callers that measure must hold
				// ScreenGfxlockObject, as SGGCMeasureString does.
				return _onScreenGfx;
			}
		}

		/// <summary>
		/// The sggc argument only supplies the static Graphics, so any cell gives the same result.
		/// A non-zero WidthinPixels makes MeasureString wrap the text at that width, so the
		/// returned height grows with the number of wrapped lines.
		/// </summary>
		public SizeF  SGGCMeasureString( SuperGlueGroupCell sggc, string textboxString, Font myFont, int WidthinPixels = 0)
		{
			SizeF metrics;
            lock (ScreenGfxlockObject)
            {
                // Measurement happens under the same lock that guards creation, so one thread
                // cannot measure while another replaces the Graphics.
                metrics =  sggc.ScreenGfx.MeasureString(textboxString, myFont, WidthinPixels);
            }
			return metrics;
		}
        #endregion

        #region Constructors & Destructor

        /// <summary>
        /// SuperGlueGroupCell Constructor 
        /// </summary>
        /// <param name="layoutStyle">Reference to a ILayoutStyle instance</param>
        /// <param name="canvasRegion">Reference to NGLUCanvasRegion instance</param>
        /// <param name="region">Reference to a NGLURegion instance</param>
        /// <param name="horizontal">Is it horizontal</param>
        public SuperGlueGroupCell(ILayoutStyle layoutStyle, NGLUCanvasRegion canvasRegion, NGLURegion region, bool horizontal)
		{
            Layoutstyle = layoutStyle;
			// Goes through the property setter; the child list is still empty here, so only this
			// cell's tolerance changes.
			Tolerance = 0.02;
			// With a null region only the style and tolerance are set, and none of the size
			// attributes below exist.
			if ( null != region )
			{
				ngluRegion = region;
				Horizontal = horizontal;
				RegionID = region.RegionID;
				RegionID = region.RegionID;

				// Record ImageLayoutHeight and ImageLayoutWidth
				if ( region.HasAttribute("ImageLayoutWidth") && 0.0 < (double)region.GetAttribute("ImageLayoutWidth") )
				{
					SetAttribute("ImageLayoutWidth", (double)region.GetAttribute("ImageLayoutWidth"));
				}
				else
				{
					_eventLogger.LogErr("SuperGlueGroupCell.SuperGlueGroupCell() - ImageLayoutWidth is zero.");
				}
				// Same rule as the width: a missing or non-positive height is logged and not
				// copied.
				if ( region.HasAttribute("ImageLayoutHeight") && 0.0 < (double)region.GetAttribute("ImageLayoutHeight") )
				{
					SetAttribute("ImageLayoutHeight", (double)region.GetAttribute("ImageLayoutHeight"));
				}
				else
				{
					_eventLogger.LogErr("SuperGlueGroupCell.SuperGlueGroupCell() - ImageLayoutHeight is zero.");
				}
				// Everything from here to the end of the constructor happens only when the
				// region's object is an NGLUImage, including the text box and region-size setup
				// for text-only cells.
				NGLUImage ngluImage = region.GetMyObject() as NGLUImage;
				HasImage = false;
				if (null != ngluImage)
				{		
					// HasImage becomes true only when the object carries both ImageWidth and
					// ImageHeight; an NGLUImage lacking them is treated as a text-only cell.
					if (  region.GetMyObject().HasAttribute("ImageWidth") && region.GetMyObject().HasAttribute("ImageHeight"))
					{
						// Record ImageWidth and ImageHeight of the RegionImage
						HasImage = true;
					}
					else if( null != ngluImage.ProductInputImage)
					{
						_eventLogger.LogErr("SuperGlueGroupCell.SuperGlueGroupCell() - else if (null != ngluImage.ProductInputImage) FAILED! ");
					}
                    else
                    {
                        HasImage = false;
                    }

                    // With no children yet, the setter stores 1.0 as this cell's ScaleFactor
                    // attribute, so every scaled getter starts from the unscaled region size.
                    ScaleFactor = 1.0;
                    // Unscaled canvas size and position. Getters such as GroupWidth and
                    // GroupHeight multiply these by ScaleFactor, and XLoc/YLoc read the positions
                    // directly.
                    SetAttribute("RegionWidth", (double)(double)canvasRegion.Width);
					SetAttribute("RegionHeight", (double)(double)canvasRegion.Height);
					SetAttribute("RegionXloc", (double)(double)canvasRegion.XLoc);
					SetAttribute("RegionYloc", (double)(double)canvasRegion.YLoc);
					SetAttribute("RegionID", Convert.ToDouble(canvasRegion.RegionId));
					SetAttribute("RotationAngle", (double)(double)canvasRegion.Rotation);

					// Record the NGLUTextBox region
					if ( null != region.GetMyTextBoxes())
					{
						// Text boxes of the region; CellLayoutHeight, CellLayoutWidth and
						// GetTextHeight iterate this list.
						NGLUTextBoxList = region.GetMyTextBoxes();
					}
					else
					{
						_eventLogger.LogErr("SuperGlueGroupCell.SuperGlueGroupCell() - if( null != region.GetMyTextBoxes() ) FAILED! ");
					}

					// Calculate the cell resolution
					// The Region sizes are in inches
					// calculate in integer pixels
					if( region.HasAttribute("ImageLayoutWidth") && 0.0 < (double)region.GetAttribute("ImageLayoutWidth")
						&& region.HasAttribute("ImageLayoutHeight") && 0.0 < (double)region.GetAttribute("ImageLayoutHeight"))
					{
						// Pixel count at 300 dpi. For example, a 4 by 6 inch layout gives 24
						// square inches times 90,000, which is 2,160,000.
						SetAttribute("RegionResolution", (double)((double)region.GetAttribute("ImageLayoutHeight") * (double)region.GetAttribute("ImageLayoutWidth") * 300.0 * 300.0));
					}
					else if(region.HasAttribute("ImageLayoutWidth") && region.HasAttribute("ImageLayoutHeight")
						&& null != ngluImage.ProductInputImage)
					{
						_eventLogger.LogErr("SuperGlueGroupCell.SuperGlueGroupCell() - if( region.HasAttribute(ImageLayoutWidth) && 0.0 < (double)region.GetAttribute(ImageLayoutWidth) && region.HasAttribute(ImageLayoutHeight) && 0.0 < (double)region.GetAttribute(ImageLayoutHeight)) FAILED! ");
					}

					// Record a NGLUTextBox
					if (region.HasAttribute("RegionITHeight"))
					{
						// When present, this height replaces RegionHeight in the GroupHeight
						// getter for a leaf.
						SetAttribute("RegionITHeight", (double)region.GetAttribute("RegionITHeight"));
					}

					// A text-only cell with exactly one box gives that box the full canvas size,
					// so CellLayoutWidth and CellLayoutHeight read the stored size instead of
					// measuring text.
					if (false == HasImage && 1 == NGLUTextBoxList.Count)
					{
						NGLUTextBoxList[0].SetAttribute("TextBoxWidth", Convert.ToDouble(canvasRegion.Width));
						NGLUTextBoxList[0].SetAttribute("TextBoxHeight", Convert.ToDouble(canvasRegion.Height));
					}
				}
			}
		}
		#endregion
		
		#region "public methods"

        /// <summary>
		/// Gets or sets a bool true if the SuperGlueGroupCell has a RegionImage, else false
		/// </summary>
		public bool HasImage { get; set; }

		/// <summary>
		/// Checks direct children only. A group has a journal when any child has no image and at
		/// least one text box. A childless cell counts as a journal when it has no image, whether
		/// or not it has text boxes. MakeRowThisWidth and MakeColumnThisHeight use this to choose
		/// their journal variants.
		/// </summary>
		public bool HasJournal()
		{
			bool hasJournal = false;
			if (_superGlueObjectList.Count() > 0)
			{
                for (int i = 0; i < _superGlueObjectList.Count(); ++i)
				{
					if (false == _superGlueObjectList[i].HasImage && null != _superGlueObjectList[i].NGLUTextBoxList
						&& 0 < _superGlueObjectList[i].NGLUTextBoxList.Count)
					{
						hasJournal = true;
						break;
					}
				}
			}
			else if (0 == _superGlueObjectList.Count && false == HasImage)
			{
				hasJournal = true;
			}
			return hasJournal;
		}

        /// <summary>
		/// Add a SuperGlueGroupCell to the cell 
		/// </summary>
		/// <param name="sgg">Parameter is a a SuperGlueGroupCell</param>
		/// <param name="horizontal">Parameter is a bool, when true it is horizontal else vertical</param>
		public void AddSuperGlueGroupCell(SuperGlueGroupCell sgg, bool horizontal)
		{
            // Orientation is taken from the first child added; later calls ignore the horizontal
            // argument.
            if (0 == _superGlueObjectList.Count())
            {
                Horizontal = horizontal;
            }

            // Appends the child's id and an underscore, so adding children 5 and then 7 leaves
            // "5_7_" at the end of this group's id. The journal methods compare these ids to
            // detect child order.
            RegionID = RegionID + sgg.RegionID + "_";

            // The child's SuperGlueGroupParent is not set here; GetTextHeight and CellLayoutHeight
            // read that link, so it must be assigned elsewhere.
            _superGlueObjectList.Add(sgg);
			// The gutter is recomputed on every add but always from children 0 and 1. For example,
			// in a row where child 0 is at X 1.0 with width 2.0 and child 1 is at X 3.25, the
			// gutter is 0.25. Overlapping children give a negative gutter.
			if (1 < _superGlueObjectList.Count)
			{
				if ( Horizontal )
				{
					_gutter = (decimal)(_superGlueObjectList[1].XLoc - _superGlueObjectList[0].XLoc -_superGlueObjectList[0].GroupWidth);
				}
				else
				{
					_gutter = (decimal)(_superGlueObjectList[1].YLoc - _superGlueObjectList[0].YLoc -_superGlueObjectList[0].GroupHeight);
				}
			}
		}

		public double ScaleFactor
		{
			get
			{
				// Reads this cell's stored factor. A group's setter does not update its own
				// attribute, so for a group this is whatever was stored before children were
				// added.
				double scaleFactor = GetAttribute("ScaleFactor");
				return  scaleFactor;
			}
			set
			{			
				double scaleFactor = value;

				// Zero, negative and NaN values all fail this test (any comparison with NaN is
				// false), so they are only logged and nothing changes.
				if(!(0.0 < scaleFactor))
				{
					_eventLogger.LogErr("SuperGlueGroupCell.ScaleFactor.set:  " + scaleFactor.ToString());
					return;
				}
					
				// A group forwards the factor to each child, recursing down to the leaves, and
				// keeps no factor of its own.
				if (0 < _superGlueObjectList.Count)
				{
					for(int i = 0; i < _superGlueObjectList.Count; ++ i)
					{
						// Skips a group that lists itself as a child, which would otherwise
						// recurse without end.
						if (! Object.Equals(_superGlueObjectList[i], this))
						{
							_superGlueObjectList[i].ScaleFactor = value;
						}
						else
						{
							Console.WriteLine("SuperGlueGroupCell objects are the same.");
						}
					}

				}
				else
				{
					// A leaf stores only factors above 0.001; positive values at or below that
					// leave the previous factor in place.
					if (scaleFactor > 0.001)
					{
						SetAttribute("ScaleFactor", value);
                    }
					else if (0.0 == scaleFactor)
					{
						_eventLogger.LogErr("SuperGlueGroupCell.ScaleFactor.set:  " + scaleFactor.ToString());
					}
				}
			}
		}

		public List<SuperGlueGroupCell> SuperGlueObjectList
		{
			get
			{
				return _superGlueObjectList;
			}
		}

		public bool Horizontal
		{
			get
			{
				return _Horizontal;
			}

			set
			{
				_Horizontal = value;
			}
		}

		public decimal XLoc
		{
			get
			{
                // A group reports its first child's X, recursively, so the value depends on child
                // order; MakeRowImagesSameHeight sorts rows by X, which makes this the leftmost
                // child.
                if (0 < _superGlueObjectList.Count && !Object.Equals(_superGlueObjectList[0], this))
                {
                    return _superGlueObjectList[0].XLoc;
                }
                else
                {
                    return (decimal)GetAttribute("RegionXloc");
                }
			}

			set
			{
				// Writes only the direct children's RegionXloc attribute and does not call their
				// setters, so grandchildren keep their old positions.
				if (0 < _superGlueObjectList.Count)
				{
					decimal xLoc = value;
					for (int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						// In a column every child shares the same left edge.
						if (!Horizontal)
						{
							_superGlueObjectList[i].SetAttribute("RegionXloc", (double)(double)value);
                        }
                        else
                        {
                            _superGlueObjectList[i].SetAttribute("RegionXloc", (double)(double)xLoc);
                            // In a row each child starts where the previous one ends plus the
                            // gutter. For example, starting X 1.0, widths 2 and 3 at scale 0.5 and
                            // gutter 0.25 place child 1 at 1.0 + 1.0 + 0.25 = 2.25.
                            xLoc += ((decimal)_superGlueObjectList[i].GetAttribute("RegionWidth") * ((decimal)_superGlueObjectList[i].GetAttribute("ScaleFactor"))  + _gutter);
                        }
					}
				}
				else
				{
					SetAttribute("RegionXloc", (double)(double)value);
				}
			}
		}

		public decimal YLoc
		{
			get
			{
                // Same rule as XLoc: a group takes its first child's top.
                if (0 < _superGlueObjectList.Count && !Object.Equals(_superGlueObjectList[0], this))
                {
                    return _superGlueObjectList[0].YLoc;
                }
                else
                {
                    return (decimal)GetAttribute("RegionYloc");
                }
            }

			set
			{
				// In a row every child gets the same top; in a column the tops advance by each
				// child's scaled RegionHeight plus the gutter.
				if (0 < _superGlueObjectList.Count)
				{
					decimal yLoc = value;
					for (int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						if (Horizontal)
						{
							_superGlueObjectList[i].SetAttribute("RegionYloc", (double)(double)value);
                        }
                        else
                        {
                            _superGlueObjectList[i].SetAttribute("RegionYloc", (double)(double)yLoc);
                            // Advances by the child's stored height times its stored factor. For a
                            // group child, RegionHeight is the value cached by its GroupHeight
                            // getter.
                            yLoc += ((decimal)_superGlueObjectList[i].GetAttribute("RegionHeight") * (decimal)_superGlueObjectList[i].GetAttribute("ScaleFactor") + _gutter);

                        }
					}
				}
				else
				{
					SetAttribute("RegionYloc", (double)(double)value);
				}
			}
		}

		public decimal GroupWidth
		{
			get
			{
				decimal groupWidth = 0.0M;
				// Along the layout direction the widths add up with a gutter between neighbours;
				// across it only the first child's width counts. For example, a row of widths 2
				// and 3 with gutter 0.25 is 5.25 wide.
				if (0 < _superGlueObjectList.Count)
				{
					if (Horizontal)
					{
						// The first child is added without a gutter and without the self-reference
						// check applied to the others.
						groupWidth += (decimal)_superGlueObjectList[0].GroupWidth;
						for (int i = 1; i < _superGlueObjectList.Count; ++i)
						{
							if (! Object.Equals(_superGlueObjectList[i], this))
							{
								groupWidth += (decimal)_superGlueObjectList[i].GroupWidth + _gutter;
							}
							else
							{
								Console.WriteLine("SuperGlueGroupCell objects are the same.");
							}
						}
					}
					else
					{
						// A column takes its width from the first child only, not from the widest.
						if (! Object.Equals(_superGlueObjectList[0], this))
						{
							groupWidth += (decimal)_superGlueObjectList[0].GroupWidth;
                        }
                        else
                        {
                            Console.WriteLine("SuperGlueGroupCell objects are the same.");
                        }
					}
					// Caches the group width as its RegionWidth, which a parent's XLoc setter
					// later multiplies by this group's ScaleFactor attribute.
					SetAttribute("RegionWidth", (double)(double)groupWidth);
                }
                else
                {
					// A leaf's width is its unscaled region width times its factor; for example,
					// 3.0 at scale 0.5 gives 1.5.
					groupWidth = (decimal)GetAttribute("RegionWidth") * (decimal)GetAttribute("ScaleFactor");
				}
				return groupWidth;
			}

			set
			{
                MakeRowThisWidth((double)(double)value);
            }
		}

		public decimal GroupHeight
		{
			get
			{
				decimal groupHeight = 0.0M;
				if (0 < _superGlueObjectList.Count)
				{
					// Mirrors GroupWidth: a column stacks heights with gutters, and a row uses its
					// first child's height.
					if (!Horizontal)               
					{
						groupHeight += (decimal)_superGlueObjectList[0].GroupHeight;
						for (int i = 1; i < _superGlueObjectList.Count; ++i)
						{
							if (! Object.Equals(_superGlueObjectList[i], this))
							{
								groupHeight += (decimal)_superGlueObjectList[i].GroupHeight + _gutter;
							}
							else
							{
								Console.WriteLine("SuperGlueGroupCell objects are the same.");	
							}
						}
					}
					else if (Horizontal)
					{
						if (! Object.Equals(_superGlueObjectList[0], this))
						{
							groupHeight += (decimal)_superGlueObjectList[0].GroupHeight;
                        }
                        else
                        {
                            Console.WriteLine("SuperGlueGroupCell objects are the same.");
                        }
                    }
					// Cached as the group's RegionHeight so a parent's YLoc setter can advance by
					// it.
					SetAttribute("RegionHeight", (double)(double)groupHeight);
                }
                else if (HasAttribute("RegionITHeight"))
                {
					// A leaf with RegionITHeight uses it in place of RegionHeight, both scaled by
					// the factor.
					groupHeight = (decimal)GetAttribute("RegionITHeight") * (decimal)GetAttribute("ScaleFactor");
                }
                else
                {
					groupHeight = (decimal)GetAttribute("RegionHeight") * (decimal)GetAttribute("ScaleFactor");
				}
				return groupHeight;
			}

			set
			{
                MakeColumnThisHeight((double)(double)value);
            }
		}

		public double CellLayoutHeight
		{
			get
			{
				double result = 0.0;
				if (0 < _superGlueObjectList.Count)
				{
					if (Horizontal)
					{
						{
							// Despite its name, this holds the first two-line caption height
							// found, not the largest.
							double ngluTextboxFontHeightMax = 0.0;

                            // The following for() loop normalizes the Cell font sizes against 
                            // the firstmost font size found from the different cells.
							for ( int i = 0; i < _superGlueObjectList.Count; ++i )
							{
								// Only each child's first text box takes part in the caption
								// alignment.
								if ( null != _superGlueObjectList[i].NGLUTextBoxList && 0 < _superGlueObjectList[i].NGLUTextBoxList.Count() )
								{
									NGLUTextBox ngluTextBox = _superGlueObjectList[i].NGLUTextBoxList[0];
									if ( null != ngluTextBox && ngluTextBox.HasAttribute("SizeFTextHeight2Line") )
									{
										ngluTextboxFontHeightMax = Convert.ToDouble( ngluTextBox.GetAttribute("SizeFTextHeight2Line") );
                                        break; // break out of the for() loop
									}
								}
							}

							// Runs only when some child already has a cached two-line height from
							// GetTextHeight; otherwise the captions are left as measured.
							if ( 0.0 < ngluTextboxFontHeightMax )
							{
                                // Find the max value (from above for() loop's outputs) and assign it to all of the cell members.
								double outerHeightMax = 0.0;
								for ( int i = 0; i < _superGlueObjectList.Count; ++i )
								{
									if ( null != _superGlueObjectList[i].NGLUTextBoxList && 0 < _superGlueObjectList[i].NGLUTextBoxList.Count() )
									{
										NGLUTextBox ngluTextBox = _superGlueObjectList[i].NGLUTextBoxList[0];
                                        // Finds the tallest first-box outer height across the row.
                                        if (ngluTextBox != null && outerHeightMax < ngluTextBox.OuterHeight)
                                        {
                                            outerHeightMax = ngluTextBox.OuterHeight;
                                        }
                                    }
                                }

                                // The following for() set's the textboxes' OuterHeight attribute value to outerHeightMax value,
                                // plus the SizeFTextHeight2Line attribute value to ngluTextboxFontHeightMax value.
								for ( int i = 0; i < _superGlueObjectList.Count; ++i )
								{
									if ( null != _superGlueObjectList[i].NGLUTextBoxList && 0 < _superGlueObjectList[i].NGLUTextBoxList.Count() )
									{
										NGLUTextBox ngluTextBox = _superGlueObjectList[i].NGLUTextBoxList[0];
                                        if (ngluTextBox != null)
                                        {
                                            // Every first box in the row gets the tallest outer
                                            // height and the same two-line height, so captions
                                            // line up and later GetTextHeight calls reuse the
                                            // shared value.
                                            ngluTextBox.OuterHeight = outerHeightMax;
                                            ngluTextBox.SetAttribute("SizeFTextHeight2Line", (float)ngluTextboxFontHeightMax);
                                        }
                                    }
                                }
                            }

							// The row height is the tallest child's; each comparison calls the
							// child's getter again, which can remeasure text.
							for (int i = 0; i < _superGlueObjectList.Count; ++i)
							{
								if (result < _superGlueObjectList[i].CellLayoutHeight)
								{
									result = _superGlueObjectList[i].CellLayoutHeight;
								}
							}
                        }
					}
					else
					{
						// A column's height is the sum of its children's heights, with
						// HorizontalGutter added between neighbours.
						for (int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							result += _superGlueObjectList[i].CellLayoutHeight;
							if (i > 0)
							{
								result += HorizontalGutter;
							}
						}
					}
                }
                else
                {
                    try
                    {
                        // Image leaf with a visible first caption: the height is the scaled image
                        // height plus the caption measured at the scaled image width.
                        if (0 < NGLUTextBoxList.Count && true == NGLUTextBoxList[0].TextboxLayoutInfo.Visible && HasImage)
                        {
                            result = ImageLayoutHeight;
                            if (0 < NGLUTextBoxList[0].TextboxLayoutInfo.Text.Length)
                            {
                                // The orientation passed to GetTextHeight comes from the parent
                                // group when one is linked, otherwise from this cell; a horizontal
                                // value lets GetTextHeight share two-line caption heights across
                                // the parent's children.
                                GroupOrientation  parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                                if (SuperGlueGroupParent != null)
                                    parent = SuperGlueGroupParent.Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                                result += 
                                    GetTextHeight(
                                    parent, this,
                                    (GetAttribute("ImageLayoutWidth") * GetAttribute("ScaleFactor"))
                                    , 0.0);
                            }
                        }
                        else if (0 < NGLUTextBoxList.Count && !HasImage)
                        {
							if (0 < NGLUTextBoxList.Count)
							{
								double scaleFactor = 1.0;
								if ( HasAttribute("ScaleFactor") )
								{
									scaleFactor = GetAttribute("ScaleFactor");
								}

                                // Each pass overwrites the result, so the last text box decides
                                // the height.
                                for (int i = 0; i < NGLUTextBoxList.Count; ++i)
                                {
                                    // A stored TextBoxHeight, as set by the constructor or a
                                    // previous GetTextHeight call, is used directly; only zero
                                    // triggers a fresh measurement.
                                    result = Convert.ToDouble(NGLUTextBoxList[i].GetAttribute("TextBoxHeight"));
                                    if (0.0 == result)
                                    {
										if (0.0 < scaleFactor)
										{
                                            GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                                            result = GetTextHeight(parent, this,
                                                                            GetAttribute("RegionWidth") * GetAttribute("ScaleFactor"),
                                                                            GetAttribute("RegionHeight") * GetAttribute("ScaleFactor"));
                                        }
										else
										{
											_eventLogger.LogErr("SuperGlueGroupCell.CellLayoutHeight() scaleFactor is less the 0.0 : " + scaleFactor.ToString() );
										}
                                    }
                                }
                            }
                        }
                        else if (0 == NGLUTextBoxList.Count && HasImage || 
                            0 < NGLUTextBoxList.Count && false == NGLUTextBoxList[0].TextboxLayoutInfo.Visible && HasImage)
                        {
                            // An image with no text boxes, or whose first caption is hidden, is
                            // just the scaled image height. A leaf with neither an image nor text
                            // boxes falls through and returns 0.
                            result = ImageLayoutHeight;
                        }
                        // The result is cached as an attribute. Any exception is logged and the
                        // value computed so far, often 0, is returned.
                        SetAttribute("CellLayoutHeight", result);
                    }
                    catch (Exception ex)
                    {
                        _eventLogger.LogErr("SuperGlueGroupCell.CellLayoutHeight - " + ex.Message);
                    }
                }

				return result;
			}
        }

        public double CellLayoutWidth
        {
            get
            {
                double result = 0.0;
                if (0 < _superGlueObjectList.Count)
                {
                    if (Horizontal)
                    {
                        // A row's width is the sum of its children's widths, with VerticalGutter
                        // added between neighbours.
                        for (int i = 0; i < _superGlueObjectList.Count; ++i)
                        {
                            result += _superGlueObjectList[i].CellLayoutWidth;
                            if (0 < i)
                            {
                                result +=  VerticalGutter;
                            }
                        }
                    }
                    else
                    {
                        // A column takes the widest child's width.
                        for (int i = 0; i < _superGlueObjectList.Count; ++i)
                        {
                            if (result < _superGlueObjectList[i].CellLayoutWidth)
                            {
                                result = _superGlueObjectList[i].CellLayoutWidth;
                            }
                        }
                    }
                }
                else
                {
					try
					{
						// An image leaf's width is its scaled image width; a caption does not
						// widen it.
						if (0 < NGLUTextBoxList.Count && true == NGLUTextBoxList[0].TextboxLayoutInfo.Visible && HasImage)
						{
							result = ImageLayoutWidth;
						}
						else if (0 < NGLUTextBoxList.Count && false == HasImage)
						{
							if (null != NGLUTextBoxList)
							{
								for( int i = 0; i < NGLUTextBoxList.Count; ++i)
								{
									// As with the height, the last text box decides, and a stored
									// TextBoxWidth is used when it is non-zero.
									result = Convert.ToDouble(NGLUTextBoxList[i].GetAttribute("TextBoxWidth"));
									if (0.0 == result)
									{
										double scaleFactor = 1.0;
										if ( HasAttribute("ScaleFactor") )
										{
											scaleFactor = GetAttribute("ScaleFactor");
										}

										if (0.0 < scaleFactor)
										{
											GroupOrientation  parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
											// The returned height is discarded; the call is made
											// for its side effect of setting the box's OuterWidth,
											// which is read next.
											GetTextHeight(parent, this,
																				GetAttribute("RegionWidth") * GetAttribute("ScaleFactor"),
																				GetAttribute("RegionHeight") * GetAttribute("ScaleFactor"));
											result = NGLUTextBoxList[i].OuterWidth;
										}
										else
										{
											_eventLogger.LogErr("SuperGlueGroupCell.CellLayoutWidth() scaleFactor is less the 0.0 : " + scaleFactor.ToString() );
										}
									}
								}
							}
						}
						else if (0 == NGLUTextBoxList.Count && HasImage || 
							0 < NGLUTextBoxList.Count && false == NGLUTextBoxList[0].TextboxLayoutInfo.Visible && HasImage)
						{
							// An image without a visible caption is the scaled image width; a cell
							// with neither an image nor text boxes returns 0.
							result = ImageLayoutWidth;
						}
						SetAttribute("CellLayoutWidth", result);
					}
					catch(Exception ex)
                    {
                        _eventLogger.LogErr("SuperGlueGroupCell.CellLayoutWidth - " + ex.Message);
                    }
                }

                return result;
            }
        }

		public double ImageLayoutHeight
		{
			get
			{
				// Leaves answer from their own attribute times their factor.
				double imageLayoutHeight = GetAttribute("ImageLayoutHeight") * GetAttribute("ScaleFactor");
				// Reached when the scaled value is exactly zero; for a group it is rebuilt from
				// the children, where a row takes the first child's height and a column sums them
				// with HorizontalGutter between.
				if (0.0 == imageLayoutHeight && 0 < _superGlueObjectList.Count)
				{
					if (Horizontal)
					{
						imageLayoutHeight += _superGlueObjectList[0].ImageLayoutHeight;
					}
					else
					{
						for (int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							imageLayoutHeight += _superGlueObjectList[i].ImageLayoutHeight;
							if (0 < i)
							{
								imageLayoutHeight += HorizontalGutter;
							}
						}
					}
				}
				return imageLayoutHeight;
			}
		}

		public double ImageLayoutWidth
		{
			get
			{
				// Mirrors ImageLayoutHeight: a row sums the children's widths with VerticalGutter
				// between them, and a column takes the first child's width.
				double imageLayoutWidth = GetAttribute("ImageLayoutWidth") * GetAttribute("ScaleFactor");
				if (0.0 == imageLayoutWidth && 0 < _superGlueObjectList.Count)
				{
					if (Horizontal)
					{
						for (int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							imageLayoutWidth += _superGlueObjectList[i].ImageLayoutWidth;
							if (0 < i)
							{
								imageLayoutWidth += VerticalGutter;
							}
						}
					}
					else
					{
						imageLayoutWidth += _superGlueObjectList[0].ImageLayoutWidth;
					}
				}
				return imageLayoutWidth;
			}
		}

		/// <summary>
		/// Entry point for placement. Each coordinate cascades separately through its setter, and
		/// leaves then position their text boxes.
		/// </summary>
		public void UpdateLocations(double Xloc, double Yloc)
		{
			ImageLayoutXloc = Xloc;
			ImageLayoutYloc = Yloc;
		}

		public void UpdateCropLocations(double p, double p_2)
		{
			
		}

		public double ImageLayoutXloc
		{
			set
			{
				// Write-only property. A group passes the X down to its children; a leaf stores it
				// and moves its captions.
				if (0 < _superGlueObjectList.Count && null != _superGlueObjectList[0])
				{
					double imageLayoutXloc = value;
					// Uses this group's own VerticalGutter when positive, otherwise the first
					// child's.
					double gutter = 0.0 < VerticalGutter ? VerticalGutter :_superGlueObjectList[0].VerticalGutter;
					for (int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						if (null != _superGlueObjectList[i])
						{
							// The attribute is stored on each child before its own setter runs, so
							// group children also record their X.
							_superGlueObjectList[i].SetAttribute("ImageLayoutXloc", imageLayoutXloc);
							_superGlueObjectList[i].ImageLayoutXloc = imageLayoutXloc;
							// Reading CellLayoutWidth can remeasure text, so placement is not free
							// of side effects.
							double cellWidth = _superGlueObjectList[i].CellLayoutWidth + gutter;
						
							if (Horizontal)
							{
								// Only rows advance; columns give all children the same X. For
								// example, X 0.5 with child widths 2 and 3 and gutter 0.1 places
								// the children at 0.5 and 2.6.
								imageLayoutXloc += cellWidth;
							}
						}
						else if (null == _superGlueObjectList[i])
						{
							_eventLogger.LogErr("SuperGlueGroupCell.ImageLayoutXloc - _superGlueObjectList[i] is NULL!");
						}
					}
				}
				else if (0 < _superGlueObjectList.Count && null == _superGlueObjectList[0])
				{
					_eventLogger.LogErr("SuperGlueGroupCell.ImageLayoutXloc - _superGlueObjectList[0] is NULL!");
				}
				else
				{
					SetAttribute("ImageLayoutXloc", (double)value);
					SetTextXloc();
				}
			}
		}

		public double ImageLayoutYloc
		{
			set
			{
				if (0 < _superGlueObjectList.Count && null != _superGlueObjectList[0])
				{
					double imageLayoutYloc = value;
					// Vertical counterpart of ImageLayoutXloc, using HorizontalGutter with the
					// first child's value as a fallback.
					double gutter = 0.0 < HorizontalGutter ? HorizontalGutter :_superGlueObjectList[0].HorizontalGutter;
					for (int i = 0; i < _superGlueObjectList.Count; ++i)
					{
						if (null != _superGlueObjectList[i])
						{
							// Unlike the X setter, no attribute is written on a group child here;
							// a leaf child stores it in its own setter.
							_superGlueObjectList[i].ImageLayoutYloc = imageLayoutYloc;

							double cellHeight = _superGlueObjectList[i].CellLayoutHeight + gutter;
							if (!Horizontal)
							{
								// Only columns advance downward, by each child's full layout
								// height (image plus caption) and the gutter.
								imageLayoutYloc += cellHeight;
							}
						}
						else if (null == _superGlueObjectList[i])
						{
							_eventLogger.LogErr("SuperGlueGroupCell.ImageLayoutYloc - _superGlueObjectList[i] is NULL!");
						}
					}
				}
				else if (0 < _superGlueObjectList.Count && null == _superGlueObjectList[0])
				{
					_eventLogger.LogErr("SuperGlueGroupCell.ImageLayoutYloc - _superGlueObjectList[0] is NULL!");
				}
				else
				{
					SetAttribute("ImageLayoutYloc", (double)value);
					SetTextYloc();
				}
			}
		}

		private void SetTextXloc()
		{
			try
			{
				double imageLayoutXloc = 0.0;
				// Without a stored X, captions are placed at 0.
				if (HasAttribute("ImageLayoutXloc"))
				{
					imageLayoutXloc = GetAttribute("ImageLayoutXloc");
				}
                    
                if (null != NGLUTextBoxList)
				{
					for (int i = 0; i < NGLUTextBoxList.Count; ++i)
					{
						// A box is positioned when its caption is visible and captions are
						// supported, or whenever the cell has no image. If Visible has no value,
						// reading .Value throws, and the catch below skips the remaining boxes.
						if (NGLUTextBoxList[i].TextboxLayoutInfo.Visible.Value && true == SupportCaptions
							|| !HasImage)
						{
							// Captions share the image's left edge; the inner text area is inset
							// by the left margin.
							NGLUTextBoxList[i].OuterXloc = imageLayoutXloc;
							double leftMargin = 0.0;
							if(null != NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin)
							{
								leftMargin = (double)NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.LeftInInches;
							}

							if (HasImage)
							{	
								NGLUTextBoxList[i].InnerXloc = NGLUTextBoxList[i].OuterXloc + leftMargin;
							}
							else
							{
								NGLUTextBoxList[i].InnerXloc = NGLUTextBoxList[i].OuterXloc +  leftMargin;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("SuperGlueGroupCell.SetTextXloc() - " + ex.Message);
			}
		}

		public float GetFontPointSize(NGLUTextBox ngltTextBox)
		{
			float fontPointSize = 0.0f;
			if(null != ngltTextBox)
			{
				fontPointSize = ngltTextBox.TextboxLayoutInfo.FontPointSizeFixedOrMinMaxAvg;
				if (0.0 == fontPointSize)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.GetFontPointSize() - if( 0.0 == fontPointSize ) FAILED!, TextboxLayoutInfo.FontPointSizeFixedOrMinMaxAvg is zero.");
				}
			}
			return fontPointSize;
		}

		private void SetTextYloc()
		{
			try
			{
				double imageLayoutYloc = 0.0;
				if (HasAttribute("ImageLayoutYloc"))
				{
					imageLayoutYloc = GetAttribute("ImageLayoutYloc");
				}
				// For image cells the caption starts below the scaled image. A zero or missing
				// image height leaves it at the image top.
				if (HasAttribute("ImageLayoutHeight") && 0.0 < GetAttribute("ImageLayoutHeight") && HasImage)
				{
					double imageLayoutHeight = GetAttribute("ImageLayoutHeight") * GetAttribute("ScaleFactor");
					imageLayoutYloc += imageLayoutHeight;
				}

				if (null != NGLUTextBoxList)
				{
					for (int i = 0; i < NGLUTextBoxList.Count; ++i)
					{
						if (NGLUTextBoxList[i].TextboxLayoutInfo.Visible.Value && SupportCaptions
							|| !HasImage)
						{
							double topMargin = 0.0;
							// The outer box top starts below the image; image cells then add the
							// docking gap, and the inner area is inset by the top margin. For
							// example, top 1.0, image height 4 at scale 0.5, gap 0.1 and margin
							// 0.05 give outer 3.1 and inner 3.15.
							NGLUTextBoxList[i].OuterYloc = imageLayoutYloc;
							if (HasImage)
							{
								// The docking gap applies only below an image; a text-only cell
								// starts at its own Y.
								double caption_Docking = (double)NGLUTextBoxList[i].TextboxLayoutInfo.DockingEdgeGapInInches;
								NGLUTextBoxList[i].OuterYloc += caption_Docking;
								topMargin = 0.0;
							}
							if(null != NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin)
							{
								topMargin = (double)NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.TopInInches;
							}

							if (HasImage)
							{
								// Both branches inset by the top margin, which stays 0 when the
								// box has no margin object.
								NGLUTextBoxList[i].InnerYloc = NGLUTextBoxList[i].OuterYloc + topMargin;
							}
							else
							{
								NGLUTextBoxList[i].InnerYloc = NGLUTextBoxList[i].OuterYloc + topMargin;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("SuperGlueGroupCell.SetTextYloc() - " + ex.Message);
			}
		}

		public void MakeRowImagesSameHeight()
		{
			// Acts only on rows with children; a column or a leaf returns without change.
			if (Horizontal && 0 < _superGlueObjectList.Count())
			{
				GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
				try
				{
					// Nested groups with at least two children are equalized first, each in its
					// own direction, so their sizes are settled before this row measures them.
					if (1 < _superGlueObjectList.Count())
					{
						// Do any sub columns first
						for(int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							if(1 < _superGlueObjectList[i].SuperGlueObjectList.Count)
							{
								if (false == _superGlueObjectList[i].Horizontal)
								{ 
									_superGlueObjectList[i].MakeColumnImagesSameWidth();
								}
								else
								{
									_superGlueObjectList[i].MakeRowImagesSameHeight();
								}
							}
						}
					}
					

					// Sort by XLoc
					if ( 1 < _superGlueObjectList.Count)
					{
						// Sorting reorders the real child list by X, which changes which child the
						// XLoc/YLoc getters and the journal methods treat as first.
						_superGlueObjectList.Sort(new SuperGlueGroupCellXLocComparer());
					}
					
					//this is to put journal in front
					var list = new List<SuperGlueGroupCell>();
					foreach (var sggc in _superGlueObjectList)
						list.Add(sggc);
					// A sorted copy decides processing order without disturbing the X order just
					// set; whichever child the comparer puts first sets the target height.
					list.Sort(new SuperGlueGroupCellImageJournalComparer());

					// Determine cell height
					double cellHeight = 0.0;
					for (int i = 0; i < list.Count; ++i)
					{
						var sggc = list[i];
						// The target height comes from the first child in that order; when that
						// height is zero, the next child's is tried, and so on.
						if ( 0 == i || 0.0 == cellHeight)
						{
							//Some cells might not have images, they are for journal, 
							//first time  cell height is determined by the first cell with image
							cellHeight = sggc.CellLayoutHeight; 
						}

						if (0.0 < cellHeight)
						{
							// Leaves, with or without an image, are fitted by MakeCellThisHeight;
							// nested groups are fitted by MakeColumnThisHeight, which acts only on
							// column groups.
							if (0 == sggc.SuperGlueObjectList.Count)
							{
								if( sggc.HasImage)
								{
									MakeCellThisHeight(parent, sggc, cellHeight);
								}
								else
								{
									MakeCellThisHeight(parent, sggc, cellHeight);
								}
							}
							else
							{
								// Cells are skipped while no non-zero target height has been
								// found.
								sggc.MakeColumnThisHeight(cellHeight);
							}
						}
					}
					IsRowImagesSameHeight = false;
					list.Clear();
				}
				catch(Exception ex)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.MakeRowImagesSameHeight() - " + ex.Message);
				}
			}
		}



		public void MakeColumnImagesSameWidth()
		{
			// Column counterpart of MakeRowImagesSameHeight: it acts only on columns with children
			// and equalizes widths.
			if (!Horizontal && 0 < _superGlueObjectList.Count())
			{

				GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
				try
				{
					if (1 < _superGlueObjectList.Count())
					{
						// Do any sub rows first
						for(int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							if(1 < _superGlueObjectList[i].SuperGlueObjectList.Count)
							{
								if (_superGlueObjectList[i].Horizontal)
								{ 
									_superGlueObjectList[i].MakeRowImagesSameHeight();
								}
								else
								{
									_superGlueObjectList[i].MakeColumnImagesSameWidth();
								}
							}
						}
					}


					// Sort by YLoc
					if ( 1 < _superGlueObjectList.Count)
					{
						// Reorders the real child list by Y before the copy is sorted for
						// processing.
						_superGlueObjectList.Sort(new SuperGlueGroupCellYLocComparer());
					}
					//this is to put journal in front
					var list = new List<SuperGlueGroupCell>();
					foreach (var sggc in _superGlueObjectList)
						list.Add(sggc);
					list.Sort(new SuperGlueGroupCellImageJournalComparer());

					// Determine cell width
					double cellWidth = 0.0;
					for (int i = 0; i < list.Count; ++i)
					{
						var sggc = list[i];
						// Unlike the row version, only the first child in comparer order sets the
						// width, with no retry when it is zero; MakeCellThisWidth then logs and
						// skips a zero width.
						if ( 0 == i)
						{
							//Some cells might not have images, they are for journal, 
							//first time cell width is determined by the first cell with image
							cellWidth = sggc.CellLayoutWidth; 
						}

						// Leaves are fitted by MakeCellThisWidth; nested groups are fitted by
						// MakeRowThisWidth, which acts only on row groups.
						if (0 == sggc.SuperGlueObjectList.Count)
						{
							MakeCellThisWidth(parent, sggc, cellWidth);
						}
						else
						{
							sggc.MakeRowThisWidth(cellWidth);
						}
					}
					IsColumnImagesSameWidth = true;
					list.Clear();
				}
				catch(Exception ex)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnImagesSameWidth() - " + ex.Message);
				}
			}
		}

		public float GetTextHeightNumberLines(System.Drawing.Graphics screenGraphics, int numberLines, FontFamily myFontFamily, Font myFont, string ngluTextBox, double WidthInPixels)
		{
			// Searches for the pixel height of the text wrapped at half the given width once it
			// fills numberLines lines, by measuring growing or shrinking prefixes until one is
			// within half a line of the target.
			string str = Convert.ToString(ngluTextBox);
			string[] words = str.Split(_splitchar);
			string word = words[0];
			foreach ( string w in words )
			{
				string temp = w.Trim();
				if (false == string.IsNullOrEmpty(temp))
				{
					word = temp;
					break;
				}
			}
			
			// The first non-empty word, cut to 20 characters, is measured unwrapped to get the
			// height of one line.
			if (20 < word.Length)
			{
				word = word.Substring(0, 20);
			}
			// That single-line height is the unit for both the target and the tolerance. For
			// example, with 40 px lines and two lines, the target is 80 px and the tolerance is 20
			// px.
			SizeF metrics = SGGCMeasureString( this, 
								word, myFont, 0);
			// The prefix search starts at half the string's length.
			int index = str.Length/2;
			float minHeight = metrics.Height;
			float height = minHeight;
			// If the full text already measures within tolerance, the loop below never runs and
			// the target height itself is returned.
			float modHeight = minHeight * numberLines;
			height = modHeight;

			int count = 1;
			int step = 0;
			int maxcount = 25;
			try
			{
				// The full text is measured once at half the width to decide whether the search is
				// needed.
				metrics = SGGCMeasureString( this, str.ToString(), myFont, (int)(WidthInPixels/2));
				// At most 24 measurements; each one measures the first index characters.
				while (Math.Abs(metrics.Height - modHeight) > minHeight * 0.5 && count < maxcount)
				{
					// The step is the word count divided by the pass number, used as a character
					// count. For example, 12 words give steps of 12, 6, 4, 3 and so on, reaching 0
					// once the pass number exceeds the word count.
					step = words.Length/count;
					metrics = SGGCMeasureString(this, str.ToString().Remove(index), myFont, (int)(WidthInPixels/2));
					// Too short a prefix moves the cut later; stepping past the end of the string
					// stops the search with the last measured height.
					if (metrics.Height < modHeight)
					{
						if (step+index >= str.Length)
							break;
						index += step;
					}
					else if (index > step)
					{
						index -= step;
					}
					else
					{
						height = modHeight;
						break;
					}
					count++; 
					height = metrics.Height;
				}

				//calculate twice just to have accurate result
				if (modHeight < height*1.2)
				{
					// The refinement runs when the target is below 1.2 times the last height. For
					// example, with a target of 80, a height of 70 (84 > 80) refines and a height
					// of 60 (72 < 80) does not.
					count = 1;
					maxcount = str.Length;
					for (; Math.Abs(metrics.Height - modHeight) > minHeight * 0.5 && count < maxcount; ++count)
					{
						// Here the step grows as the pass number rises. For example, with 100
						// characters it is 1 on the first pass, 2 at pass 50 and 100 at pass 99.
						step = str.Length/(maxcount - count);
						metrics = SGGCMeasureString(this, str.ToString().Remove(index), myFont, (int)(WidthInPixels/2));
						if (metrics.Height < modHeight)
						{
							if (step+index >= str.Length)
								break;
							index += step;

						}
						else if (index > step)
						{
							index -= step;
						}
						else
						{
							height = modHeight;
							break;
						}
					}
					// After refinement, the last measured prefix height is returned even if the
					// loop stopped early.
					height = metrics.Height;

				}

			}
			catch(Exception ex)
			{
				// On a failure the height computed so far, at least the target, is returned.
				_eventLogger.LogErr("SuperGlueGroupCell.GetTextHeightNumberLines() - threw an exception" + ex.Message);
			}
			return height;

		}

		private double GetTextHeight(GroupOrientation parent, SuperGlueGroupCell sggc, double widthInInches, double heightInInches = 0.0)
		{
			double TH = 0.0;
			double SIFontHeight = 0.0;
            string str = "";
            // A zero or negative width measures nothing and returns 0.
            if (0.0 < widthInInches)
			{
				for (int i = 0; i < sggc.NGLUTextBoxList.Count; ++i)
				{
					// A null caption throws before the try, so it reaches the caller without the
					// logging and wrapping below.
					if (null == sggc.NGLUTextBoxList[i].TextboxLayoutInfo.Text)
					{
						throw new InvalidOperationException (
							"SuperGlueGroupCell.GetTextHeight() - ITextBoxLayoutInfo.Text is null or empty");
					}
					try
					{
						if (null != sggc.NGLUTextBoxList[i].TextboxLayoutInfo)
						{
							// The box is measured when its caption is visible, captions are
							// supported on this cell (not on sggc) and the text is non-empty, or
							// whenever sggc has no image.
							if ((true == sggc.NGLUTextBoxList[i].TextboxLayoutInfo.Visible && true == SupportCaptions
								&& 0 < sggc.NGLUTextBoxList[i].TextboxLayoutInfo.Text.Length) || !sggc.HasImage)
							{
                                double stripSize = 0.0;

								double regionWidthInPixels = sggc.GetAttribute("RegionWidth");
								double regionHeightInPixels = sggc.GetAttribute("RegionHeight");
								// Inches become pixels at 300 dpi; for example, 2.5 inches is 750
								// pixels.
								double widthInPixels = widthInInches * 300.0;
								double heightInPixels = heightInInches * 300.0;
								str = sggc.NGLUTextBoxList[i].TextboxLayoutInfo.Text;

								double leftMarginPixels = 0.0;
								double rightMarginPixels = 0.0;
								double topMarginPixels = 0.0;
								double bottomMarginPixels = 0.0;
								if(null != sggc.NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin)
								{
                                    leftMarginPixels = (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.LeftInInches * 300.0;
                                    rightMarginPixels = (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.RightInInches * 300.0;
                                    topMarginPixels = (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.TopInInches * 300.0;
                                    bottomMarginPixels = (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.TextBoxMargin.BottomInInches * 300.0;
                                }

								double heightInPixels2 = topMarginPixels + bottomMarginPixels;
								double widthInPixels2 = leftMarginPixels + rightMarginPixels;
								// Wrapping width is the target width minus the left and right
								// margins.
								double newWidthInPixels = widthInPixels - widthInPixels2;
								Font myFont = new Font(sggc.NGLUTextBoxList[i].TextboxLayoutInfo.FontName, GetFontPointSize(sggc.NGLUTextBoxList[i]),
									FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));

                                // The text width is stored on the box in inches before any branch
                                // changes it.
                                sggc.NGLUTextBoxList[i].MeasureTextWidth = (newWidthInPixels) / (300.0);
								// The whole caption is measured once, wrapped at the available
								// width.
								SizeF metrics = sggc.SGGCMeasureString(this, str, myFont, (int)newWidthInPixels );
                                FontFamily f_family = new FontFamily(sggc.NGLUTextBoxList[i].TextboxLayoutInfo.FontName);
								// Default line spacing in points: the point size scaled by the
								// family's line spacing over its em height.
								float lineStyleDefaultSpacing = myFont.Size * f_family.GetLineSpacing(FontStyle.Regular) / f_family.GetEmHeight(FontStyle.Regular);
								int lineStyleAscent = f_family.GetLineSpacing(myFont.Style);
								// Compares roughly two lines' worth of font height with the
								// wrapped height. For example, a 12 pt font at 300 dpi is 50 px;
								// with a spacing of 13.8, (50 + 13.8) × 2 = 127.6, and a wrapped
								// height of 150 px gives 0.85.
								double SIFontHeightHeight = (myFont.Size * sggc.ScreenGfx.DpiY /72.0f + lineStyleDefaultSpacing)*2.0/ metrics.Height;
								stripSize = 0.0; 
								double actualWidth = (newWidthInPixels + widthInPixels2) / 300.0;
								double measuredheight = 0.0;
								
								// Retrieve the font attributes of the text box
								Velneto.RetailPlatform.Imaging.ImageObjects.ITextBoxLayoutInfo currentTextBoxLayout =
									sggc.NGLUTextBoxList[i].TextboxLayoutInfo;
								if (null != currentTextBoxLayout)
								{
									// The layout info is cast to TextBoxRP; any other type throws,
									// and the catch below rethrows that failure.
									Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxRP s_currentTextBoxLayout = (Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxRP)currentTextBoxLayout;
									s_currentTextBoxLayout.WidthInInches = (float)widthInInches;
									s_currentTextBoxLayout.HeightInInches = (float)widthInInches;
									double minHeightInPixel = s_currentTextBoxLayout.MinHeightInInches * 300.0;
									float ftHeight = 0.0f;

									// Image captions whose ratio is below 1.1 are treated as
									// two-line captions.
									if((SIFontHeightHeight < 1.1 && sggc.HasImage))
									{
										if(false == sggc.NGLUTextBoxList[i].HasAttribute("SizeFTextHeight2Line"))
										{
											// The two-line height is measured once and cached on
											// the box, so later calls and the row alignment in
											// CellLayoutHeight reuse it.
											ftHeight = GetTextHeightNumberLines(sggc.ScreenGfx, 2, f_family, myFont, str, widthInPixels);
											sggc.NGLUTextBoxList[i].SetAttribute("SizeFTextHeight2Line", ftHeight);
										}
										else
										{
											ftHeight = (float)sggc.NGLUTextBoxList[i].GetAttribute("SizeFTextHeight2Line");
										}
										measuredheight = ftHeight / 300.0f;
										TH = measuredheight;
										actualWidth = (newWidthInPixels) / 300.0; // newWidthInPixels is widthInPixels - widthInPixels2
										stripSize = measuredheight;
									}
									else if(sggc.HasImage)
									{
										// Shorter image captions use a one-line height, cached the
										// same way.
										if(false == sggc.NGLUTextBoxList[i].HasAttribute("SizeFTextHeight1Line"))
										{
											ftHeight = GetTextHeightNumberLines(sggc.ScreenGfx, 1, f_family, myFont, str, widthInPixels);
                                            // The one-line height is raised to the layout's
                                            // minimum height in pixels.
                                            if ( ftHeight < minHeightInPixel )
                                            {
                                                ftHeight = (float)minHeightInPixel;
                                            }
											sggc.NGLUTextBoxList[i].SetAttribute("SizeFTextHeight1Line", ftHeight);
										}
										else
										{
											ftHeight = (float)sggc.NGLUTextBoxList[i].GetAttribute("SizeFTextHeight1Line");
										}
										// Dropping the two-line value keeps this box out of the
										// caption alignment in CellLayoutHeight.
										if (sggc.NGLUTextBoxList[i].HasAttribute("SizeFTextHeight2Line"))
										{
											sggc.NGLUTextBoxList[i].DeleteAttribute("SizeFTextHeight2Line");
										}
										measuredheight = ftHeight / 300.0; 
										TH = measuredheight;
										actualWidth = (newWidthInPixels) / 300.0; // newWidthInPixels is widthInPixels - widthInPixels2
										stripSize = measuredheight;
									}
									else if(false == sggc.HasImage)
									{
										sggc.NGLUTextBoxList[i].MeasureTextWidth = (newWidthInPixels) / (300.0);

										double crOuterWidth = 0.0;
										double crOuterHeight = 0.0;
										double crOuterAspectRatio = 0.0;
										// The crop attributes are read from the cell this method
										// runs on, which may differ from sggc; CropResize stores
										// them.
										if (HasAttribute("CROuterWidth"))
										{
											crOuterWidth = GetAttribute("CROuterWidth");
										}
										if (HasAttribute("CROuterHeight"))
										{
											crOuterHeight = GetAttribute("CROuterHeight");
										}
										// The cropped box's aspect ratio is taken with the margins
										// removed from both sides.
										if (0.0 < crOuterWidth || 0.0 < crOuterHeight)
										{
											// For example, a cropped box of 2.2 by 1.2 inches with
											// 0.1 inch margins on every side gives (1.2 − 0.2) /
											// (2.2 − 0.2) = 0.5.
											crOuterAspectRatio = (crOuterHeight - heightInPixels2 / 300.0) / (crOuterWidth - widthInPixels2 / 300.0);
										}
										// Calculate Width
										actualWidth = sggc.NGLUTextBoxList[i].MeasureTextWidth;

										// Calculate Height 
										double aspectRatio = regionHeightInPixels / regionWidthInPixels;
										// Without a crop ratio, the region's height over width is
										// used. Only the ratio of the two region attributes
										// matters, so their unit cancels.
										if ( 0.0 < crOuterAspectRatio)
										{
											aspectRatio = crOuterAspectRatio;
										}
										// With a target height and a crop ratio, the height fixes
										// the width; otherwise the measured width times the ratio
										// fixes the height.
										if (0.0 < heightInInches && 0.0 < crOuterAspectRatio)
										{
											double tempHeight = heightInInches - (heightInPixels2 / 300.0);
											actualWidth = tempHeight / aspectRatio;
											measuredheight = tempHeight;
										}
										else
										{
											// For example, an available width of 1.5 with a ratio
											// of 0.5 gives a height of 0.75.
											double tempHeight = actualWidth * aspectRatio;
											stripSize = tempHeight;
											measuredheight = stripSize;
										}
										TH = measuredheight;
										
										sggc.NGLUTextBoxList[i].InnerHeight = measuredheight;
										sggc.NGLUTextBoxList[i].InnerWidth = actualWidth;
										sggc.NGLUTextBoxList[i].MeasureTextWidth = sggc.NGLUTextBoxList[i].InnerWidth;
										
										// Outer size is the inner size plus the margins, and the
										// returned height is the outer height.
										sggc.NGLUTextBoxList[i].OuterHeight = sggc.NGLUTextBoxList[i].InnerHeight + heightInPixels2/300.0;
										sggc.NGLUTextBoxList[i].OuterWidth = sggc.NGLUTextBoxList[i].InnerWidth + widthInPixels2/300.0;
										
										TH = sggc.NGLUTextBoxList[i].OuterHeight;
										
									}
									// Image captions take the measured strip height and width;
									// their outer size adds the margins.
									if (sggc.HasImage)
									{
										sggc.NGLUTextBoxList[i].InnerHeight = stripSize;
										sggc.NGLUTextBoxList[i].InnerWidth = actualWidth;
										sggc.NGLUTextBoxList[i].OuterHeight = sggc.NGLUTextBoxList[i].InnerHeight + heightInPixels2/300.0;
										sggc.NGLUTextBoxList[i].OuterWidth = sggc.NGLUTextBoxList[i].InnerWidth + widthInPixels2/300.0;

										// In a row, a cached two-line height on any sibling's
										// matching box is copied to every image sibling, so the
										// captions of a row share one height.
										if( GroupOrientation.Horizontal == parent)
										{
											ftHeight = 0.0f;
											// Needs a linked parent with at least two children;
											// otherwise the box keeps its own strip height.
											if (null != sggc.SuperGlueGroupParent && 1 < sggc.SuperGlueGroupParent.SuperGlueObjectList.Count())
											{
												foreach (var ssg in sggc.SuperGlueGroupParent.SuperGlueObjectList)
												{
													if (null != ssg.NGLUTextBoxList && 0 < ssg.NGLUTextBoxList.Count()
														&& ssg.NGLUTextBoxList[i].HasAttribute("SizeFTextHeight2Line"))
													{
														ftHeight = (float)ssg.NGLUTextBoxList[i].GetAttribute("SizeFTextHeight2Line"); 
														break;
													}
												}

												// Only image siblings are changed; text-only
												// siblings keep their own boxes.
												if ( 0.0 < ftHeight )
												{
													stripSize = ftHeight / 300.0 ;
													foreach (var ssg in sggc.SuperGlueGroupParent.SuperGlueObjectList)
													{
                                                        if (null != ssg.NGLUTextBoxList && 0 < ssg.NGLUTextBoxList.Count() && ssg.HasImage)
                                                        {
                                                            ssg.NGLUTextBoxList[i].InnerHeight = stripSize;
                                                            ssg.NGLUTextBoxList[i].OuterHeight =
                                                                ssg.NGLUTextBoxList[i].InnerHeight + heightInPixels2/300.0;
                                                        }
													}
												}
											}
										}

										// An image caption's height includes the docking gap
										// between image and caption.
										TH = sggc.NGLUTextBoxList[i].OuterHeight + (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.DockingEdgeGapInInches;
									}
									// TextBoxHeight is stored for CellLayoutHeight, which uses it
									// directly on later reads.
									sggc.NGLUTextBoxList[i].SetAttribute("TextBoxHeight", (measuredheight) + (heightInPixels2/300.0));

									// A text-only box that fits the available width stores its
									// measured width plus margins; otherwise its outer width is
									// stored.
									if(sggc.NGLUTextBoxList[i].OuterWidth <= newWidthInPixels/300.0 && false == sggc.HasImage)
									{
										sggc.NGLUTextBoxList[i].SetAttribute("TextBoxWidth", actualWidth + widthInPixels2/300.0);
									}
									else
									{
										sggc.NGLUTextBoxList[i].SetAttribute("TextBoxWidth", (double)sggc.NGLUTextBoxList[i].OuterWidth);
									}
									// Fallback value returned when the branches above leave the
									// height at zero.
									SIFontHeight = (sggc.NGLUTextBoxList[i].OuterHeight + (double)sggc.NGLUTextBoxList[i].TextboxLayoutInfo.DockingEdgeGapInInches) ;

									// A text-only cell's scale becomes its outer width over its
									// unscaled region width, so the scaled region matches the
									// measured box. For example, an outer width of 1.5 on a region
									// of 3.0 gives 0.5.
									if (false == sggc.HasImage)
									{
										double probableScaleFactor = sggc.NGLUTextBoxList[i].OuterWidth / sggc.GetAttribute("RegionWidth");
                                        if (0.0 == probableScaleFactor || probableScaleFactor == double.NaN )
                                        {
                                            _eventLogger.LogErr("SuperGlueGroupCell.GetTextHeight: scaleFactor: " + probableScaleFactor.ToString() );
                                        }
                                        else
                                        {
                                            sggc.ScaleFactor = probableScaleFactor;
                                        }
                                    }
                                }
								myFont.Dispose();
								f_family.Dispose();
                            }
                            else
							{
								// When captions are not supported, skipped boxes get zero size and
								// position so they take no space; a visible-but-empty caption with
								// captions supported keeps its old geometry.
								if (false == SupportCaptions)
								{
									if (null != sggc.NGLUTextBoxList[i])
									{
										sggc.NGLUTextBoxList[i].InnerHeight = 0.0;
										sggc.NGLUTextBoxList[i].InnerWidth = 0.0;
										sggc.NGLUTextBoxList[i].InnerXloc = 0.0;
										sggc.NGLUTextBoxList[i].InnerYloc = 0.0;

										sggc.NGLUTextBoxList[i].OuterHeight = 0.0;
										sggc.NGLUTextBoxList[i].OuterWidth = 0.0;
										sggc.NGLUTextBoxList[i].OuterXloc = 0.0;
										sggc.NGLUTextBoxList[i].OuterYloc = 0.0;

										sggc.NGLUTextBoxList[i].MeasureTextWidth = 0.0;
									}
								}
							}
						}
					}
					catch(Exception ex)
					{
						// Any failure in one box is logged and rethrown, which also stops the
						// remaining boxes from being measured.
						_eventLogger.LogErr("SuperGlueGroupCell.GetTextHeight() - " + ex.Message);
						throw new InvalidOperationException (
							"SuperGlueGroupCell.GetTextHeight() catch exception" + ex.Message);
					}
				}
			}
			if (0.0 == TH)
			{
				TH = SIFontHeight;
            }

            // With several boxes, the last measured box's height is returned.
            return TH;
        }

		/// <summary>
		/// Returns the widest single word of the caption in inches, caching it on the box as
		/// MinimumTextWidth.
		/// </summary>
		private double GetTextMinimumWidth(SuperGlueGroupCell sggc, NGLUTextBox ngluTextBox, Font myFont, double width)
		{

			double maxWidth = 0.0;
			// A cached positive width is returned without measuring.
			if (ngluTextBox.HasAttribute("MinimumTextWidth"))
			{
				maxWidth = (double) ngluTextBox.GetAttribute("MinimumTextWidth");
			}
			// A zero, negative or missing cached value is recomputed.
			if (!(0.0 < maxWidth))
			{
				// Splitting on single spaces yields empty fragments for repeated spaces; those are
				// skipped.
				string[] stringFragments = ngluTextBox.TextboxLayoutInfo.StrippedText.Split(new char[]{' '});
				foreach (string fragment in stringFragments)
				{
					if (0 < fragment.Length )
					{
						SizeF sizeF = sggc.SGGCMeasureString(this,fragment, myFont, (int)width);
						if(maxWidth < sizeF.Width / 300.0)
							maxWidth = sizeF.Width / 300.0;
					}
				}
				ngluTextBox.SetAttribute("MinimumTextWidth", maxWidth);
			}
			return maxWidth;
		}

		/// <summary>
		/// Fits a text-only leaf to a target height; a group passed in is ignored.
		/// </summary>
		private void MakeCellJournalThisHeight(GroupOrientation parent, SuperGlueGroupCell sggc, double height, double recommendedWidth)
		{
			double cellWidth = 0.0;

			// Only childless cells are handled.
			if (0 == sggc._superGlueObjectList.Count)
			{
				try
				{
					double tempHeight = sggc.GetAttribute("RegionHeight") * sggc.GetAttribute("ScaleFactor");

					// Runs at least once and at most twice, stopping early when the measured
					// height is within 0.01 of the target.
					for (int i=0; ((0.01 < System.Math.Abs(height - tempHeight)) && (i < 2)) || i == 0; ++i)
					{
						cellWidth = sggc.GetAttribute("RegionWidth");
						double newHeight = sggc.GetAttribute("RegionHeight");
												
						// The width guess keeps the region's aspect. For example, a 3 by 2 region
						// and a target height of 1 give a width of 1.5.
						cellWidth = cellWidth * height / newHeight;

						// A positive recommended width from the caller replaces the aspect-based
						// guess.
						if (0.0 < recommendedWidth)
						{
							tempHeight = GetTextHeight(parent, sggc, recommendedWidth, height);
						}
						else
						{
							tempHeight = GetTextHeight(parent, sggc, cellWidth, height);
						}
                    }
				}
                catch (Exception ex)
                {
                        _eventLogger.LogErr("SuperGlueGroupCell.MakeCellJournalThisHeight() - " + ex.Message);
                }
            }
        }

		/// <summary>
		/// Fits a text-only leaf to a target width by rescaling until its scaled region width
		/// matches; a group passed in is ignored.
		/// </summary>
		private void MakeCellJournalThisWidth(GroupOrientation parent, SuperGlueGroupCell sggc, double width, double recommendedHeight = 0.0)
		{

			if (0 == sggc._superGlueObjectList.Count)
			{
				try
				{
					// The scale from before the call is the starting point for the loop.
					double temp = sggc.GetAttribute("ScaleFactor");

					double inScaleWidth = sggc.GetAttribute("RegionWidth") * sggc.GetAttribute("ScaleFactor");
					
					// At least one pass and at most 25, stopping when the scaled region width is
					// within 0.01 of the target.
					for (int i=0; ((0.01< System.Math.Abs(width - inScaleWidth)) && (i < 25)) || i == 0; 
							inScaleWidth = sggc.GetAttribute("RegionWidth") * sggc.GetAttribute("ScaleFactor"), ++i)
					{
						GetTextHeight(parent, sggc, width, recommendedHeight);
				
						// The factor is corrected proportionally. For example, scale 1 on a 3 inch
						// region with a target of 1.5 becomes 0.5, and the next pass measures 1.5
						// and stops.
						temp = temp * width/inScaleWidth;
						// A zero factor ends the loop by pushing the counter to its limit; the
						// setter would reject it anyway.
						if ( 0.0 == temp || temp == double.NaN )
						{ 
							i = 25;
							_eventLogger.LogDebug("SuperGlueGroupCell.MakeCellJournalThisWidth: - inside While() scaleFactor: " + temp.ToString() );
						}
						else
						{
							sggc.ScaleFactor = temp;
						}							
					}

                    if (0.0 == temp || temp == double.NaN)
                    {
                        _eventLogger.LogDebug("SuperGlueGroupCell.MakeCellJournalThisWidth: scaleFactor: " + temp.ToString());
                    }
                    else
                    {
                        // The final factor is written again, overriding any factor GetTextHeight
                        // derived during the last pass.
                        sggc.ScaleFactor = temp;
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogDebug("SuperGlueGroupCell.MakeCellJournalThisWidth() - " + ex.Message);
                }
			}
		}

		/// <summary>
		/// Fits a leaf to a target height. Image leaves iterate on the scale so that image plus
		/// caption fill the height; text-only leaves go to MakeCellJournalThisHeight.
		/// </summary>
		public void MakeCellThisHeight(GroupOrientation parent, SuperGlueGroupCell sggc, double height, double recommendedWidth = 0.0)
		{
			double TH = 0.0;
			double scalingTH = 0.0;
            double cellWidth = 0.0; 
			try
			{
				// This is a Image Only cell
				if (0 == sggc._superGlueObjectList.Count && sggc.HasImage)
				{
					// Save
					double tempCellWidth = sggc.GetAttribute("ImageLayoutWidth") * sggc.GetAttribute("ScaleFactor");
					// The starting width and factor are kept so the second phase can tell whether
					// the image width changed.
					double tempScaleFactor = sggc.GetAttribute("ScaleFactor");
					double tempCellHeight = sggc.CellLayoutHeight;
					
					// At least one pass and at most 25, stopping once the full cell height is
					// within 0.01 of the target.
					for (int i=0; ((0.01 < System.Math.Abs(height - tempCellHeight)) && (i < 25)) || i == 0; tempCellHeight = sggc.CellLayoutHeight, ++i)
					{
						cellWidth = sggc.GetAttribute("ImageLayoutWidth") * sggc.GetAttribute("ScaleFactor");
						if (0 == i)
						{
							// Only the first pass scales the width guess by target height over
							// current height; later passes measure the caption at the current
							// image width.
							cellWidth = cellWidth* height / tempCellHeight;
						}
						// Image leaves without text boxes leave the caption height at 0.
						if (0 < sggc.NGLUTextBoxList.Count)
						{
							TH = GetTextHeight(parent, sggc, cellWidth, height);
						}
				    
						// The space left for the image is the target minus the caption.
						scalingTH = height - TH;

						// Current image height, the cell height minus the caption.
						double temp = sggc.CellLayoutHeight - TH;
						// Stops when the caption alone fills the target or the image height is not
						// positive.
						if(0.0 >= temp || 0.0 >= scalingTH)
							break;

						double tempinverse = scalingTH/temp;

						// Scales by available over current image height. For example, a target of
						// 5, a caption of 1 and a current total of 6 give 4 / 5 = 0.8.
						tempScaleFactor = tempScaleFactor * tempinverse;

						if ( 0.0 == tempScaleFactor || tempScaleFactor == double.NaN )
						{ 
							i = 25;
							_eventLogger.LogDebug("SuperGlueGroupCell.MakeCellThisHeight() - scaleFactor: " + tempScaleFactor.ToString() );
						}
						else
						{
							sggc.ScaleFactor = tempScaleFactor;
						}
					}

					// This local shadows the ImageLayoutWidth property for the rest of the block.
					double ImageLayoutWidth = sggc.GetAttribute("ImageLayoutWidth") * sggc.GetAttribute("ScaleFactor");

					// Phase II - another Measure and Resize to set the aspect ratio the normal way.
					if (tempCellWidth != ImageLayoutWidth)
					{
						// If the image width changed, the caption is measured again at the final
						// cell width so its box matches the image.
						ImageLayoutWidth = sggc.CellLayoutWidth;
						if (0 < sggc.NGLUTextBoxList.Count)
						{
							TH = GetTextHeight(parent, sggc, ImageLayoutWidth, 0.0);
						}
					}
				}
				else
				{
					// Journals
					MakeCellJournalThisHeight(parent, sggc, height, recommendedWidth);
				}
			}
			catch(Exception ex)
			{
				_eventLogger.LogDebug("SuperGlueGroupCell.MakeCellThisHeight() - " + ex.Message);
			}
		}

		/// <summary>
		/// Fits a leaf to a target width. A non-positive width is logged and ignored; image leaves
		/// iterate on the scale, and text-only leaves go to MakeCellJournalThisWidth.
		/// </summary>
		public void MakeCellThisWidth(GroupOrientation parent, SuperGlueGroupCell sggc, double width, double recommendedHeight = 0.0)
		{
			try
			{
                // Rejects zero and negative widths before any change.
                if ( 0.0 < width)
                { 
				// This is a Image Only cell
				if (0 == sggc._superGlueObjectList.Count && sggc.HasImage)
				{
					// An image leaf's layout width is its scaled image width, so the ratio below
					// usually converges in one pass.
					double tempCellWidth = sggc.CellLayoutWidth;
					// Save
					double tempScaleFactor = sggc.GetAttribute("ScaleFactor");
					double inScaleWidth = tempCellWidth;
														
					// At least one pass and at most 25, stopping within 0.01 of the target width.
					for (int i=0; ((0.01<System.Math.Abs(width - inScaleWidth)) && (i < 25)) || i == 0; inScaleWidth = sggc.CellLayoutWidth, ++i)
					{
						if (0 < sggc.NGLUTextBoxList.Count)
						{
							GetTextHeight(parent, sggc, width, recommendedHeight);
						}
				
						// For example, an image 4 inches wide at scale 1 with a target of 3 gives
						// a ratio of 0.75 and a new width of 3, which stops the loop.
						double measureDelta = width/inScaleWidth;

						tempScaleFactor = tempScaleFactor * measureDelta;
						if ( 0.0 == tempScaleFactor || tempScaleFactor == double.NaN )
						{ 
							i = 25;
							_eventLogger.LogErr("SuperGlueGroupCell.MakeCellThisWidth() - scaleFactor: " + tempScaleFactor.ToString() + 
								", width: " + width.ToString());
						}
						else
						{
							sggc.ScaleFactor = tempScaleFactor;
						}									
					}
				}
				else
				{
					// Journals
					MakeCellJournalThisWidth(parent, sggc, width, recommendedHeight);
				}
                }
                else
                {
                    _eventLogger.LogErr("SuperGlueGroupCell.MakeCellThisWidth() - width is Zero!!");
                }
            }
            catch(Exception ex)
            {
                _eventLogger.LogErr("SuperGlueGroupCell.MakeCellThisWidth() - " + ex.Message);
            }
		}

		/// <summary>
		/// Fits a row to a target width by choosing a common child height, applying it and
		/// correcting it from the measured width. The result adds the passes taken to the last pass
		/// count reported by a nested column; it is 0 when nothing was iterated, and
		/// MakeColumnThisHeight treats 0 as a signal to stop its own loop.
		/// </summary>
		public int MakeRowThisWidth(double newWidth, double recommendedCellHeight = 0.0)
		{
			int result = 0;
			double temp = 0.0;
			double tempWidth = 0.0;
			int numberOfLoops = 0;
			int passIndex = 0;
            // Only rows are fitted; a column returns 0 untouched.
            if (false != Horizontal)
			{ 
				GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
				try
				{
					if ( 0 < newWidth)
					{
						if (1 < _superGlueObjectList.Count)
						{
							// Rows containing a text-only child use the journal variant.
							if (HasJournal())
							{
								passIndex = MakeRowWithJournalThisWidth(newWidth, recommendedCellHeight);
							}
							else
							{
								// If the first child has no factor, the first non-zero factor
								// among the children is taken instead.
								double currentScaleFactor = 
								_superGlueObjectList[0].GetAttribute("ScaleFactor");
                                if(0.0 == currentScaleFactor)
                                {
                                    MakeColumnImagesSameWidth();
                                }

                                for (int passIndex1 = 0; passIndex1 < _superGlueObjectList.Count; ++passIndex1)
								{
									if(0.0 == currentScaleFactor)
										currentScaleFactor = _superGlueObjectList[passIndex1].GetAttribute("ScaleFactor");
								}
								if (0.0 < currentScaleFactor || 0 < _superGlueObjectList.Count)
								{
									// Scaling every child evenly scales the row width by the same
									// ratio, so the first child's height times that ratio is the
									// first height guess. For example, a row 10 wide, a target of
									// 8 and a first child 5 high give 4.
									tempWidth = CellLayoutWidth;
									double widthRatio = newWidth / tempWidth;
									double h = (_superGlueObjectList[0].CellLayoutHeight) * widthRatio;
									currentScaleFactor = widthRatio;

									bool result1 = true;
									double modTempWidth = System.Math.Abs(newWidth - tempWidth);
									// Adjust Loop conditions
									List<double> heights = new List<double>();
									List<double> widths = new List<double>();

									// Up to 8 passes while the width misses by more than
									// Tolerance.
									while ((Tolerance < modTempWidth && 8 > numberOfLoops) && result1)
									{
										for(int i = 0; i < _superGlueObjectList.Count; ++i)
									    {
											// Leaves get the height directly; nested columns
											// rescale their own children to it.
											if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
											{
												_superGlueObjectList[i].MakeCellThisHeight(parent,
													_superGlueObjectList[i], h);
											}
											else
											{
												// A nested column is resized only when four times
												// the height reaches the gutter; otherwise the
												// method returns 0 at once. For example, a gutter of
												// 0.25 needs a height of at least 0.0625.
												if (h*4.0 >= (double)_gutter)
												{
													passIndex = _superGlueObjectList[i].MakeColumnThisHeight(h, temp);
												}
												else
												{
													_eventLogger.LogDebug("SuperGlueGroupCell.MakeRowThisWidth() - newHeight is too small: " +  h.ToString());
													return result;
												}
											}
										}

										tempWidth = CellLayoutWidth;
										widths.Add(tempWidth);
										heights.Add(h);

										widthRatio = newWidth/tempWidth;
										// The new factor is the average of the previous factor and
										// the new ratio. For example, 0.8 and 0.9 give 0.85, so
										// the next height is h × 0.85.
										double subtractTemp = currentScaleFactor - widthRatio;

										// split the diff
										currentScaleFactor =   (widthRatio + (subtractTemp/2.0));

										// The factor compounds onto h, since h already reflects
										// earlier corrections.
										h *= currentScaleFactor;

										numberOfLoops++;

										modTempWidth = System.Math.Abs(newWidth - tempWidth);
										// After 7 passes, or once within 0.05, the recorded height
										// whose width came closest is reapplied, limited to
										// heights below recommendedCellHeight when one is given.
										if ( 6 < numberOfLoops || 0.05 > System.Math.Abs(newWidth - tempWidth))
										{
											result1 = false;

											// Pick h to use.
											double dev = 100.0;
											double h1 = 0.0;
											for(int k = 0; k < heights.Count; ++k)
											{
												// Deviation starts at 100, so a width more than 100
												// off is never chosen, and then h1 stays 0 and
												// nothing is reapplied.
												if ((dev > System.Math.Abs(newWidth - widths[k]))
													&& (0.0 == recommendedCellHeight || recommendedCellHeight > heights[k]))
												{
													dev = System.Math.Abs(newWidth - widths[k]);
													h1 = heights[k];
												}
											}
                                    

											// Reapplies the chosen height so the final state
											// matches the best pass rather than the last one.
											if (0.0 < h1)
											{
												for(int i = 0; i < _superGlueObjectList.Count; ++i)
												{
													if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
													{
														_superGlueObjectList[i].MakeCellThisHeight(parent, 
															_superGlueObjectList[i], h1);
													}
													else
													{
														_superGlueObjectList[i].MakeColumnThisHeight(h1);
													}
												}   
											}
										}
									}

									_eventLogger.LogDebug("SuperGlueGroupCell.MakeRowThisWidth() - loopCount is: " +  Convert.ToString(numberOfLoops));
                                }
                                else
                                {
                                    if (double.NaN != ImageLayoutWidth)
                                    {
                                        MakeRowImagesSameHeight();
                                    }
                                }
                            }
						}
						else
                        {
                            // A row with no children is itself a leaf and is fitted directly by
                            // MakeCellThisWidth.
                            var parentTemp = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                            MakeCellThisWidth(parentTemp, this, newWidth);
                        }
                    }
					else
					{
						_eventLogger.LogDebug("SuperGlueGroupCell.MakeRowThisWidth() - newWidth is less than zero");
					}
				}
				catch(Exception ex)
				{
					_eventLogger.LogDebug("SuperGlueGroupCell.MakeRowThisWidth() - " + ex.Message);
				}
            }
			// The loop count is added to the pass count from the last nested column call.
			result = numberOfLoops + passIndex;
            return result;
        }

		/// <summary>
		/// Row fitting used when a row holds text-only cells. The common height averages the
		/// children's scaled heights, with text cells adopting the first image cell's height, and
		/// text cells get a width hint from their region aspect.
		/// </summary>
		public int MakeRowWithJournalThisWidth(double newWidth, double recommendedCellHeight = 0.0)
		{
			int numberOfLoops = 0;
			int passIndex = 0;
			if( Horizontal)
			{ 
				GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
				try
				{
					if (1 < _superGlueObjectList.Count)
					{
						// A copy sorted by the image/journal comparer decides which child anchors
						// the height; the real list keeps its order.
						List<SuperGlueGroupCell> journalSuperGlueObjectList = new List<SuperGlueGroupCell>();
						foreach(var sggc in _superGlueObjectList)
							journalSuperGlueObjectList.Add(sggc);
	
						journalSuperGlueObjectList.Sort(new SuperGlueGroupCellImageJournalComparer());
						bool hasImagesInFront = false;
						// Compares ids to see whether the comparer leaves the first child first;
						// that decides whether children are processed forward or from the last one
						// back.
						if (_superGlueObjectList[0].RegionID.CompareTo(journalSuperGlueObjectList[0].RegionID) == 0)
						{
							hasImagesInFront = true;
						}
						// Starting scale is the anchor child's; a zero value falls back to the
						// first non-zero child factor.
						double currentScaleFactor = journalSuperGlueObjectList[0].GetAttribute("ScaleFactor");
						if ( 0.0 == currentScaleFactor)
						{
							MakeColumnImagesSameWidth();
						}

						for (int passIndex1 = 0; passIndex1 < _superGlueObjectList.Count; ++passIndex1)
						{
							if(0.0 == currentScaleFactor)
								currentScaleFactor = _superGlueObjectList[passIndex1].GetAttribute("ScaleFactor");
						}

						if (0.0 < currentScaleFactor || 0 < _superGlueObjectList.Count)
						{
							double tempWidth = CellLayoutWidth;
							double widthRatio = newWidth / tempWidth;
							// First height guess: the anchor's height scaled by target over
							// current row width.
							double h = (journalSuperGlueObjectList[0].CellLayoutHeight) * widthRatio;

							currentScaleFactor = widthRatio;

							bool result1 = true;
							double modTempHeight = System.Math.Abs(newWidth - tempWidth);

							// Adjust Loop conditions
							List<double> heights = new List<double>();
							List<double> widths = new List<double>();
							List<List<double>> cellwidths = new List<List<double>>();
							// Up to 8 passes while the width misses by more than 0.02.
							while ((0.02 < modTempHeight && 8 > numberOfLoops) && result1)
							{
								// The height is rebuilt each pass from the children instead of
								// compounding on the last guess.
								h = 0.0; // recompute
								double firstCellHeight = 0.0;
								for(int i = 0; i < _superGlueObjectList.Count; ++i)
								{
									// The first sorted child anchors when HasJournal is false for
									// it, which for a leaf means it has an image; every later
									// child then adds the anchor's height instead of its own. For
									// example, an anchor of 4 at factor 0.9 over three children
									// averages to 3.6, while unanchored heights 4, 2 and 3 average
									// to 3.
									double tempCellHeight = (journalSuperGlueObjectList[i].CellLayoutHeight) * currentScaleFactor;
									if (0 == i && journalSuperGlueObjectList[i].HasImage && !journalSuperGlueObjectList[i].HasJournal()
										|| 0 == i && 1 < journalSuperGlueObjectList.Count && !journalSuperGlueObjectList[i].HasJournal())
									{
										firstCellHeight = tempCellHeight;
										h += tempCellHeight;
									}
									else if (0.0 < firstCellHeight)
									{
										h += firstCellHeight;
									}
									else
									{
										h += tempCellHeight;
									}
								}

								// Average over all children.
								h /= (double)_superGlueObjectList.Count;
								heights.Add(h);
								double temp1 = 0.0;

								int M = 0;
								int D = _superGlueObjectList.Count;
								// Processing runs from the last child back to the first when the
								// images are not in front.
								if (!hasImagesInFront)
								{
									D = 0;
									M = _superGlueObjectList.Count-1;
								}
								bool done = false;
								List<double> inWidths = new List<double>();
								cellwidths.Add(inWidths);
								// Visits every child once, in the chosen direction.
								while ( !done)
								{
									if (0 == _superGlueObjectList[M]._superGlueObjectList.Count)
									{
										// This product is replaced below for text cells and not
										// used for image cells.
										double tempCellWidth = _superGlueObjectList[M].GetAttribute("RegionWidth") * currentScaleFactor;

										if (_superGlueObjectList[M].HasImage)
										{
											_superGlueObjectList[M].MakeCellThisHeight(parent, _superGlueObjectList[M], h);
											if (hasImagesInFront)
											{
												inWidths.Add(0.0);
											}
											else
											{
												inWidths.Insert(0,0.0);
											}
										}
										else
										{
											// Text cells get a width hint that keeps their region
											// aspect at the new height. For example, a 3 by 2
											// region at height 1 gets a hint of 1.5.
											tempCellWidth = (_superGlueObjectList[M].GetAttribute("RegionWidth") * h)
														/ _superGlueObjectList[M].GetAttribute("RegionHeight");
											_superGlueObjectList[M].MakeCellThisHeight(parent, _superGlueObjectList[M], h, tempCellWidth);
											if (hasImagesInFront)
											{
												inWidths.Add(tempCellWidth);
											}
											else
											{
												inWidths.Insert(0, tempCellWidth);
											}
										}
									}
									else    // recursive, will MakeCell........()
									{
										// Nested columns take the height; a hint of 0 is recorded
										// for them.
										passIndex = _superGlueObjectList[M].MakeColumnThisHeight(h, temp1);

										if (hasImagesInFront)
										{
											inWidths.Add(temp1);
										}
										else
										{
											inWidths.Insert(0, temp1);
										}
									}

									// The index moves forward when D holds the child count and
									// backward when D is 0.
									if (1 < D)
									{
										++M;
									}
									else
									{
										--M;
									}
                  
									// Going backward ends below index 0; going forward ends at the
									// child count.
									if(0 == D)
									{
										if(M < D)
										{
											done = true;
										}
									}
									else if (M == D)
									{
										done = true;
									}
								}

								// Row width is measured again after all children changed.
								tempWidth = CellLayoutWidth;
								widths.Add(tempWidth);
								double tempHeight = CellLayoutHeight;

								widthRatio = newWidth / tempWidth;
								// Unlike MakeRowThisWidth, the new factor is the plain ratio with
								// no averaging.
								currentScaleFactor = widthRatio;

								++numberOfLoops;   
								modTempHeight = System.Math.Abs(newWidth - tempWidth);
								// Stops after 7 passes or within 0.05, then reapplies the pass
								// whose width came closest, with its per-child hints.
								if ( 6 < numberOfLoops || 0.05 > System.Math.Abs(newWidth - tempWidth))
								{
									result1 = false;

									// Pick h to use.
									double dev = 100.0;
									double h1 = 0.0;
									for(int k = 0; k < heights.Count; ++k)
									{
										if (dev > System.Math.Abs(newWidth - widths[k]))
										{
											dev = System.Math.Abs(newWidth - widths[k]);
											h1 = heights[k];
											// Hints were stored in child-list order (inserted at
											// the front when walking backward), so index i matches
											// child i below.
											inWidths = cellwidths[k];
										}
									}
                                    

									if (0.0 < h1)
									{
										for (int i = 0; i < _superGlueObjectList.Count; ++i)
										{
											if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
											{
												// Each leaf gets the chosen height and its own
												// recorded hint, 0 for image cells.
												_superGlueObjectList[i].MakeCellThisHeight(parent, _superGlueObjectList[i], h1, inWidths[i]);
											}
											else    // recursive, will MakeCell........()
											{
												_superGlueObjectList[i].MakeColumnThisHeight(h1, 0.0);
											}
										}
									}
								}
							}
							_eventLogger.LogInfo("SuperGlueGroupCell.MakeRowThisWidth() - loopCount is: " +  Convert.ToString(numberOfLoops));
						}
						else
						{
							if (double.NaN != ImageLayoutWidth)
							{
								MakeRowImagesSameHeight();
							}
						}
						journalSuperGlueObjectList.Clear();
					}
					else
					{
						// A row with no children is fitted as a single leaf.
						var parentTemp = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
						MakeCellThisWidth(parentTemp, this, newWidth);
					}
				}
				catch(Exception ex)
				{
					_eventLogger.LogErr("SuperGlueGroupCell.MakeRowThisWidth() - " + ex.Message);
				}
			}
            // The loop count is added to the pass count from the last nested column call.
            return numberOfLoops + passIndex;
        }
        
        /// <summary>
        /// Column counterpart of MakeRowThisWidth: it chooses a common child width, applies it, and
        /// corrects it from the measured column height.
        /// </summary>
        public int MakeColumnThisHeight(double newHeight, double recommendedCellWidth = 0.0)
        {
            double tempHeight = 0.0;
            int numberOfLoops = 0;
            int passIndex = 0;
            GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;

            // A zero height is only logged; processing continues.
            if ( 0.0 == newHeight)
            {
                _eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - newHeight parameter is ZERO!!");
            }

            // Only columns are fitted; rows return without change.
            if (false == Horizontal)
            {

                try
                {
                    if (1 < _superGlueObjectList.Count)
                    {
                        // Columns containing a text-only child use the journal variant, and its
                        // return value is not used.
                        if (HasJournal())
                        {
                            MakeColumnWithJournalThisHeight(newHeight, recommendedCellWidth);
                        }
                        else
                        {
                            // If the first child has no factor, the first non-zero factor among
                            // the children is taken instead.
                            double currentScaleFactor =
                                _superGlueObjectList[0].GetAttribute("ScaleFactor");
                            if (0.0 == currentScaleFactor)
                            {
                                MakeRowImagesSameHeight();
                            }
                            for (int passIndex1 = 0; passIndex1 < _superGlueObjectList.Count; ++passIndex1)
                            {
                                if (0.0 == currentScaleFactor)
                                    currentScaleFactor = _superGlueObjectList[passIndex1].GetAttribute("ScaleFactor");
                            }

                            if (0.0 < currentScaleFactor || 0 < _superGlueObjectList.Count)
                            {
								// The first width guess is the first child's width scaled by
								// target over current height.
								tempHeight = CellLayoutHeight;
                                double heightRatio = newHeight / tempHeight;
                                // For example, a column 10 high, a target of 8 and a first child 4
                                // wide give 3.2.
                                double w = (_superGlueObjectList[0].CellLayoutWidth) * heightRatio;
                                currentScaleFactor = heightRatio;

                                bool result1 = true;
                                double modTempHeight = System.Math.Abs(newHeight - tempHeight);
								bool adjustTolerance = false;

                                // Adjust Loop conditions
								List<double> heights = new List<double>();
                                List<double> widths = new List<double>();

								bool first = true;
                                // Always runs at least once, then up to 8 passes while the height
                                // misses by more than Tolerance.
                                while ( (first || (Tolerance < modTempHeight))
                                        && (result1
                                        && (8 > numberOfLoops)))
                                {
									first = false;
									// The width is recorded before it is applied, so it pairs with
									// the height measured after this pass.
									widths.Add(w);
                                    for (int i = 0; i < _superGlueObjectList.Count; ++i)
                                    {
										// Once any child is a text-only leaf, Tolerance is raised
										// to 0.1 on this column and, through the setter, on all
										// its descendants, and it stays raised after this call.
										if (false == adjustTolerance)
										{
											adjustTolerance = (!_superGlueObjectList[i].HasImage &&
																0 == _superGlueObjectList[i].SuperGlueObjectList.Count);
										}
                                        if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
                                        {
											if (0.0 == w)
											{
												_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - MakeCellThisWidth() - newWidth is ZERO!!");
											}
                                            else
											{
												_superGlueObjectList[i].MakeCellThisWidth(parent,
                                                _superGlueObjectList[i], w);
                                            }
										}
                                        else
                                        {
											if (0.0 == w)
											{
												_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - MakeRowThisWidth() - newWidth is ZERO!!");
											}
											else
											{
												// Nested rows take the width directly.
												passIndex = _superGlueObjectList[i].MakeRowThisWidth(w);

												// A nested row reporting 0 passes forces the loop
												// count high, so this pass ends with the pick-best
												// step below.
												if (0 == passIndex)
												{
													numberOfLoops = 8;
												}
											}
                                        }
										if (adjustTolerance)
										{
											Tolerance = 0.1;
										}
                                    }
                                    // Height is measured again after all children changed.
                                    tempHeight = CellLayoutHeight;
									heights.Add(tempHeight);

                                    heightRatio = newHeight / tempHeight;
                                    // The new factor averages the previous factor and the new
                                    // ratio, as in MakeRowThisWidth.
                                    double subtractTemp = currentScaleFactor - heightRatio;

                                    // split the diff
                                    currentScaleFactor = heightRatio + (subtractTemp / 2.0);
                                    w *= currentScaleFactor;
                            
                                    ++numberOfLoops;   
                                    modTempHeight = System.Math.Abs(newHeight - tempHeight);
                                    // After 8 passes, or once within 0.025, the recorded width
                                    // whose height came closest is reapplied.
                                    if ( 7 < numberOfLoops || 0.025 > System.Math.Abs(newHeight - tempHeight))
                                    {
                                        result1 = false;

                                        // Pick w to use.
                                        double dev = 100.0;
                                        double w1 = 0.0;

                                        for (int k = 0; k < heights.Count; ++k)
                                        {
											// The first recorded width is always accepted while
											// nothing is chosen; later widths replace it only when
											// closer, and only when below recommendedCellWidth if
											// one was given.
											if (dev > System.Math.Abs(newHeight - heights[k])
													&& (0.0 == recommendedCellWidth || recommendedCellWidth > widths[k])
												|| 0.0 == w1)
                                            {
                                                dev = System.Math.Abs(newHeight - heights[k]);
												w1 = widths[k];
												
												if (0.0 == w1)
												{
													_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - " +
																		"tempcellWidth and cellWidths[k] are ZERO!!,  cellWidths.Count: " +
																		widths.Count.ToString());
												}
                                            }
                                        }
                                        // A chosen width of 0 is logged; leaves are then left
                                        // alone but nested rows still receive it.
                                        if (0.0 == w1)
										{
											if (0 < widths.Count)
											{
												_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - "+
																		"tempcellWidth is ZERO!!,  cellWidths[0]: " +
																		widths[0].ToString());
											}
											else
											{
												_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - " +
																		"cellWidths.Count: " + widths.Count.ToString());
											}
                                        }
                                        // Reapplies the chosen width so the final state matches
                                        // the best pass.
                                        for (int i = 0; i < _superGlueObjectList.Count; ++i)
                                        {
                                            if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
                                            {
												if (0.0 < w1)
												{
													_superGlueObjectList[i].MakeCellThisWidth(parent,
													_superGlueObjectList[i], w1);
                                                }
												else
												{
													_eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - "+
																			"tempcellWidth is ZERO!!   cellWidths.Count: " +
																			widths.Count.ToString());
												}
                                            }
                                            else
                                            {
                                                // Nested rows are resized even when the chosen width
                                                // is 0.
                                                passIndex = _superGlueObjectList[i].MakeRowThisWidth(w1);
                                            }

                                        }

                                    }

                                    tempHeight = CellLayoutHeight;
                                }
                                _eventLogger.LogInfo("SuperGlueGroupCell.MakeColumnThisHeight() - loopCount is: " + Convert.ToString(numberOfLoops));
                            }
                            else
                            {
                                if (double.NaN != ImageLayoutHeight)
                                {
                                    MakeColumnImagesSameWidth();
                                }
                            }
                        }
                    }
					else
                    {
                        // A column with no children is fitted as a single leaf.
                        var parentTemp = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                        MakeCellThisHeight(parentTemp, this, newHeight);
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - " + ex.Message);
                }
            }
             
            // The loop count is added to the pass count of the last nested row.
            return numberOfLoops + passIndex;
        }


        /// <summary>
        /// Column fitting used when a column holds text-only cells: every child gets one width,
        /// averaged from the leading children, and the column height is corrected each pass. The
        /// returned passIndex is not changed after it is set to 0.
        /// </summary>
        public int MakeColumnWithJournalThisHeight(double newHeight, double recommendedCellWidth)
        {
            int numberOfLoops = 0;
            int passIndex = 0;
            GroupOrientation parent = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;

            if (false == Horizontal)
            {
                try
                {
                    // Needs at least two children and a positive height; otherwise the column is
                    // fitted as a single leaf.
                    if (1 < _superGlueObjectList.Count && 0.0 < newHeight)
                    {
						List<SuperGlueGroupCell> journalSuperGlueObjectList = new List<SuperGlueGroupCell>();
						for(int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							journalSuperGlueObjectList.Add(_superGlueObjectList[i]);
						}
						// A sorted copy is compared with the real order to choose the processing
						// direction, as in MakeRowWithJournalThisWidth.
						journalSuperGlueObjectList.Sort(new SuperGlueGroupCellImageJournalComparer());
						bool hasImagesInFront = false;
						// Equal ids mean the comparer keeps the first child first, so processing
						// runs forward.
						if (_superGlueObjectList[0].RegionID.CompareTo(journalSuperGlueObjectList[0].RegionID) == 0)
						{
							hasImagesInFront = true;
						}
						double currentScaleFactor = journalSuperGlueObjectList[0].GetAttribute("ScaleFactor");
                        if (0.0 == currentScaleFactor)
                        {
                            MakeRowImagesSameHeight();
                        }

                        double tempHeight = CellLayoutHeight;
						double tempWidth = CellLayoutWidth;

						List<double> heights = new List<double>();
                        List<double> widths = new List<double>();
						List<double> lRatioesList = new List<double>();
						List<double> scaleFactorList = new List<double>();
						List<double> cellwidths = new List<double>();
						List<double> stepWidths = new List<double>();
								
						double modTempHeight = System.Math.Abs(newHeight - tempHeight);

						// The height gap is split into steps. For example, shrinking by 0.6 gives
						// width steps of 0.2, and growing by 0.6 gives steps of 0.15.
						double hRange_1 = 0.0;
						double hRange_2 = 0.0;
						if (newHeight < tempHeight)
						{
							hRange_1 = modTempHeight / 3.0;
							hRange_2 = modTempHeight / 4.0;
						}
						else
						{
							hRange_1 = modTempHeight / 4.0;
							hRange_2 = modTempHeight / 4.0;
						}

						// Eight candidate widths, stepping away from the current width by those
						// amounts.
						for (int widthPassIndex = 0; widthPassIndex < 8; ++widthPassIndex)
						{
							if (newHeight < tempHeight)
							{
								double deltaSum = tempWidth - (hRange_1 * widthPassIndex);
								cellwidths.Add(deltaSum);
							}
							else
							{
								double deltaSum = tempWidth + (hRange_2 * widthPassIndex);
								cellwidths.Add(deltaSum);
							}
						}
						// Counts the image children, whose number sets how many leading children
						// are averaged for the width.
						int hasImageCount = 0;
						for(int i = 0; i < _superGlueObjectList.Count; ++i)
						{
							if(0.0 == currentScaleFactor)
								currentScaleFactor = _superGlueObjectList[i].GetAttribute("ScaleFactor");
							scaleFactorList.Add((_superGlueObjectList[i].GetAttribute("ScaleFactor")));
							if(_superGlueObjectList[i].HasImage)
								hasImageCount += 1;
						}
						//Improves speed and avoids div by zero
						if(hasImageCount == 0)
							hasImageCount = 1;

						if (0.0 < currentScaleFactor || 0 < _superGlueObjectList.Count)
						{
							// Initial factor: target height over current height.
							double heightRatio = (newHeight / tempHeight);
							double w = (_superGlueObjectList[0].CellLayoutWidth) * heightRatio;
							currentScaleFactor = heightRatio;

							bool result1 = true;
							modTempHeight = System.Math.Abs(newHeight - tempHeight);
							bool adjustTolerance = false;

							// Stop threshold for the loop below; it is loosened to 0.1 for this
							// call when a child without an image is met.
							double modTempHeight_zero = 0.02;
							bool firstPass = true;

							// Always runs at least once, then up to 8 passes.
							while ((firstPass || (modTempHeight_zero < modTempHeight))
								&& (result1
								&& (8 > numberOfLoops)))
							{
								firstPass = false;

								w = 0.0; // recompute
								double temp = 0.0;
								lRatioesList.Clear();
								// The width is rebuilt from the children each pass.
								for(int i = 0; i < _superGlueObjectList.Count; ++i)
								{
									// Only the first hasImageCount children in list order, which
									// need not be the image children, contribute to the width.
									if (i < hasImageCount)
									{
										w += (_superGlueObjectList[i].CellLayoutWidth * currentScaleFactor);
									}
									temp += (_superGlueObjectList[i].CellLayoutHeight * currentScaleFactor);
									if (_superGlueObjectList[i].HasImage)
									{
										lRatioesList.Add(_superGlueObjectList[i].CellLayoutHeight * currentScaleFactor);
										stepWidths.Add(w);
									}
									else
									{
										lRatioesList.Add(_superGlueObjectList[i].CellLayoutHeight * currentScaleFactor);
										stepWidths.Add(w);
									}
								}
								// For example, two contributing widths of 3 and 3.4 at factor 0.9
								// average to (2.7 + 3.06) / 2 = 2.88.
								w /= (double)hasImageCount; 
								temp /= (double)_superGlueObjectList.Count;
								widths.Add(w);

								// Processing runs from the last child back when the images are not
								// in front.
								int q = 0;
								int N = _superGlueObjectList.Count;
								if (!hasImagesInFront)
								{
									q = _superGlueObjectList.Count - 1;
									N = 0;
								}
								bool done = false;
                                while (!done)
                                {
									// Any child without an image, a group included, loosens the
									// stop threshold for the rest of the call.
									if (!adjustTolerance)
									{
										adjustTolerance = (!_superGlueObjectList[q].HasImage);
									}
                                    // Leaves take the width directly and nested rows rescale to
                                    // it; both leaf branches behave the same.
                                    if (0 == _superGlueObjectList[q]._superGlueObjectList.Count)
                                    {
										if (0.0 == recommendedCellWidth)
										{
											_superGlueObjectList[q].MakeCellThisWidth(parent, _superGlueObjectList[q], w);
										}
										else
										{
											_superGlueObjectList[q].MakeCellThisWidth(parent, _superGlueObjectList[q], w);
										}
                                    }
									else
									{
										_superGlueObjectList[q].MakeRowThisWidth(w);
									}

									if (adjustTolerance)
									{
										modTempHeight_zero = 0.1;
									}
									if (N > 0)
									{
										++q;
									}
									else
									{
										--q;
									}
                  
									if(N == 0)
									{
										if(q < N)
										{
											done = true;
										}
									}
									else if (q == N)
									{
										done = true;
									}
								}

                                tempHeight = CellLayoutHeight;
								heights.Add(tempHeight);
                                tempWidth = CellLayoutWidth;

                                // The new factor is the plain ratio of target to measured height.
                                heightRatio = newHeight / tempHeight;                            
                                currentScaleFactor = heightRatio;
                                ++numberOfLoops;   
                                modTempHeight = System.Math.Abs(newHeight - tempHeight);
								// After 8 passes, or once within 0.05, the recorded width whose
								// height came closest is reapplied.
								if ( 7 < numberOfLoops || 0.05 >System.Math.Abs(newHeight - tempHeight))
                                {
                                    result1 = false;

                                    // Pick w to use.
                                    double dev = 100.0;
                                    double w1 = 0.0;

                                    // Widths and heights are recorded once per pass, so index k
                                    // pairs them.
                                    for (int k = 0; k < heights.Count; ++k)
                                    {
										if (dev > System.Math.Abs(newHeight - heights[k]))
										{
                                            dev = System.Math.Abs(newHeight - heights[k]);
											w1 = widths[k];
                                        }
                                    }
									// Reapplies the chosen width so the final state matches the
									// best pass.
									for (int i = 0; i < _superGlueObjectList.Count; ++i)
									{
										if (0 == _superGlueObjectList[i]._superGlueObjectList.Count)
										{
											_superGlueObjectList[i].MakeCellThisWidth(parent,
												_superGlueObjectList[i], w1);
										}
										else
										{
											_superGlueObjectList[i].MakeRowThisWidth(w1);
										}
									}
                                }

								tempHeight = CellLayoutHeight;
								tempWidth = CellLayoutWidth;
                            }

							_eventLogger.LogInfo("SuperGlueGroupCell.MakeColumnThisHeight() - loopCount is: " + Convert.ToString(numberOfLoops));
						}
						else
						{
							if (double.NaN != ImageLayoutHeight)
							{
								MakeColumnImagesSameWidth();
							}
						}
						journalSuperGlueObjectList.Clear();
					}
                    else
                    {
                        var parentTemp = Horizontal ? GroupOrientation.Horizontal : GroupOrientation.Vertical;
                        MakeCellThisHeight(parentTemp, this, newHeight);
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("SuperGlueGroupCell.MakeColumnThisHeight() - " + ex.Message);
                }
            }

            // The passIndex set at the start is returned unchanged, so the result is 0.
            return passIndex;
        }

		/// <summary>
		/// Sets both gutter properties, whose setters already push the value down, then recurses
		/// again; _gutter, which XLoc/YLoc and GroupWidth/GroupHeight use, is not changed.
		/// </summary>
		public decimal SetGutters( double dGutter)
		{
			HorizontalGutter = dGutter;
			VerticalGutter = dGutter;

			// Each child is visited again after the setters reached it; the values end the same.
			for ( int i = 0; i < SuperGlueObjectList.Count; ++i )
			{
				SuperGlueObjectList[i].SetGutters( dGutter);
			}
			// Returns the input unchanged, as a decimal.
			return (decimal)dGutter;

		}
		/// <summary>
		/// Scales one dimension of a cell by the multiplier percent, where 1.0 keeps the size and
		/// 0.9 shrinks it by a tenth. bWidth chooses width or height. Text-only cells scale their
		/// first box; image leaves scale their image size; other cells recurse.
		/// </summary>
		public void CropResize(double percent, bool bWidth)
		{
			if(bWidth)
			{
				// Any cell without an image and with a non-null text box list takes this branch,
				// even when it has children.
				if (false == HasImage && null != NGLUTextBoxList)
				{
					int count = NGLUTextBoxList.Count;
					if ( 0 < count)
					{
						NGLUTextBox ngluTextBox = NGLUTextBoxList[0];
						if ( null != ngluTextBox)
						{
							// The margin difference is kept: for example, outer 2.0 and inner 1.8
							// at 0.9 become outer 1.8 and inner 1.6.
							double outerInnerWidthPixels = (double)(ngluTextBox.OuterWidth - ngluTextBox.InnerWidth);
							ngluTextBox.OuterWidth = (ngluTextBox.OuterWidth * percent);
							ngluTextBox.InnerWidth = (double)ngluTextBox.OuterWidth - outerInnerWidthPixels;
							// Records the cropped box size; GetTextHeight reads these from the
							// cell it is called on to derive the text aspect ratio.
							SetAttribute("CROuterWidth", (double)ngluTextBox.OuterWidth);
							SetAttribute("CROuterHeight", (double)ngluTextBox.OuterHeight);
						}
					}
                }
                else
                {
					// An image leaf scales its unscaled image width attribute; other cells recurse
					// into their children.
					if (HasAttribute("ImageLayoutWidth") && 0 == SuperGlueObjectList.Count)
					{
						double width = GetAttribute("ImageLayoutWidth");
						SetAttribute("ImageLayoutWidth", width * percent);
					}
					else
					{
						// Groups pass the same multiplier and dimension to every child.
						for ( int i = 0; i < SuperGlueObjectList.Count; ++i )
						{
							SuperGlueObjectList[i].CropResize(percent, bWidth);
						}					
					}

				}
			}
			else
			{
				// Height counterpart of the width branch, keeping the vertical margin difference.
				if (false == HasImage && null != NGLUTextBoxList)
				{
					int count = NGLUTextBoxList.Count;
					if ( 0 < count)
					{
						NGLUTextBox ngluTextBox = NGLUTextBoxList[0];
						if ( null != ngluTextBox)
						{
							double outerInnerHeightPixels = (double)(ngluTextBox.OuterHeight - ngluTextBox.InnerHeight);
							ngluTextBox.OuterHeight = (ngluTextBox.OuterHeight * percent);
							ngluTextBox.InnerHeight = (double)ngluTextBox.OuterHeight - outerInnerHeightPixels;
							SetAttribute("CROuterWidth", (double)ngluTextBox.OuterWidth);
							SetAttribute("CROuterHeight", (double)ngluTextBox.OuterHeight);
						}
					}
                }
                else
                {
					// An image leaf scales its unscaled image height attribute; other cells
					// recurse into their children.
					if (HasAttribute("ImageLayoutHeight") && 0 == SuperGlueObjectList.Count)
					{
						double height = GetAttribute("ImageLayoutHeight");
						SetAttribute("ImageLayoutHeight", height * percent);
					}
					else
					{
						for ( int i = 0; i < SuperGlueObjectList.Count; ++i )
						{
							SuperGlueObjectList[i].CropResize(percent, bWidth);
						}
					}
				}
			}
        }
		#endregion
	}
}
