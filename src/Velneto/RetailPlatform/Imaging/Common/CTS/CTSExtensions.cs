/*
 * Answers questions about a parsed CTS document, such as its canvases, layers, image and text
 * items and metadata, and converts colors between System.Drawing values and the normalized "r, g,
 * b" form. Image holes are found by following each image source's ReferenceTag to the layer whose
 * image source carries that label. The walk stops at a source with no item and no "SolidColor"
 * metadatum, and a list of visited layers stops cycles. Text layers are classified by
 * case-insensitive substrings of their labels and by per-item metadata, with an optional
 * language-suffixed tag tried first. Calendar settings come from the mask's metadata first, then
 * the canvas metadata, then defaults when missing or unparseable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;

/// <summary>
/// Contains extensions to the CTSFile class
/// </summary>

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
	public static class CTSExtensions
	{	
		/// <summary>
		/// Label substrings that the Is*Text checks search for anywhere in a label, ignoring case,
		/// so "Month_" matches a label such as "Month_1.01".
		/// </summary>
		public static string TEXTLABEL_CAPTION = "CaptionText";
		public static string TEXTLABEL_USERSUPPLIED = "UserSupplied";
		public static string TEXTLABEL_CALENDARGRID = "Month_";

		/// <summary>
		/// Follows any image-source-edits inward until an  image hole layer exists at the bottom of the stack.
		/// 
		/// This function is defined locally so it can protect against cycles in a CTSFile that would 
		/// cause an infinite loop.
		/// </summary>
		private static Layer FindImageHole(CTSFile ctsfile, Layer layer, List<Layer> visitedLayers)
		{
			// A null layer arises here when FindLayerWithImageSourceLabel finds no layer for a
			// reference label, so a dangling reference ends the walk with null rather than a hole.
			if (null == layer)
				return null;

			if (null != visitedLayers)
			{
				// Layers are compared by reference; finding the current layer already in the list
				// means the references form a loop, so the walk stops instead of recursing
				// forever.
				Layer found = visitedLayers.Find((x) => { return object.ReferenceEquals(x, layer); });
				if (null != found)
					return null;  // this means there is a cycle of layers
			}

			// Assume that each layer contains an image
			Image image = layer.Item as Image;
			if (null == image)
				return null;

			if (null == image.ImageSource)
				return null;

			if (null == image.ImageSource.Item)
			{
				// This layer is an image hole if it is not a layer of a solid color, i.e. no "SolidColor" metadata
				if (null != FindMetaDatum(image.ImageSource.MetaDatum, "SolidColor"))
					return null;

				return layer;
			}
			else
			{
				// When CTS reader has read in the CTS file and populated the fields of the CTSFile object, each Layer.Item of type Image
				// should have ImageSource.Item either equal NULL or be of type ReferenceTag.
				ReferenceTag reftag = image.ImageSource.Item as ReferenceTag;
				if (null != reftag)
				{
					if (null == visitedLayers)
					{
						visitedLayers = new List<Layer>();
					}
					// The current layer is recorded before recursing so that a reference leading
					// back to it is caught by the check above. The list is created only on the
					// first reference, which is why callers pass null. Example: layer A references
					// "L2", and layer B's source is labelled "L2" with no item and no SolidColor,
					// so the result is B.
					visitedLayers.Add(layer);
					return FindImageHole(ctsfile, FindLayerWithImageSourceLabel(ctsfile, reftag.ReferenceImage), visitedLayers);
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Returns the ImageFile whose image source label is specified 
		/// </summary>
		public static ImageFile FindImageFileWithLabel(this CTSFile ctsFile, string label)
		{
			// Scans every canvas and layer in order and returns the first ImageFile whose Label
			// equals the given label exactly (case-sensitive), or null; canvases whose Layer array
			// is null are skipped.
			foreach (Canvas canvas in ctsFile.Canvas)
			{
				if (null != canvas.Layer)
				{	foreach (Layer layer in canvas.Layer)
					{
						Image image = layer.Item as Image;
						if (	(null != image)
							&&	(null != image.ImageSource)
						   )
						{
							ImageFile imagefile = image.ImageSource.Item as ImageFile;

							if (	(null != imagefile)
								&&	(imagefile.Label == label)
								)
								return imagefile;
						}
					}
				}
			}
			return null;
		}	  

		/// <summary>
		/// Returns the first layer, across canvases in order, whose image source Label equals the
		/// given label exactly, or null. FindImageHole uses it to resolve a ReferenceTag's
		/// ReferenceImage.
		/// </summary>
		public static Layer FindLayerWithImageSourceLabel(this CTSFile ctsfile, string imageSourceLabel)
		{
			foreach (Canvas canvas in ctsfile.Canvas)
			{
				foreach (Layer layer in canvas.Layer)
				{
					Image image = layer.Item as Image;
					if (image != null)
					{
						if (		null != image.ImageSource
							&&		imageSourceLabel == image.ImageSource.Label
							)
							return layer;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first layer whose Text item has exactly the given label, or null;
		/// FindCorrespondingLayerForImage relies on it.
		/// </summary>
		public static Layer FindLayerWithTextLabel(this CTSFile ctsfile, string textLabel)
		{
			foreach (Canvas canvas in ctsfile.Canvas)
			{
				foreach (Layer layer in canvas.Layer)
				{
					Text text = layer.Item as Text;
					if (text != null)
					{
						if (	null != text
							&& textLabel == text.Label
							)
							return layer;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Pairs an image layer with a text layer named after it: the text label is the image's
		/// Label, a dot, then the suffix, so an image labelled "Hole1" with TEXTLABEL_CAPTION looks
		/// for "Hole1.CaptionText". Throws when the layer's item is not an Image, and returns null
		/// when no such text layer exists.
		/// </summary>
		public static Layer FindCorrespondingLayerForImage(this CTSFile ctsfile, string correspondingLabel, Layer nonReferencingImageHoleLayer)
		{
			Image image = nonReferencingImageHoleLayer.Item as Image;
			if (image == null)
				throw new Exception("layer given as a parameter does not have an Item that is an image");
			string imageLabel = image.Label;
			string captionTextLayerLabel = imageLabel + "." + correspondingLabel;

			Layer captionLayer = FindLayerWithTextLabel(ctsfile, captionTextLayerLabel);
			return captionLayer;
		}

		/// <summary>
		/// Returns the labels of all Text Items whose label begins with the passed in text prefix, or null if there are none.
		/// </summary>
		/// <param name="textLabelPrefix">the desired prefix for the text item labels</param>
		/// <returns>the labels or null</returns>
		public static string[] FindTextLabelsWithSpecifiedPrefix(this CTSFile ctsfile, string textLabelPrefix)
		{
			List<string> labels = new List<string>();

			foreach (Canvas canvas in ctsfile.Canvas)
			{
				foreach (Layer layer in canvas.Layer)
				{
					Text text = layer.Item as Text;
					// StartsWith here is culture-sensitive and case-sensitive, so the prefix
					// "Month_" does not match a label "month_1".
					if (null != text && null != text.Label && text.Label.StartsWith(textLabelPrefix) )
					{
						labels.Add(text.Label);
					}
				}
			}

			if (labels.Count > 0)
				return labels.ToArray();
			else
				return null;  // result is displayed to customers in the .NET Application code, want this to be null and not an array of length 0.
		}

		/// <summary>
		/// Linear search returning the first datum whose Tag equals tag exactly; a null array gives
		/// null, and later duplicates are ignored.
		/// </summary>
		public static MetaDatum FindMetaDatum(MetaDatum[] data, string tag)
		{
			if (null != data)
			{
				foreach (MetaDatum datum in data)
				{
					if (tag == datum.Tag)
						return datum;
				}
			}
			return null;
		}

		/// <summary>
		/// Only the first canvas is examined. A qualifying layer must cover it exactly: same width
		/// and height, both offsets 0, and an Image item with an ImageSource. Sizes are compared as
		/// parsed doubles, so "1200" and "1200.0" match.
		/// </summary>
		public static bool LayerIsSolidOrImageFileBackgroundLayer(this CTSFile ctsFile, int layerIndex)
		{
			if ( double.Parse(ctsFile.Canvas[0].Layer[layerIndex].Width) != double.Parse(ctsFile.Canvas[0].Width) ||
					double.Parse(ctsFile.Canvas[0].Layer[layerIndex].Height) != double.Parse(ctsFile.Canvas[0].Height) ||
					double.Parse(ctsFile.Canvas[0].Layer[layerIndex].XOffset) != 0 ||
					double.Parse(ctsFile.Canvas[0].Layer[layerIndex].YOffset) != 0 ||
					ctsFile.Canvas[0].Layer[layerIndex].Item == null ||
					!(ctsFile.Canvas[0].Layer[layerIndex].Item is Image) ||
					((Image)ctsFile.Canvas[0].Layer[layerIndex].Item).ImageSource == null
				)
				return false;

			ImageSource layerIS = ((Image)ctsFile.Canvas[0].Layer[layerIndex].Item).ImageSource;
			// The layer qualifies when its source is an image file or carries a "SolidColor"
			// metadatum with a non-empty value; a full-size hole with no item and no color is
			// rejected.
			if ( (layerIS.Item != null && layerIS.Item is ImageFile) ||
					(layerIS.MetaDatum != null && layerIS.MetaDatum.Length > 0 &&
					 layerIS.MetaDatum.Any( (md) => 0 == string.Compare("SolidColor", md.Tag) && !string.IsNullOrEmpty(md.Datum)) )
				)
				return true;

			return false;
		}

		/// <summary>
		/// Reads the first canvas's "CutoutRois" metadatum; returns null when it is absent.
		/// </summary>
		public static Roi[] GetCutoutNonNormalizedRois(this CTSFile ctsFile)
		{
			Roi[] rois = null;
			var md = ctsFile.Canvas[0].Items.FirstOrDefault(x => x != null && x is MetaDatum && ((MetaDatum)x).Tag == "CutoutRois");
			if (md != null && md is MetaDatum)
			{
				string mdString = ((MetaDatum)md).Datum;
				// Splitting on "Roi" and trimming each piece turns "Roi(1,2,3,4), Roi(5,6,7,8)"
				// into "1,2,3,4" and "5,6,7,8", which are passed to Roi.ParseCSV one by one.
				string[] roisString = mdString.Split(new string[] { "Roi" }, StringSplitOptions.RemoveEmptyEntries);
				rois = Array.ConvertAll(roisString, str => Roi.ParseCSV(str.TrimStart(new char[] { ' ', '(' }).TrimEnd(new char[] { ')', ' ', ',' })));
			}
			return rois;
		}

		/// <summary>
		/// Only the first two layers of the first canvas are checked. Returns null when there is no
		/// canvas or layer, or when layer 0 does not qualify. When layers 0 and 1 both qualify the
		/// result is 1, otherwise 0.
		/// </summary>
		public static int? LayerIndexOfBackgroundLayer(this CTSFile ctsFile)
		{
			if (	ctsFile.Canvas == null || ctsFile.Canvas.Length == 0 ||
				ctsFile.Canvas[0].Layer == null || ctsFile.Canvas[0].Layer.Length == 0 )
				return null;

			if (!ctsFile.LayerIsSolidOrImageFileBackgroundLayer(0))
				return null;

			if (	ctsFile.Canvas[0].Layer.Length > 1 &&
					ctsFile.LayerIsSolidOrImageFileBackgroundLayer(1)
				)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Counts layers whose Mask passes IsCalendarGrid; a null canvas, a null Layer array or
		/// null entries give no count.
		/// </summary>
		public static int NumberOfCalendarGrids(this Canvas canvas)
		{
			int grids = 0;
			if (canvas == null)
				return grids;
			if (canvas.Layer == null)
				return grids;
			foreach (var layer in canvas.Layer)
			{
				if (layer != null && layer.Mask != null && IsCalendarGrid(layer.Mask))
					grids++;
			}
			return grids;
		}

		/// <summary>
		/// See if the mask layer is defining a calendar grid and, if it is, return the DayOfTheWeek format
		/// </summary>
		/// <param name="canvas">The canvas being processed.</param>
		/// <param name="mask">The mask layer to be checked for calendar.</param>
		/// <param name="isCalendarGrid">The mask is from a calendar template.</param>
		/// <returns>The DayOfWeek text format or null if missing.</returns>
		public static string GetDaysOfWeekFormat(this Canvas canvas, Mask mask, out bool isCalendarGrid)
		{
			isCalendarGrid = false;

			if (canvas == null || mask == null)
				return null;

			isCalendarGrid = IsCalendarGrid(mask);
			if (!isCalendarGrid)
				return null;

			// The mask's own "CalendarDaysOfWeekFormat" is preferred, with the tag matched
			// ignoring case and null values skipped. MetaDatum is non-null here because
			// IsCalendarGrid returned true.
			foreach (var datum in mask.ImageSource.MetaDatum)
			{
				if (datum != null)
				{
					string tag = datum.Tag;
					if (tag != null && string.Compare("CalendarDaysOfWeekFormat", tag, true) == 0)
					{
						string datumValue = datum.Datum;
						if (datumValue != null)
							return datumValue;
					}
				}
			}

			// Falls back to the first canvas-level metadatum with the same tag, then to null.
			if (canvas.Items != null)
			{
				foreach (MetaDatum datum in canvas.Items.OfType<MetaDatum>())
				{
					if (datum != null && datum.Tag != null && datum.Datum != null
						&& string.Compare("CalendarDaysOfWeekFormat", datum.Tag, true) == 0
						)
					{
						return datum.Datum;
					}
				}
			}

			return null;
		}


		/// <summary>
		/// Applies the same end-of-chain test as FindImageHole without following references. A
		/// layer that references another hole returns false here but true from IsImageHole.
		/// </summary>
		public static bool IsNonReferencingImageHole(this CTSFile ctsfile, Layer layer)
		{
			if (null == layer)
				return false;

			// Assume that each layer contains an image
			Image image = layer.Item as Image;
			if (null == image)
				return false;

			if (null == image.ImageSource)
				return false;

			if (	null == image.ImageSource.Item
				&&	null == FindMetaDatum(image.ImageSource.MetaDatum, "SolidColor")
				)
				return true;
			else
				return false;
		}

		/// <summary>
		/// True when the layer's reference chain reaches a hole; false on a dangling reference, a
		/// solid-color end or a cycle.
		/// </summary>
		public static bool IsImageHole(this CTSFile ctsfile, Layer layer)
		{
			return (		null != FindImageHole(ctsfile, layer, null)
					);
		}

		/// <summary>
		/// The hole at the end of the reference chain is resolved first, so the transforms checked
		/// belong to that terminal image, not to the passed layer. The result is true when any
		/// Xformlist entry has at least one non-null AutoReorientAgg element.
		/// </summary>
		public static bool IsAutoReorient(this CTSFile ctsfile, Layer layer)
		{
			layer = FindImageHole(ctsfile, layer, null);
			if (null != layer)
			{
				Image image = layer.Item as Image;
				if (null != image.Xformlist && image.Xformlist.Length > 0)
				{
					foreach (var item in image.Xformlist)
					{
						if (null != item && null != item.AutoReorientAgg && item.AutoReorientAgg.Length > 0)
						{
							foreach (var xformitem in item.AutoReorientAgg)
							{
								if (null != xformitem)
									return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A mask is a calendar grid when any of its image source metadatum tags starts with
		/// "Calendar", ignoring case, for example "calendarGridlines".
		/// </summary>
		public static bool IsCalendarGrid(this Mask mask)
		{
			if (mask == null)
				return false;

			if (mask.ImageSource == null)
				return false;

			if (mask.ImageSource.MetaDatum == null)
				return false;

			foreach (var md in mask.ImageSource.MetaDatum)
			{
				if (null != md)
				{
					string tag = md.Tag;
					if (tag != null)
					{
						if (tag.StartsWith("Calendar", true, null))
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The method is assumed to be used to determine whether this is a Text overlay of a text formatted by ICE.cpp CreativeBorder::FormatProcessTextOverlays()
		/// </summary>
		public static bool IsCaptionText(Text textItem)
		{
			if (null == textItem)
				return false;
			string label = textItem.Label;
			if (null == label)
				return false;
			// The match can fall anywhere in the label and ignores case, so "Hole1.captiontext"
			// counts as caption text.
			if (label.IndexOf(TEXTLABEL_CAPTION, 0, StringComparison.OrdinalIgnoreCase) < 0)
				return false;
						
			return true;
		}

		/// <summary>
		/// Determines if this Text overlay should be considered for generating standatlone text.
		/// There are four requirements for a Text overlay to be considered for generating Standalone text
		///		1.	The label should not contain CaptionText.
		///		2.	The label should not contain UserSupplied. 
		///		3.  The label should not contain Month_.###(Month_1.01 for example)
		///		4.  The metadata IsHidden is not set to TRUE
		/// </summary>
		public static bool IsStandaloneText(Text textItem, bool includeTheTextCriteria = false)
		{
			// Checks run in this order. With includeTheTextCriteria set, an item that already has
			// text is rejected. Then a hidden item is rejected, then a null label, then any label
			// containing one of the three reserved substrings.
			if (null == textItem)
				return false;
			if (includeTheTextCriteria && (textItem.TheText != null && textItem.TheText.Length > 0))
				return false;
			// If this Text Item is supposed to be hidden, then it should not be considered standalone.
			if (CTSExtensions.GetBoolMetaDatum(textItem, "IsHidden", false))
				return false;
			string label = textItem.Label;
			if (null == label)
				return false;
			if (label.IndexOf(TEXTLABEL_CAPTION, 0, StringComparison.OrdinalIgnoreCase) >= 0)
				return false;
			if (label.IndexOf(TEXTLABEL_USERSUPPLIED, 0, StringComparison.OrdinalIgnoreCase) >= 0)
				return false;
			if (label.IndexOf(TEXTLABEL_CALENDARGRID, 0, StringComparison.OrdinalIgnoreCase) >= 0)
				return false;

			return true;
		}

		public static bool IsUserSuppliedText(Text textItem)
		{
			if (null == textItem)
				return false;
			string label = textItem.Label;
			if (null == label)
				return false;
			// Same substring test as IsCaptionText, here for "UserSupplied".
			if (label.IndexOf(TEXTLABEL_USERSUPPLIED, 0, StringComparison.OrdinalIgnoreCase) < 0)
				return false;

			return true;
		}

		public static bool IsCalendarGridText(Text textItem)
		{
			if (null == textItem)
				return false;
			string label = textItem.Label;
			if (null == label)
				return false;
			// Same substring test for "Month_", matching calendar day labels such as "Month_1.01".
			if (label.IndexOf(TEXTLABEL_CALENDARGRID, 0, StringComparison.OrdinalIgnoreCase) < 0)
				return false;

			return true;
		}

		/// <summary>
		/// A layer whose item is not Text passes null to IsStandaloneText and so yields false.
		/// </summary>
		public static bool IsStandaloneTextHole(Layer layer, bool includeTheTextCriteria = false)
		{
			if (null == layer)
				return false;

			// Assume that each layer contains a label
			Text text = layer.Item as Text;
			return IsStandaloneText(text, includeTheTextCriteria);
		}

        public static bool IsEnableChangeHoleRoiCropPerThresholdImageHole(this CTSFile ctsfile, Layer layer)
        {
            if(null == layer)
                return false;
            Image imageItem = layer.Item as Image;

            // Only holes whose source has no item qualify; referencing layers are not followed.
            if (null == imageItem || null == imageItem.ImageSource || null != imageItem.ImageSource.Item)
                return false;

            if (null == imageItem.ImageSource.MetaDatum)
                return false;

            bool retVal = false;
            // A "SolidColor" tag anywhere in the list returns false, even after the enabling tag
            // has been seen. Otherwise an "EnableChangeHoleRoiPerCropThreshold" value of "true",
            // in any case, sets the result; any other value leaves it false.
            foreach (MetaDatum metaData in imageItem.ImageSource.MetaDatum)
            {
                if (metaData.Tag == "SolidColor")
                    return false;
                if (metaData.Tag == "EnableChangeHoleRoiPerCropThreshold" && !string.IsNullOrEmpty(metaData.Datum))
                {
                    if (0 == string.Compare(metaData.Datum, "true", true))
                        retVal = true;
                }
            }
            return retVal;
        }

		/// <summary>
		/// Only "TRUE" in any case gives true; any other present value, such as "1", gives false,
		/// and a missing tag gives defaultVal.
		/// </summary>
		public static bool GetBoolMetaDatum(Text text, string tag, bool defaultVal)
		{
			string value = CTSExtensions.GetStringMetaDatum(text, tag, null);
			return (null == value) ? defaultVal : 0 == string.Compare(value, "TRUE", true);
		}
		
		/// <summary>
		/// Same as the overload above, except that the tag with languageCultureExtension appended
		/// is tried before the plain tag.
		/// </summary>
		public static bool GetBoolMetaDatum(Text text, string tag, string languageCultureExtension, bool defaultVal)
		{
			string value = CTSExtensions.GetStringMetaDatum(text, tag, languageCultureExtension, null);
			return (null == value) ? defaultVal : 0 == string.Compare(value, "TRUE", true);
		}

		/// <summary>
		/// The first exact, case-sensitive tag match wins, and its Datum is returned even when
		/// null; defaultVal applies only when no datum has the tag.
		/// </summary>
		public static string GetStringMetaDatum(Text text, string tag, string defaultVal)
		{
			if (null != text && null != text.MetaDatum)
			{
				foreach (MetaDatum md in text.MetaDatum)
				{
					if (tag == md.Tag)
						return md.Datum;
				}
			}
			return defaultVal;
		}

		public static string GetStringMetaDatum(Text text, string tag, string languageCultureExtension, string defaultVal)
		{
			string value = null;

			// With a null extension only the plain tag is looked up. Otherwise the suffixed tag is
			// tried first, so a localized value overrides the base one.
			if (languageCultureExtension != null)
			{
				value = CTSExtensions.GetStringMetaDatum(text, tag + languageCultureExtension, null);
				if (value != null)
				{
					return value;
				}
			}

			return CTSExtensions.GetStringMetaDatum(text, tag, defaultVal);
		}

		/// <summary>
		/// Writes each channel as a 0..1 fraction with three decimals in invariant culture,
		/// ignoring alpha. For example, (255, 128, 0) gives "1.000, 0.502, 0.000", and a null color
		/// gives an empty string.
		/// </summary>
		public static string ColorToCTSNormalizedString(Color? color)
		{
			string retValue = "";
			if (color != null)
			{
				retValue = string.Format(CultureInfo.InvariantCulture, "{0:F3}, {1:F3}, {2:F3}", color.Value.R / 255.0, color.Value.G / 255.0, color.Value.B / 255.0);
			}
			return retValue;
		}

		/// <summary>
		/// A null color yields {0, 0, 0}, the same as black.
		/// </summary>
		public static double[] ColorToCTSNormalizedDoubleArray(Color? color)
		{
			double[] retValue = new double[3];
			if (color != null)
			{
				retValue[0] = color.Value.R / 255.0;
				retValue[1] = color.Value.G / 255.0;
				retValue[2] = color.Value.B / 255.0;
			}
			return retValue;
		}

		public static Color? CTSNormalizedColorDoubleArrayToColor(double[] colorValues)
		{
			// Rejects any array not of length 3 or with a value outside 0..1. The rest is scaled
			// by 255 and truncated, so 0.5 gives 127 and 0.999 gives 254.
			if (colorValues == null || colorValues.Length != 3 || colorValues[0] < 0 || colorValues[0] > 1 || colorValues[1] < 0 || colorValues[1] > 1 || colorValues[2] < 0 || colorValues[2] > 1)
				return null;

			int red = (int)((colorValues[0] * 255));
			int green = (int)((colorValues[1] * 255));
			int blue = (int)((colorValues[2] * 255));

			Color? result = Color.FromArgb(red, green, blue);

			return result;
		}

		public static Color? CTSNormalizedColorStringToColor(string colorString)
		{
			if (string.IsNullOrEmpty(colorString))
				return null;

			// Splits on commas only; the spaces in "1.000, 0.502, 0.000" are accepted by
			// double.Parse, and any token that fails to parse returns null.
			string[] tokens = colorString.Split(',');
			if (tokens == null || tokens.Length != 3)
				return null;

			double red, green, blue;
			try
			{
				red = double.Parse(tokens[0], CultureInfo.InvariantCulture);
				green = double.Parse(tokens[1], CultureInfo.InvariantCulture);
				blue = double.Parse(tokens[2], CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return null;
			}

			if (red < 0 || red > 1 || green < 0 || green > 1 || blue < 0 || blue > 1)
				return null;

			// Rounds instead of truncating, so "0.502" gives 128 (0.502 × 255 = 128.01), and the
			// string from ColorToCTSNormalizedString maps back to the original byte.
			int r = (int)Math.Round(red * 255, 0);
			int g = (int)Math.Round(green * 255, 0);
			int b = (int)Math.Round(blue * 255, 0);
			return Color.FromArgb(r, g, b);
		}

		public static CalendarGridMetadata GetCalendarMetadata(this Canvas canvas, Mask mask, out bool isCalendarGrid)
		{
			// Uses the same calendar check and out value as GetDaysOfWeekFormat. Each setting
			// below comes from the mask's metadata, then the canvas's, then the default passed
			// here.
			isCalendarGrid = false;

			if (canvas == null || mask == null)
				return null;

			isCalendarGrid = IsCalendarGrid(mask);
			if (!isCalendarGrid)
				return null;

			CalendarGridMetadata metadata = new CalendarGridMetadata();

			MetaDatum[] canvasMetadataArray = null;
			if (canvas.Items != null)
			{
				canvasMetadataArray = canvas.Items.OfType<MetaDatum>().ToArray();
			}

			metadata.AcceptsUserImages = FindBoolMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarAcceptsUserImages", true);
			metadata.AcceptsUserText = FindBoolMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarAcceptsUserText", true);

			// When the grid accepts neither user images nor user text, the layout fields and Dpi
			// are not read and keep whatever CalendarGridMetadata sets on construction.
			if (!(metadata.AcceptsUserImages || metadata.AcceptsUserText))
				return metadata;

			metadata.TitleHeightPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarTitleHeightPercent", 0);
			metadata.DaysOfWeekHeaderHeightPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarDaysOfWeekHeightPercent", 0);
			metadata.XSpacingPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarXSpacingPercent", 0);
			metadata.YSpacingPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarYSpacingPercent", 0);
			metadata.DateTextWidthPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarDateTextWidthPercent", 0);
			metadata.DateTextHeightPercent = FindDoubleMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarDateTextHeightPercent", 0);
			metadata.Gridlines = FindBoolMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarGridlines", true);
			metadata.GridLineThicknessInPixels = FindIntMetaDatum(canvasMetadataArray, mask.ImageSource.MetaDatum, "CalendarGridlineThickness", 1);

			int dpi = 300;
			// PixelsPerUnit must be an integer string: "600" gives 600, while "72.5" or null fall
			// back to 300.
			bool success = Int32.TryParse(canvas.PixelsPerUnit, out dpi);
			if (!success)
				dpi = 300;
			metadata.Dpi = dpi;

			return metadata;
		}

		/// <summary>
		/// Looks up the layer-level datum first and the canvas-level one second. A value that
		/// Double.TryParse rejects under the current culture, such as "abc", yields defaultValue.
		/// </summary>
		public static double FindDoubleMetaDatum(this MetaDatum[] canvasMd, MetaDatum[] layerMd, string tag, double defaultValue)
		{
			double retValue = defaultValue;

			MetaDatum datum = FindMetaDatum(layerMd, tag);
			if (datum == null)
				datum = FindMetaDatum(canvasMd, tag);

			if (datum != null && datum.Datum != null)
			{
				bool success = Double.TryParse(datum.Datum, out retValue);
				if (!success)
					retValue = defaultValue;
			}
			return retValue;
		}

		/// <summary>
		/// Same lookup order as FindDoubleMetaDatum; a non-integer value such as "2.5" yields
		/// defaultValue.
		/// </summary>
		public static int FindIntMetaDatum(this MetaDatum[] canvasMd, MetaDatum[] layerMd, string tag, int defaultValue)
		{
			int retValue = defaultValue;

			MetaDatum datum = FindMetaDatum(layerMd, tag);
			if (datum == null)
				datum = FindMetaDatum(canvasMd, tag);

			if (datum != null && datum.Datum != null)
			{
				bool success = Int32.TryParse(datum.Datum, out retValue);
				if (!success)
					retValue = defaultValue;
			}
			return retValue;
		}

		/// <summary>
		/// Reads only the canvas's own MetaDatum items, with no layer-level override.
		/// </summary>
		public static bool FindBoolMetaDatum(this Canvas canvas, string tag, bool defaultValue)
		{
			if (canvas == null || canvas.Items == null || canvas.Items.Length == 0)
				return defaultValue;

			MetaDatum[] md = canvas.Items.Where(i => i is MetaDatum).Cast<MetaDatum>().ToArray();
			return FindBoolMetaDatum(md, null, tag, defaultValue);
		}

		/// <summary>
		/// Only "true" or "false", in any case, change the result; other values such as "1" or
		/// "yes" leave defaultValue.
		/// </summary>
		public static bool FindBoolMetaDatum(this MetaDatum[] canvasMd, MetaDatum[] layerMd, string tag, bool defaultValue)
		{
			bool retValue = defaultValue;

			MetaDatum datum = FindMetaDatum(layerMd, tag);
			if (datum == null)
				datum = FindMetaDatum(canvasMd, tag);

			if (datum != null && datum.Datum != null)
			{
				if (datum.Datum.Equals("true", StringComparison.OrdinalIgnoreCase))
					retValue = true;
				else if (datum.Datum.Equals("false", StringComparison.OrdinalIgnoreCase))
					retValue = false;
			}
			return retValue;
		}
	}	


}
