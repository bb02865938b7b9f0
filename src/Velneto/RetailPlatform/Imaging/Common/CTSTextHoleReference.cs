using System.IO;
using System.Xml.XPath;
using System.Windows.Media.Converters;
using System.Windows.Media;
using System;
using System.Xml.Serialization;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Imaging.Common {
	/// <summary>
	/// Holds the the reference to a text hole from a CTS file and supplies access to
	/// the relevant information about the text hole.
	/// </summary>
	[Serializable]
	public class CtsTextHoleReference : IEditParameter {
		//
		// Public members
		//
		#region horizontal and vertical alignment enums
		/// <summary>
		/// Indicates how to position the text-hole's text horizontally relative to its canvas and layer
		/// </summary>
		public enum HorizontalAlignment {
			LEFT = -1,
			MIDDLE = 0,
			RIGHT = 1
		}
		/// <summary>
		/// Indicates how to position the text-hole's text vertically relative to its canvas and layer
		/// </summary>
		public enum VerticalAlignment {
			TOP = -1,
			MIDDLE = 0,
			BOTTOM = 1
		}
		#endregion
		#region ctor
		public CtsTextHoleReference() : this(null, 0) { }
		public CtsTextHoleReference(string ctsFilename, int textHoleIndex) {
			mCtsFilename = ctsFilename;
			mTextHoleIndex = textHoleIndex;
			mColor = System.Drawing.Color.FromArgb(0, 0, 0);
		}

		/// <summary>
		/// The copy constructor
		/// </summary>
		/// <param name="orig"></param>
		public CtsTextHoleReference(CtsTextHoleReference orig) {
			mCtsFilename = orig.mCtsFilename;
			mTextHoleIndex = orig.mTextHoleIndex;
			mDirty = orig.mDirty;
			mLog = orig.mLog; // no need to worry about sharing this object
			mFound = orig.mFound;
			mFontName = orig.mFontName;
			mColor = orig.mColor;
			mSize = orig.mSize;
			mXLoc = orig.mXLoc;
			mYLoc = orig.mYLoc;
			mJustification = null; // let it get constructed later
			mHorizontalAlignment = orig.mHorizontalAlignment;
			mVerticalAlignment = orig.mVerticalAlignment;
			mTextLayerX = orig.mTextLayerX;
			mTextLayerY = orig.mTextLayerY;
			mTextLayerW = orig.mTextLayerW;
			mTextLayerH = orig.mTextLayerH;
			mCanvasW = orig.mCanvasW;
			mCanvasH = orig.mCanvasH;
			mCaption = orig.mCaption;
			mIsBold = orig.mIsBold;
			mIsItalic = orig.mIsItalic;
			mIsUnderline = orig.mIsUnderline;

			if (orig.mJustification != null) {
				mJustification = new TextJustification(orig.mJustification);
			}
			mBgFillColor = orig.mBgFillColor;
			mBgFillOpacity = orig.mBgFillOpacity;
		}
		#endregion
		#region accessors
		public string CtsFileName {
			get {
				return mCtsFilename;
			}
			set {
				mCtsFilename = value;
				mDirty = true;
			}
		}
		public int TextHoleIndex {
			get {
				return mTextHoleIndex;
			}
			set {
				if (value < 0) { // -1 is deprecated
					throw new ArgumentOutOfRangeException("TextHoleIndex", "TextHoleIndex must be greater than or equal to zero");
				}
				mTextHoleIndex = value;
				mDirty = true;
			}
		}
		/// <summary>
		/// True if the text hole was found in the underlying CTS file. This is true if the
		/// hole index is zero or greater and the hole is found in the file.
		/// </summary>
		public bool FoundTextHole {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mFound;
			}
		}
		/// <summary>
		/// Font name/family of the text hole (or null if undefined for the hole)
		/// </summary>
		public string FontName {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mFontName;
			}
		}
		/// <summary>
		/// Color of the text hole (or black if undefined for the hole)
		/// </summary>
		public System.Drawing.Color TextColor {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mColor;
			}
		}
		/// <summary>
		/// Font size of the text hole (or zero if undefined for the hole)
		/// </summary>
		public double TextSize {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mSize;
			}
		}
		/// <summary>
		/// X location of the text hole (in the range [0.0,1.0] where 0.0 is left and 1.0 is right)
		/// </summary>	
		public double XLoc {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mXLoc;
			}
		}
		/// <summary>
		/// Y location of the text hole (in the range [0.0,1.0] where 0.0 is bottom and 1.0 is top)
		/// </summary>
		public double YLoc {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mYLoc;
			}
		}
		/// <summary>
		/// X location of the text hole's layer's 'off-set' (upper-left corner) relative
		/// to its canvas (in the rande [0.0,1.0] where 0.0 is left and 1.0 is right)
		/// </summary>
		public double LayerX {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mTextLayerX;
			}
		}
		/// <summary>
		/// Y location of the text hole's layer's 'off-set' (upper-left corner) relative
		/// to its canvas (in the rande [0.0,1.0] where 0.0 is top and 1.0 is bottom)
		/// </summary>
		public double LayerY {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mTextLayerY;
			}
		}
		/// <summary>
		/// Width of the text hole's layer relative to its canvas width
		/// </summary>
		public double LayerW {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mTextLayerW;
			}
		}
		/// <summary>
		/// Height of the text hole's layer relative to its canvas height
		/// </summary>
		public double LayerH {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mTextLayerH;
			}
		}
		/// <summary>
		/// Width of the text hole's canvas (in the CTS file's units)
		/// </summary>
		public double CanvasW {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mCanvasW;
			}
		}
		/// <summary>
		/// Height of the text hole's canvas (in the CTS file's units)
		/// </summary>
		public double CanvasH {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mCanvasH;
			}
		}
		/// <summary>
		/// Default/suggested horizontal alignment of the text hole with the text hole's layer and canvas
		/// </summary>
		public HorizontalAlignment HorizAlign {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mHorizontalAlignment;
			}
		}
		/// <summary>
		/// Default/suggested vertical alignment of the text hole with the text hole's layer and canvas
		/// </summary>
		public VerticalAlignment VertAlign {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mVerticalAlignment;
			}
		}
		/// <summary>
		/// The caption/title that was suggested for the customer to replace with their own text
		/// </summary>
		public string SuggestedText {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mCaption;
			}
		}
		/// <summary>
		/// Text justification
		/// </summary>
		public TextJustification Justification {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mJustification;
			}
		}
		/// <summary>
		/// Is the text bold (yes or no)
		/// </summary>
		public bool IsBold {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mIsBold;
			}
		}
		/// <summary>
		/// Is the text italic (yes or no)
		/// </summary>
		public bool IsItalic {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mIsItalic;
			}
		}
		/// <summary>
		/// Is the text underlined (yes or no)
		/// </summary>
		public bool IsUnderline {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mIsUnderline;
			}
		}
		/// <summary>
		/// Background fill color for the text hole (defaults to ffffff)
		/// </summary>
		public System.Drawing.Color BgFillColor {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mBgFillColor;
			}
		}
		/// <summary>
		/// Background fill color opacity for the text hole (defaults to 0.0)
		/// </summary>
		public double BgFillOpacity {
			get {
				if (mDirty) {
					GetHoleInformation();
				}
				return mBgFillOpacity;
			}
		}
		#endregion
		#region implementations of  public interface methods
		public override string ToString() {
			if (mCtsFilename != null) {
				return mCtsFilename + "," + mTextHoleIndex.ToString();
			} else {
				return "," + mTextHoleIndex.ToString();
			}
		}
		public override bool Equals(object obj) {
			CtsTextHoleReference other = obj as CtsTextHoleReference;
			if (other == null) {
				return false;
			}

			if (mTextHoleIndex != other.TextHoleIndex) {
				return false;
			}
			// The text-hole index is the same, so return true only if CTS file names are the same
			if (mCtsFilename == null) {
				return other.mCtsFilename == null;
			}

			if (other.mCtsFilename == null) {
				return false; // we know mCtsFilename is not null, so it can't equal to other.mCtsFilename
			}

			return string.Compare(mCtsFilename, other.mCtsFilename, true) == 0; // not null - do a case insensitive compare (CTS file names are not case sensitive)
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Utility method returns the number of text holes found in the given CTS file, or
		/// zero if the number can't be determined in the given CTS file.
		/// </summary>
		/// <param name="ctsPathname"></param>
		/// <returns></returns>
		public static int NumTextHoles(string ctsPathname) {
			string qualifiedPathname = PathAccessor.Qualify(ctsPathname, true);

			if (!File.Exists(qualifiedPathname)) {
				LoggingHelper log = new LoggingHelper("CtsTextHoleReference");
				log.LogErr("CtsTextHoleReference.NumTextHoles:  The file \"{0}\" (\"{1}\") does not exist", ctsPathname, qualifiedPathname);
				return 0;
			}

			CTSFile ctsFile = ReadCTSFile(qualifiedPathname);
			if (ctsFile == null) {
				LoggingHelper log = new LoggingHelper("CtsTextHoleReference");
				log.LogErr("CtsTextHoleReference.NumTextHoles:  Failed to deserialize \"{0}\" (\"{1}\")", ctsPathname, qualifiedPathname);
				return 0;
			}
			if (ctsFile.Canvas == null || ctsFile.Canvas.Length == 0) {
				LoggingHelper log = new LoggingHelper("CtsTextHoleReference");
				log.LogErr("CtsTextHoleReference.NumTextHoles:  No CTS.Canvas found in \"{0}\" (\"{1}\")", ctsPathname, qualifiedPathname);
				return 0;
			}

			int numTextHoles = 0;
			for (int c = 0; c < ctsFile.Canvas.Length; c++) {
				Canvas canvas = ctsFile.Canvas[c];
				if (canvas != null && canvas.Layer != null) {
					// Search all layer elements for text holes and count them
					for (int l = 0; l < canvas.Layer.Length; l++) {
						Layer layer = canvas.Layer[l];
						if (layer != null && layer.Item != null && layer.Item is Text) {
							numTextHoles++;
						}
					}
				}
			}

			return numTextHoles;
		}

		#endregion
		//
		// Private members
		//
		#region private API
		/// <summary>
		/// Create/cache and return a  logger for this class/object
		/// </summary>
		private LoggingHelper Log {
			get {
				if (mLog == null) {
					mLog = new LoggingHelper("CtsTextHoleReference");
				}
				return mLog;
			}
		}
		/// <summary>
		/// Retreive all information about the text hole specified by the current state of this object
		/// </summary>
		private void GetHoleInformation() {
			// Initialize member variables to their default (not found) values
			mFound = false;
			mFontName = null;
			mColor = System.Drawing.Color.FromArgb(0, 0, 0);
			mSize = 0;
			mXLoc = 0;
			mYLoc = 0;
			mJustification = null;
			mTextLayerX = 0;
			mTextLayerY = 0;
			mTextLayerW = 0;
			mTextLayerH = 0;
			mCanvasW = 0;
			mCanvasH = 0;
			mCaption = null;
			mHorizontalAlignment = HorizontalAlignment.MIDDLE;
			mVerticalAlignment = VerticalAlignment.MIDDLE;
			mIsBold = false;
			mIsItalic = false;
			mIsUnderline = false;
			mBgFillColor = System.Drawing.Color.White;
			mBgFillOpacity = 0.0;
			// Mark this object as no longer dirty (so it won't be called again until important member variables change)
			mDirty = false;

			if (mTextHoleIndex < 0) {
				return; // if this object is a pure reference (has no text hole index) then leave it in the default state
			}
			if (mCtsFilename == null) {
				return;
			}
			string qualifiedPathname = PathAccessor.Qualify(mCtsFilename, true);
			CTSFile ctsFile;
			try {
				ctsFile = mCtsFileReadWriter.ReadFile(qualifiedPathname);
			} catch (Exception e) {
				if (!File.Exists(qualifiedPathname)) {
					Log.LogErr("Exception caught when deserializing CTS file \"{0}\" because it does not exist: {1}", qualifiedPathname, e.ToString());
				}
				else {
					Log.LogErr("Exception caught when deserializing CTS file \"{0}\": {1}", qualifiedPathname, e.ToString());
				}
				return;
			}
			if (ctsFile == null) {
				Log.LogErr("Unalbe to deserialize CTS file \"{0}\"", qualifiedPathname);
				return;
			}
			if (ctsFile.Canvas == null) {
				Log.LogWarn("No CTS.Canvas found in CTS.CTSFile when reading file \"{0}\"", qualifiedPathname);
				return;
			}
			int currentHoleIndex = -1; // index of the text hole we find as we cycle through them in the CTS file
			// Walk all canvases looking for canvases w/a text layer with text
			for (int c = 0; c < ctsFile.Canvas.Length; c++) {
				Canvas canvas = ctsFile.Canvas[c];
				if (canvas != null && canvas.Layer != null) {
					// Search all layer elements for text holes, and return the
					// values corresponding to the text hole we're interested in
					for (int l = 0; l < canvas.Layer.Length; l++) {
						Layer layer = canvas.Layer[l];
						if (layer != null && layer.Item != null && layer.Item is Text) {
							currentHoleIndex++;
							if (currentHoleIndex == mTextHoleIndex) {
								Text text = layer.Item as Text;
								if (c != 0) {
									Log.LogWarn("Text hole with index {0} in CTS file \"{1}\" is not part of the first (presumanly outer-most) canvas", mTextHoleIndex, qualifiedPathname);
								}
								mCanvasW = GetCanvasWidth(canvas);
								mCanvasH = GetCanvasHeight(canvas);
								mTextLayerX = GetLayerXOffset(layer) / mCanvasW;
								mTextLayerY = GetLayerYOffset(layer) / mCanvasH;
								mTextLayerW = GetLayerWidth(layer) / mCanvasW;
								mTextLayerH = GetLayerHeight(layer) / mCanvasH;

								switch (text.HorzAlignment) {
									case TextHorzAlignment.LEFT:
										mHorizontalAlignment = HorizontalAlignment.LEFT;
										break;
									case TextHorzAlignment.MIDDLE:
										mHorizontalAlignment = HorizontalAlignment.MIDDLE;
										break;
									case TextHorzAlignment.RIGHT:
										mHorizontalAlignment = HorizontalAlignment.RIGHT;
										break;
									default:
										mHorizontalAlignment = HorizontalAlignment.MIDDLE;
										break;
								}
								switch (text.VertAlignment) {
									case TextVertAlignment.ABOVE:
										mVerticalAlignment = VerticalAlignment.TOP;
										break;
									case TextVertAlignment.MIDDLE:
										mVerticalAlignment = VerticalAlignment.MIDDLE;
										break;
									case TextVertAlignment.BELOW:
										mVerticalAlignment = VerticalAlignment.BOTTOM;
										break;
									default:
										mVerticalAlignment = VerticalAlignment.MIDDLE;
										break;
								}
								if (text.MetaDatum != null) {
									foreach (MetaDatum datum in text.MetaDatum) {
										if (datum.Tag != null && string.Compare(datum.Tag, "SuggestedText", true) == 0) {
											mCaption = datum.Datum;
											break;
										}
									}
								}

								mFontName = text.Font;
								if (text.Font == null) {
									Log.LogWarn("No font name specified for text hole with index {0} of CTS file \"{1}\"", mTextHoleIndex, qualifiedPathname);
								}
								mIsBold = text.Bold == TextBold.Yes;
								mIsItalic = text.Italic == TextItalic.Yes;
								mIsUnderline = text.Underscore == TextUnderscore.Yes;
								#region retrieve the text color
								if (text.TextFillColor != null) {
									string[] colorCodes = text.TextFillColor.Split(',');
									if (colorCodes.Length != 3) {
										Log.LogWarn("Error parsing text fill color \"{0}\" in CTS file \"{1}\"", text.TextFillColor, qualifiedPathname);
									}
									else {
										byte r = GetColorCodeValue(colorCodes[0]);
										byte g = GetColorCodeValue(colorCodes[1]);
										byte b = GetColorCodeValue(colorCodes[2]);
										mColor = System.Drawing.Color.FromArgb(r, g, b);
									}
								}
								else {
									Log.LogWarn("No text color specified in text hole with index {0} of CTS file \"{1}\"", mTextHoleIndex, qualifiedPathname);
								}
								#endregion
								double canvasW = GetCanvasWidth(canvas); // we'll need this here
								double canvasH = GetCanvasHeight(canvas);
								#region retrieve the text size
								if (text.FontSize != null) {
									double canvasWInInches = canvasW;
									double canvasHInInches = canvasH;
									GetCanvasDimensionsInInches(canvas, ref canvasWInInches, ref canvasHInInches);
									mSize = ImagingHelperFuncs.ConvertToTextSize(mFontName, GetFontSize(text.FontSize), canvasWInInches, canvasHInInches);
								}
								else {
									Log.LogWarn("No font size specified in text hole with index {0} of CTS file \"{1}\"", mTextHoleIndex, qualifiedPathname);
								}
								#endregion
								#region retrieve text x- and y- locations
								double layerXOffset = GetLayerXOffset(layer);
								double layerYOffset = GetLayerYOffset(layer);
								double layerWidth = GetLayerWidth(layer);
								double layerHeight = GetLayerHeight(layer);

								if (canvasW > 0 && canvasH > 0) {
									mXLoc = (layerXOffset + (layerWidth / 2)) / canvasW;
									mYLoc = (layerYOffset + (layerHeight / 2)) / canvasH;
								}
								#endregion
								#region retrieve text justification
								switch (text.Justification) {
									case CTS.TextJustification.LEFT:
										mJustification = new TextJustification(1);
										break;
									case CTS.TextJustification.CENTER:
										mJustification = new TextJustification(3);
										break;
									case CTS.TextJustification.RIGHT:
										mJustification = new TextJustification(2);
										break;
									default:
										Log.LogWarn("Unrecognized justification value \"{0}\" for text hole with index {1} in CTS file \"{2}\"", text.Justification, mTextHoleIndex, mCtsFilename);
										break;
								}
								#endregion
								#region retrieve the background fill color
								if (text.TextBGFillColor != null) {
									string[] colorCodes = text.TextBGFillColor.Split(',');
									if (colorCodes.Length != 3) {
										Log.LogWarn("Error parsing text bg fill color \"{0}\" in CTS file \"{1}\"", text.TextBGFillColor, qualifiedPathname);
									}
									else {
										byte r = GetColorCodeValue(colorCodes[0]);
										byte g = GetColorCodeValue(colorCodes[1]);
										byte b = GetColorCodeValue(colorCodes[2]);
										mBgFillColor = System.Drawing.Color.FromArgb(r, g, b);
									}
								}
								#endregion
								mBgFillOpacity = GetBgFillOpacity(text.TextBGFillColorOpacity);

								mFound = true;

								return;
							}
						}
					}
				}
			}
			Log.LogWarn("Could not find text hole with index {0} in CTS file \"{1}\" (file defines {2} text holes)", mTextHoleIndex, qualifiedPathname, currentHoleIndex + 1);

			return;
		}
		/// <summary>
		/// convert the code value string to a byte
		/// </summary>
		/// <param name="codeValueString"></param>
		/// <returns></returns>
		private byte GetColorCodeValue(string codeValueString) {
			try {
				double doubleValue = double.Parse(codeValueString);
				if (doubleValue < 0.0) {
					Log.LogWarn("Illegal text color code value \"{0}\" in CTS file \"{1}\" (should be between 0.0 and 1.0 inclusive)", codeValueString, mCtsFilename);
					return 0;
				}
				if (doubleValue > 1.0) {
					Log.LogWarn("Illegal text color code value \"{0}\" in CTS file \"{1}\" (should be between 0.0 and 1.0 inclusive)", codeValueString, mCtsFilename);
					return 255;
				}
				return (byte)((doubleValue * 255.0) + 0.5);
			}
			catch (Exception e) {
				Log.LogWarn("Error converting text color code value \"{0}\" to a double (CTS filename = \"{1}\"): {2}", codeValueString, mCtsFilename, e.ToString());
			}
			return 0;
		}
		/// <summary>
		/// Get the width of the given canvas from the CTS and return it.  If the width
		/// can't be found, 0 is returned.
		/// </summary>
		/// <param name="canvas"></param>
		/// <returns></returns>
		private double GetCanvasWidth(Canvas canvas) {
			if (canvas.Width == null) {
				Log.LogWarn("Null canvas width in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}

			double width = 0;
			try {
				width = double.Parse(canvas.Width);
				if (width <= 0) {
					Log.LogWarn("Illegal Canvas width {0} from CTS file \"{1}\"", canvas.Width, mCtsFilename);
					return 0;
				}
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing canvas width value \"{0}\" from CTS file \"{1}\": {2}", canvas.Width, mCtsFilename, e.ToString());
				return 0;
			}
			return width;
		}
		/// <summary>
		/// Get the height of the given canvas from the CTS and return it.  If the height
		/// can't be found, 0 is returned.
		/// </summary>
		/// <param name="canvas"></param>
		/// <returns></returns>
		private double GetCanvasHeight(Canvas canvas) {
			if (canvas.Height == null) {
				Log.LogWarn("Null canvas height in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}
			double height = 0;
			try {
				height = double.Parse(canvas.Height);
				if (height <= 0) {
					Log.LogWarn("Illegal Canvas height {0} from CTS file \"{1}\"", canvas.Height, mCtsFilename);
					return 0;
				}
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing canvas height value \"{0}\" from CTS file \"{1}\": {2}", canvas.Height, mCtsFilename, e.ToString());
				return 0;
			}
			return height;
		}
		private void GetCanvasDimensionsInInches(Canvas canvas, ref double canvasWInInches, ref double canvasHInInches) {
			switch (canvas.UnitOfMeasure) {
				case CanvasUnitOfMeasure.M:
					canvasWInInches = canvasWInInches / 25.4;
					canvasHInInches = canvasHInInches / 25.4;
					break;
				case CanvasUnitOfMeasure.I: // no need to convert these values - they're already in inches
					break;
				default:
					Log.LogWarn("Unrecognized CanvasUnitOfMeasure \"{0}\" in CTS file \"{1}\"", canvas.UnitOfMeasure, mCtsFilename);
					break;
			}
		}
		private double GetLayerXOffset(Layer layer) {
			if (layer.XOffset == null) {
				Log.LogWarn("Null layer x-offset value in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}

			double xOffset = 0;
			try {
				xOffset = double.Parse(layer.XOffset);
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing layer x-offset value \"{0}\" from CTS file \"{1}\": {2}", layer.XOffset, mCtsFilename, e.ToString());
				return 0;
			}
			return xOffset;
		}
		private double GetLayerYOffset(Layer layer) {
			if (layer.YOffset == null) {
				Log.LogWarn("Null layer y-offset value in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}
			double yOffset = 0;
			try {
				yOffset = double.Parse(layer.YOffset);
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing layer y-offset value \"{0}\" from CTS file \"{1}\": {2}", layer.YOffset, mCtsFilename, e.ToString());
				return 0;
			}
			return yOffset;
		}
		private double GetLayerWidth(Layer layer) {
			if (layer.Width == null) {
				Log.LogWarn("Null layer width value in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}
			double width = 0;
			try {
				width = double.Parse(layer.Width);
				if (width <= 0) {
					Log.LogWarn("Illegal layer width value {0} from CTS file \"{1}\"", layer.Width, mCtsFilename);
					return 0;
				}
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing layer width value \"{0}\" from CTS file \"{1}\": {2}", layer.Width, mCtsFilename, e.ToString());
				return 0;
			}
			return width;
		}
		private double GetLayerHeight(Layer layer) {
			if (layer.Height == null) {
				Log.LogWarn("Null layer height value in CTS file \"{0}\"", mCtsFilename);
				return 0;
			}
			double height = 0;
			try {
				height = double.Parse(layer.Height);
				if (height <= 0) {
					Log.LogWarn("Illegal layer height value {0} from CTS file \"{1}\"", layer.Height, mCtsFilename);
					return 0;
				}
			}
			catch (Exception e) {
				Log.LogWarn("Error parsing layer height value \"{0}\" from CTS file \"{1}\": {2}", layer.Height, mCtsFilename, e.ToString());
				return 0;
			}
			return height;
		}
		private double GetFontSize(string fontSize) {
			if (fontSize == null) {
				Log.LogWarn("No font size specified for text hole with index {0} in CTS file \"{1}\"", mTextHoleIndex, mCtsFilename);
				return 0;
			}

			try {
				double size = double.Parse(fontSize);
				if (size <= 0) {
					Log.LogWarn("Illegal font size \"{0}\" for text hole in CTS file \"{1}\"", fontSize, mCtsFilename);
					return 0;
				}
				return size;
			}
			catch (Exception e) {
				Log.LogWarn("Error converting font size value \"{0}\" from CTS file \"{1}\" to double: {2}", fontSize, mCtsFilename, e.ToString());
			}
			return 0;
		}
		private double GetBgFillOpacity(string opacity) {
			if (opacity == null) {
				Log.LogWarn("No bg fill opacity specified for text hole with index {0} in CTS file \"{1}\"", mTextHoleIndex, mCtsFilename);
				return 0;
			}

			try {
				double f = double.Parse(opacity);
				if (f <= 0.0) {
					Log.LogWarn("Illegal opacity\"{0}\" for text hole in CTS file \"{1}\"", opacity, mCtsFilename);
					return 0;
				}
				return f;
			}
			catch (Exception e) {
				Log.LogWarn("Error converting opacity value \"{0}\" from CTS file \"{1}\" to double: {2}", opacity, mCtsFilename, e.ToString());
			}
			return 0;
		}
		private static CTSFile ReadCTSFile(string pathname) {
			FileStream stream = null;
			CTSFile file = null;

			try {
				XmlSerializer serializer = new XmlSerializer(typeof(CTSFile));
				stream = new FileStream(pathname, FileMode.Open, FileAccess.Read);
				file = (CTSFile)serializer.Deserialize(stream);
			}
			catch (Exception e) {
				LoggingHelper log = new LoggingHelper("CtsTextHoleReference");
				log.LogErr("Exception caught when reading CTS file \"{0}\": {1}", pathname, e.ToString());
			}
			finally {
				if (stream != null) {
					try {
						stream.Close();
					}
					catch {
					}
				}
			}
			return file;
		}
		#endregion
		// member data
		[NonSerializedAttribute]
		private static ICTSFileReadWrite mCtsFileReadWriter = new CTSFileProxy();

		private string mCtsFilename;
		private int mTextHoleIndex = 0;
		[NonSerializedAttribute]
		private LoggingHelper mLog = null;
		private bool mFound = false;
		private string mFontName = null;
		private System.Drawing.Color mColor = new System.Drawing.Color();
		private double mSize = 0;
		private double mXLoc = 0;
		private double mYLoc = 0;
		private TextJustification mJustification = null;
		private HorizontalAlignment mHorizontalAlignment = HorizontalAlignment.MIDDLE;
		private VerticalAlignment mVerticalAlignment = VerticalAlignment.MIDDLE;
		private bool mIsBold = false;
		private bool mIsItalic = false;
		private bool mIsUnderline = false;
		private double mTextLayerX = 0;
		private double mTextLayerY = 0;
		private double mTextLayerW = 1;
		private double mTextLayerH = 1;
		private double mCanvasW = 0;
		private double mCanvasH = 0;
		private string mCaption = null;
		private System.Drawing.Color mBgFillColor = System.Drawing.Color.White;
		private double mBgFillOpacity = 0.0;

		private bool mDirty = true;
		#region IEditParameter Members

		public System.Type DataType {
			get { return typeof(CtsTextHoleReference); }
		}

		public string DataTypeDesc {
			get { return "CTS Text-Hole Reference"; }
		}

		public string Format {
			get { return "Pathname[,TextHoleIndex]"; }
		}

		public IEditParameter Parse(string text) {
			return FromString(text);
		}

		public static CtsTextHoleReference FromString(string text) {
			if (text == null) {
				return null;
			}
			int lastCommaIndex = text.LastIndexOf(',');
			if (lastCommaIndex < 0) {
				// No commas, assume its just the CTS file pathname and no hole index
				return new CtsTextHoleReference(text, 0);
			}
			else if (text.Length == 1) {
				// it's just a comma
				return new CtsTextHoleReference();
			}
			else if (lastCommaIndex == text.Length - 1) {
				// No index, assume just pathname and index of zero
				return new CtsTextHoleReference(text.Substring(0, text.Length - 1), 0);
			}
			else if (lastCommaIndex == 0) {
				// No CTS filename
				return new CtsTextHoleReference(null, int.Parse(text.Substring(1)));
			}
			else {
				// Should be a filename, a comma, and then a text hole index
				string ctsPathname = text.Substring(0, lastCommaIndex);
				string holeIndex = text.Substring(lastCommaIndex + 1);
				return new CtsTextHoleReference(ctsPathname, int.Parse(holeIndex));
			}
		}
		#endregion
	}
}
