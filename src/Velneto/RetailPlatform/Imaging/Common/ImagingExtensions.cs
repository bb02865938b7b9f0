/*
 * Converts orientations between the local Orientation enum, the reorient control's ImxOrientation
 * and System.Drawing's RotateFlipType, and computes the relative rotation between two
 * orientations. It also reads image metadata through an IEKCMetaDataRead and parses "r,g,b" colour
 * text. The metadata helpers form a chain: GetMetaDataOrientation asks GetMetaDataItemValue for
 * one key, which fetches that key's whole group through GetMetaDataItems and picks the matching
 * entry. The three orientation conversions accept only the four quarter-turn values and throw on
 * anything else, while CombineOrientation and GetMetaDataOrientation fall back to Nop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using IMXREORIENTOPERATIONCTRLLib;
using FileReaderLib;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// A collection of misc. helper functions, used by the 
    /// pipeline (in the Shell assembly).
    /// </summary>
    public static class ImagingExtensions
    {
        #region Public Methods

        /// <summary>
        /// Converts an Imaging.Common.Orientation to a IMXREORIENTOPERATIONCTRLLib.ImxOrientation
        /// </summary>
        [CLSCompliant(false)]
        public static ImxOrientation ToImxOrientation(this Orientation orientation)
        {
            // The four Orientation values map one to one; any other value, such as an integer cast
            // to the enum, throws.
            switch (orientation)
            {
                case Orientation.Nop:
                    return ImxOrientation.IMX_ORIENT_NOP;
                case Orientation.Rcw:
                    return ImxOrientation.IMX_ORIENT_RCW;
                case Orientation.R180:
                    return ImxOrientation.IMX_ORIENT_R180;
                case Orientation.Rccw:
                    return ImxOrientation.IMX_ORIENT_RCCW;
                default:
                    throw new InvalidOperationException(
                        String.Format( "Cannot convert Imaging.Common.Orientation {0} to a IMXREORIENTOPERATIONCTRLLib.ImxOrientation enum.", orientation ));
            }
        }

        /// <summary>
        /// Converts a Drawing.RotateFlip to an Imaging.Common.Orientation
        /// </summary>
        public static Orientation ToOrientation(this RotateFlipType rotateFlipType)
        {
            // Only the four rotations without a flip are accepted, and flipping members such as
            // RotateNoneFlipX throw. RotateFlipType gives two names to each value, so
            // Rotate180FlipXY equals RotateNoneFlipNone and converts to Nop. Likewise
            // Rotate270FlipXY gives Rcw, RotateNoneFlipXY gives R180 and Rotate90FlipXY gives
            // Rccw.
            switch (rotateFlipType)
            {
                case RotateFlipType.RotateNoneFlipNone:
                    return Orientation.Nop;
                case RotateFlipType.Rotate90FlipNone:
                    return Orientation.Rcw;
                case RotateFlipType.Rotate180FlipNone:
                    return Orientation.R180;
                case RotateFlipType.Rotate270FlipNone:
                    return Orientation.Rccw;
                default:
                    throw new InvalidOperationException( String.Format( "Cannot convert System.Drawing.RotateFileType {0} to an Imaging.Common.Orientation enum.", rotateFlipType ));
            }
        }

        /// <summary>
        /// Converts an Imaging.Common.Orientation to a Drawing.RotateFlipType
        /// </summary>
        public static RotateFlipType ToRotateFlipType(this Orientation orientation)
        {
            // Inverse of ToOrientation, so converting a no-flip RotateFlipType to Orientation and
            // back returns the same value.
            switch (orientation)
            {
                case Orientation.Nop:
                    return RotateFlipType.RotateNoneFlipNone;
                case Orientation.Rcw:
                    return RotateFlipType.Rotate90FlipNone;
                case Orientation.R180:
                    return RotateFlipType.Rotate180FlipNone;
                case Orientation.Rccw:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    throw new InvalidOperationException( String.Format( "Cannot convert Imaging.Common.Orientation {0} to a System.Drawing.RotateFileType enum.", orientation));
            }
        }


        /// <summary>
        /// CombineOrientation returns the rotation that takes the first orientation to the second
        /// orientation. For example, R180 with Rcw returns Rccw.
        /// </summary>
        public static Orientation CombineOrientation(Orientation o1, Orientation o2)
        {
            // Counting Nop, Rcw, R180 and Rccw as 0 to 3 clockwise quarter turns, each table entry
            // is (o2 - o1) mod 4. For o1 = R180 and o2 = Rcw, 1 - 2 = -1, which wraps to 3, Rccw.
            // Order matters: Rcw then Nop gives Rccw, while Nop then Rcw gives Rcw. A value
            // outside the four cases leaves the starting Nop.
            Orientation combined = Orientation.Nop;
            switch (o1)
            {
                case Orientation.Nop:
                    {
                        switch (o2)
                        {
                            case Orientation.Nop:
                                {
                                    combined = Orientation.Nop;
                                    break;
                                }
                            case Orientation.Rcw:
                                combined = Orientation.Rcw;
                                break;
                            case Orientation.R180:
                                combined = Orientation.R180;
                                break;
                            case Orientation.Rccw:
                                combined = Orientation.Rccw;
                                break;
                        }
                        break;
                    }
                case Orientation.Rcw:
                    {
                        switch (o2)
                        {
                            case Orientation.Nop:
                                combined = Orientation.Rccw;
                                break;
                            case Orientation.Rcw:
                                combined = Orientation.Nop;
                                break;
                            case Orientation.R180:
                                combined = Orientation.Rcw;
                                break;
                            case Orientation.Rccw:
                                combined = Orientation.R180;
                                break;
                        }
                        break;
                    }
                case Orientation.R180:
                    {
                        switch (o2)
                        {
                            case Orientation.Nop:
                                combined = Orientation.R180;
                                break;
                            case Orientation.Rcw:
                                combined = Orientation.Rccw;
                                break;
                            case Orientation.R180:
                                combined = Orientation.Nop;
                                break;
                            case Orientation.Rccw:
                                combined = Orientation.Rcw;
                                break;
                        }
                        break;
                    }
                case Orientation.Rccw:
                    {
                        switch (o2)
                        {
                            case Orientation.Nop:
                                combined = Orientation.Rcw;
                                break;
                            case Orientation.Rcw:
                                combined = Orientation.R180;
                                break;
                            case Orientation.R180:
                                combined = Orientation.Rccw;
                                break;
                            case Orientation.Rccw:
                                combined = Orientation.Nop;
                                break;
                        }
                        break;
                    }
            }

            return combined;
        }

        /// <summary>
        /// Returns a list of key value pairs for all the metadata items that match the
        /// specified key value.
        /// </summary>
        [CLSCompliant(false)]
        public static List<KeyValuePair<string, object>> GetMetaDataItems(this IEKCMetaDataRead metaDataReader, string keyName)
        {
            List<KeyValuePair<string, object>> metaDataItems = new List<KeyValuePair<string, object>>();

            // GetMetaData's result is used only if it is an array; null or any other object gives
            // an empty list.
            Array metaDataArray = metaDataReader.GetMetaData(keyName) as Array;

            if (null != metaDataArray)
            {
                // The foreach casts each element to Array, so an element that isn't an array
                // throws InvalidCastException.
                foreach (Array metaDataItemArray in metaDataArray)
                {
                    int lbound = metaDataItemArray.GetLowerBound(0);
                    int ubound = metaDataItemArray.GetUpperBound(0);

                    // The length comes from the bounds so that arrays not starting at zero, as COM
                    // can return, are counted correctly. Entries without exactly three elements
                    // are skipped, and in a kept entry the elements at indexes 1 and 2 become the
                    // key (as text) and the value.
                    if ((ubound - lbound + 1) == 3)
                    {
                        KeyValuePair<string, object> metaDataItem =
                            new KeyValuePair<string, object>(
                                metaDataItemArray.GetValue(1).ToString(),
                                metaDataItemArray.GetValue(2));

                        metaDataItems.Add(metaDataItem);
                    }
                }
            }

            return metaDataItems;
        }

        /// <summary>
        /// Gets the special metadata item value for the specified key name.
        /// </summary>
        /// <remarks>
        /// This method will not reliably get data from any tiff_pager types of metadata.
        /// </remarks>
        /// <param name="metaDataReader">A FileReaderLib metadata reader.</param>
        /// <param name="keyName">The MetaData Key name.</param>
        /// <returns>The MetaData value associated with the specified key name.</returns>
        [CLSCompliant(false)]
        public static object GetMetaDataItemValue(this IEKCMetaDataRead metaDataReader, string keyName)
        {
            // Get the metadata group (we need to fetch the entire metadata group or it won't work correctly)
            List<KeyValuePair<string, object>> metaDataItems = GetMetaDataItems(metaDataReader,
                String.Format( "{0}.*", keyName.Substring(0, keyName.IndexOf("."))));

            // The group pattern above is the text before the first dot plus ".*", so
            // "ImageContainer.Orientation" fetches "ImageContainer.*". A key without a dot makes
            // Substring throw ArgumentOutOfRangeException. The first entry whose key equals
            // keyName wins.
            KeyValuePair<string, object> metaDataItem = metaDataItems.Find(
                (delegate(KeyValuePair<string, object> mdi) { return mdi.Key == keyName; }));

            // When nothing matches, Find returns the default pair, so the result is null.
            return metaDataItem.Value;
        }

        /// <summary>
        /// Gets the metadata orientation.
        /// </summary>
        /// <param name="metaDataReader">A FileReaderLib metadata reader.</param>
        /// <returns>The MetaData orientation value.</returns>
        [CLSCompliant(false)]
        public static Orientation GetMetaDataOrientation(this IEKCMetaDataRead metaDataReader)
        {
            object exifOrientation = GetMetaDataItemValue(metaDataReader, "ImageContainer.Orientation");

            // Only a boxed byte is read; null, or a value of another numeric type such as a short,
            // gives Nop rather than a cast exception.
            if (null == exifOrientation || !(exifOrientation is byte))
                return Orientation.Nop;

            // Codes 3, 6 and 8 map to R180, Rcw and Rccw; every other byte, such as 1, falls to
            // Nop.
            switch ((byte)exifOrientation)
            {
                case 3:
                    return Orientation.R180;
                case 6:
                    return Orientation.Rcw;
                case 8:
                    return Orientation.Rccw;
                default:
                    return Orientation.Nop;
            }
        }   

        /// <summary>
        /// The color a setting writes as "red,green,blue" with values of 0..255; null (and an error in
        /// <paramref name="log"/>) when the text is not three such values.
        /// </summary>
        public static Color? ToColorFromNonNormalizedVals(this string rgb, Velneto.RetailPlatform.Logging.ILoggingHelper log)
        {
            // A null string becomes an empty part list, so it fails the count check, is logged and
            // returns null instead of throwing.
            string[] parts = rgb == null ? new string[0] : rgb.Split(',');
            int r, g, b;
            // Parts are trimmed, so "255, 128, 0" is accepted and gives an opaque colour with
            // alpha 255. By contrast, "256,0,0" fails the range check, "1.0,1.0,1.0" fails integer
            // parsing and "1,2,3,4" fails the count, and each of these gives null.
            if (parts.Length == 3 && int.TryParse(parts[0].Trim(), out r) && int.TryParse(parts[1].Trim(), out g) && int.TryParse(parts[2].Trim(), out b)
                && r >= 0 && r <= 255 && g >= 0 && g <= 255 && b >= 0 && b <= 255)
            {
                return Color.FromArgb(r, g, b);
            }
            // Logging is optional; with a null log a bad value still returns null, just without a
            // message.
            if (log != null)
                log.LogErr("ToColorFromNonNormalizedVals: \"{0}\" is not a red,green,blue color of 0..255 values", rgb);
            return null;
        }
        
        #endregion Public Methods
    }
}
