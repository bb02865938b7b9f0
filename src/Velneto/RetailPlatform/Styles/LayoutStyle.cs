/*
 * Keeps a page layout style's settings in properties, loads and saves a subset of them as XML
 * through the XMLLayoutStyle type, and gives value equality and a deep copy. LoadStyle
 * deserializes a file into a temporary XMLLayoutStyle and copies its fields onto this object.
 * SaveStyle builds one from this object with GetXMLLayoutStyle and serializes it, and SaveStyleAs
 * just calls SaveStyle. Each file method reports its outcome as a LoadSaveStatus and logs failures
 * through a logger created on first use. Equals, the XML mapping and Clone each cover a different
 * set of properties.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Styles
{
    public class LayoutStyle : ILayoutStyle, ILayoutSytleManagement
    {

        #region Constructor

        /// <summary>
        /// No fields are set here: numbers start at 0, flags at false, and strings, BorderStyle and
        /// ShadowStyle at null. The enums start at their 0 members, FullBleedType.None,
        /// OverlapType.None and LayoutAlgorithm.NGLUFixed.
        /// </summary>
        public LayoutStyle()
        {
        }


        /// <summary>
        /// Builds the transfer object for SaveStyle from the fifteen fields that LoadStyle reads
        /// back. The margin factors, SupportsCaption, the mirror and graphics flags,
        /// BackgroundColor and the border and shadow styles are not copied, so they are not written
        /// to the file.
        /// </summary>
        private XMLLayoutStyle GetXMLLayoutStyle()
        {
            XMLLayoutStyle xmlLayoutStyle = new XMLLayoutStyle();
            if (xmlLayoutStyle != null)
            {
                xmlLayoutStyle.CaptionsOverlayImage = this.CaptionsOverlayImage;
                xmlLayoutStyle.HorizontalGutter = this.HorizontalGutter;
                xmlLayoutStyle.VerticalGutter = this.VerticalGutter;
                // Enums are stored as their int values, for example LayoutAlgorithm.Tile as 2.
                // Aliases share their member's value, so NGLU and NGLUFixed are both saved as 0.
                xmlLayoutStyle.LayoutAlgorithm = (int)this.LayoutAlgorithm;
                xmlLayoutStyle.LayoutMarginBottom = this.LayoutMarginBottom;
                xmlLayoutStyle.LayoutMarginLeft = this.LayoutMarginLeft;
                xmlLayoutStyle.LayoutMarginRight = this.LayoutMarginRight;
                xmlLayoutStyle.LayoutMarginTop = this.LayoutMarginTop;
                xmlLayoutStyle.FullBleedType = (int)this.FullBleedType;
                xmlLayoutStyle.RandomTilt = this.RandomTilt;
                xmlLayoutStyle.RandomTiltStartRange = this.RandomTiltStartRange;
                xmlLayoutStyle.RandomTiltEndRange = this.RandomTiltEndRange;
                xmlLayoutStyle.OverlapType = (int)this.OverlapType;
                xmlLayoutStyle.StyleId = this.StyleId;
                xmlLayoutStyle.Description = this.Description;
            }
            return xmlLayoutStyle;
        }
        #endregion

        #region ILayoutSytleManagement

        #region Public Methods

        /// <summary>
        /// Returns Success only after the whole file deserializes and its fields are copied. A null
        /// or empty name or a missing file gives FileNameisInvalidOrEmpty. Any exception while
        /// opening or parsing gives FailedWithException, and each failure is logged.
        /// </summary>
        public LoadSaveStatus LoadStyle(string filename)
        {
            LoadSaveStatus status = LoadSaveStatus.Undefined;

            if (!String.IsNullOrEmpty(filename))
            {
                if (System.IO.File.Exists(filename))
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer = null;
                    try
                    {
                        // The name is recorded before the file is opened, so it changes even when
                        // the read then fails.
                        _filename = filename;
                        using (FileStream fs = new FileStream(_filename, FileMode.Open, FileAccess.Read))
                        {
                            xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLLayoutStyle));
                            using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fs))
                            {
                                // A document that declares a DTD makes the reader throw, and the
                                // catch turns that into FailedWithException.
                                reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                                XMLLayoutStyle tmpXMLLayoutStyle = (XMLLayoutStyle)xmlSerializer.Deserialize(reader);
                                // Properties are assigned only after Deserialize returns, so a
                                // parse failure leaves this object unchanged. Properties outside
                                // the XML keep their current values even on success.
                                this.CaptionsOverlayImage = tmpXMLLayoutStyle.CaptionsOverlayImage;
                                this.HorizontalGutter = tmpXMLLayoutStyle.HorizontalGutter;
                                this.VerticalGutter = tmpXMLLayoutStyle.VerticalGutter;
                                // The int casts do not check the range, so a stored number with no
                                // named member is kept as that number.
                                this.LayoutAlgorithm = (LayoutAlgorithm)tmpXMLLayoutStyle.LayoutAlgorithm;
                                this.LayoutMarginBottom = tmpXMLLayoutStyle.LayoutMarginBottom;
                                this.LayoutMarginLeft = tmpXMLLayoutStyle.LayoutMarginLeft;
                                this.LayoutMarginRight = tmpXMLLayoutStyle.LayoutMarginRight;
                                this.LayoutMarginTop = tmpXMLLayoutStyle.LayoutMarginTop;
                                this.FullBleedType = (FullBleedType)tmpXMLLayoutStyle.FullBleedType;
                                this.RandomTilt = tmpXMLLayoutStyle.RandomTilt;
                                this.RandomTiltStartRange = tmpXMLLayoutStyle.RandomTiltStartRange;
                                this.RandomTiltEndRange = tmpXMLLayoutStyle.RandomTiltEndRange;
                                this.OverlapType = (OverlapType)tmpXMLLayoutStyle.OverlapType;
                                this.StyleId = tmpXMLLayoutStyle.StyleId;
                                this.Description = tmpXMLLayoutStyle.Description;
                                status = LoadSaveStatus.Success;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.Log.LogErr("LoadStyle failed for: " + filename + ", Exception is: " + e.Message);
                        status = LoadSaveStatus.FailedWithException;
                    }
                }
                else
                {
                    this.Log.LogErr(string.Format("LoadStyle() filename \"{0}\" does not exist", filename));
                    // A missing file returns at once, with the same status used for a null or
                    // empty name.
                    return LoadSaveStatus.FileNameisInvalidOrEmpty;
                }
            }
            else
            {
                this.Log.LogErr("LoadStyle() filename is empty or null.");
                status = LoadSaveStatus.FileNameisInvalidOrEmpty;
            }
            return status;
        }

        /// <summary>
        /// Creates or overwrites the file with the fields from GetXMLLayoutStyle. While status is
        /// still Undefined, no check has failed yet. An existing read-only file gives
        /// FileIsReadOnly and nothing is written, and exceptions give FailedWithException.
        /// </summary>
        public LoadSaveStatus SaveStyle(string filename)
        {
            LoadSaveStatus status = LoadSaveStatus.Undefined;

            if (!String.IsNullOrEmpty(filename))
            {
                // Only an existing file is checked for the read-only flag; a new file goes
                // straight to writing.
                if (System.IO.File.Exists(filename))
                {
                    try
                    {
                        FileAttributes fileAttributes = File.GetAttributes(filename);
                        // Tests the ReadOnly bit alone, so a file with, for example, ReadOnly and
                        // Archive set still counts as read only.
                        if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            this.Log.LogErr("SaveStyle - " + filename + ", is read only.");
                            status = LoadSaveStatus.FileIsReadOnly;
                        }
                    }
                    catch (Exception e)
                    {
                        this.Log.LogErr("SaveStyle - File.GetAttributes - failed for: " + filename + ", Exception is: " + e.Message);
                        status = LoadSaveStatus.FailedWithException;
                    }
                }

                if (status == LoadSaveStatus.Undefined)
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer = null;
                    try
                    {
                        xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLLayoutStyle));
                        // FileMode.Create truncates an existing file before anything is serialized
                        // into it.
                        using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
                        {
                            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(fs, null))
                            {
                                XMLLayoutStyle xmlLayoutStyle = GetXMLLayoutStyle();
                                xmlSerializer.Serialize(writer, xmlLayoutStyle);
                                // The name changes only after Serialize returns, unlike LoadStyle,
                                // which records it first.
                                _filename = filename;
                                status = LoadSaveStatus.Success;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.Log.LogErr("SaveStyle failed for: " + filename + ", Exception is: " + e.Message);
                        status = LoadSaveStatus.FailedWithException;
                    }
                }
            }
            else
            {
                this.Log.LogErr("SaveStyle() filename is empty or null.");
                status = LoadSaveStatus.FileNameisInvalidOrEmpty;
            }
            return status;
        }

        /// <summary>
        /// Behaves exactly like SaveStyle, including the read-only check and the recording of the
        /// name.
        /// </summary>
        public LoadSaveStatus SaveStyleAs(string filename)
        {
            return SaveStyle(filename);
        }

        #endregion


        #endregion

        #region Implementation: ILayoutStyle

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Needs both objects to have the same runtime type, so a subclass instance never equals a
        /// plain LayoutStyle with the same values.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((LayoutStyle)obj);
        }


        /// <summary>
        /// Compares the fifteen persisted fields with == plus the border and shadow styles. The
        /// margin factors, SupportsCaption, the mirror and graphics flags and BackgroundColor are
        /// ignored, so two styles that differ only in BackgroundColor are equal. Doubles are
        /// compared exactly, so a NaN gutter is equal only through the same-instance check.
        /// </summary>
        public bool Equals(LayoutStyle style)
        {
            if (style == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(style, this))
            {
                return true;
            }

            // Both null counts as equal, and one null gives false. Otherwise the call reaches the
            // style's Equals(object) override, which for BorderStyle compares runtime type and
            // BorderSize.
            bool borderStyleEqual = this.BorderStyle != null ? this.BorderStyle.Equals(style.BorderStyle) : style.BorderStyle == null;
            bool shadowStyleEqual = this.ShadowStyle != null ? this.ShadowStyle.Equals(style.ShadowStyle) : style.ShadowStyle == null;

            if (this.CaptionsOverlayImage == style.CaptionsOverlayImage &&
                this.HorizontalGutter == style.HorizontalGutter &&
                this.VerticalGutter == style.VerticalGutter &&
                this.LayoutAlgorithm == style.LayoutAlgorithm &&
                this.LayoutMarginBottom == style.LayoutMarginBottom &&
                this.LayoutMarginLeft == style.LayoutMarginLeft &&
                this.LayoutMarginRight == style.LayoutMarginRight &&
                this.LayoutMarginTop == style.LayoutMarginTop &&
                this.FullBleedType == style.FullBleedType &&
                this.RandomTilt == style.RandomTilt &&
                this.RandomTiltEndRange == style.RandomTiltEndRange &&
                this.RandomTiltStartRange == style.RandomTiltStartRange &&
                this.OverlapType == style.OverlapType &&
                this.StyleId == style.StyleId &&
                this.Description == style.Description &&
                borderStyleEqual &&
                shadowStyleEqual)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Routes through Equals(object), so only another object of exactly the same runtime type
        /// can compare equal.
        /// </summary>
        public bool Equals(ILayoutStyle style)
        {
            return Equals((Object)style);
        }

        /// <summary>
        /// Copies every property and _filename. The border and shadow styles get their own Clone,
        /// so changing the copy's BorderSize or ShadowSize leaves the original alone, and null
        /// stays null.
        /// </summary>
        public LayoutStyle Clone()
        {
            LayoutStyle clonedStyle = new LayoutStyle()
            {
                _filename = this._filename,
                CaptionsOverlayImage = this.CaptionsOverlayImage,
                HorizontalGutter = this.HorizontalGutter,
                VerticalGutter = this.VerticalGutter,
                LayoutAlgorithm = this.LayoutAlgorithm,
                LayoutMarginBottom = this.LayoutMarginBottom,
                LayoutMarginLeft = this.LayoutMarginLeft,
                LayoutMarginRight = this.LayoutMarginRight,
                LayoutMarginTop = this.LayoutMarginTop,
                LayoutMarginLeftFactor = this.LayoutMarginLeftFactor,
                LayoutMarginTopFactor = this.LayoutMarginTopFactor,
                LayoutMarginRightFactor = this.LayoutMarginRightFactor,
                LayoutMarginBottomFactor = this.LayoutMarginBottomFactor,
                FullBleedType = this.FullBleedType,
                RandomTilt = this.RandomTilt,
                RandomTiltStartRange = this.RandomTiltStartRange,
                RandomTiltEndRange = this.RandomTiltEndRange,
                OverlapType = this.OverlapType,
                SupportsCaption = this.SupportsCaption,
                MirrorHorizontal = this.MirrorHorizontal,
                MirrorVertical = this.MirrorVertical,
                HasBackgroundGraphics = this.HasBackgroundGraphics,
                HasForegroundGraphics = this.HasForegroundGraphics,
                BackgroundColor = this.BackgroundColor,
                StyleId = this.StyleId == null ? null : this.StyleId.Clone() as string,
                Description = this.Description,
                BorderStyle = this.BorderStyle == null ? null : this.BorderStyle.Clone(),
                ShadowStyle = this.ShadowStyle == null ? null : this.ShadowStyle.Clone()
            };
            return clonedStyle;
        }
        #endregion


        #region Public Properties


        public virtual string Description { get; set; }

        public virtual string StyleId { get; set; }

        public virtual double HorizontalGutter { get; set; }

        public virtual double VerticalGutter { get; set; }

        public virtual double LayoutMarginLeft { get; set; }

        public virtual double LayoutMarginTop { get; set; }

        public virtual double LayoutMarginRight { get; set; }

        public virtual double LayoutMarginBottom { get; set; }

        public virtual double LayoutMarginLeftFactor { get; set; }

        public virtual double LayoutMarginTopFactor { get; set; }

        public virtual double LayoutMarginRightFactor { get; set; }

        public virtual double LayoutMarginBottomFactor { get; set; }

        public virtual FullBleedType FullBleedType { get; set; }

        public virtual bool RandomTilt { get; set; }

        public virtual double RandomTiltStartRange { get; set; }

        public virtual double RandomTiltEndRange { get; set; }

        public virtual OverlapType OverlapType { get; set; }

        public virtual bool CaptionsOverlayImage { get; set; }

        public virtual LayoutAlgorithm LayoutAlgorithm { get; set; }

        public virtual bool SupportsCaption { get; set; }

        public virtual bool MirrorHorizontal { get; set; }

        public virtual bool MirrorVertical { get; set; }

        public virtual bool HasBackgroundGraphics { get; set; }

        public virtual bool HasForegroundGraphics { get; set; }

        /// <summary>The solid page color the style shows instead of a texture ("R,G,B"); null: none.</summary>
        public virtual string BackgroundColor { get; set; }


        /// <summary>
        /// Not written to or read from the XML, but compared in Equals and copied in Clone.
        /// </summary>
        public IBorderStyle BorderStyle { get; set; }
        public IShadowStyle ShadowStyle { get; set; } 
        #endregion

        #region Private Members
       private Logging.LoggingHelper _eventLogger;
       /// <summary>
       /// Creates the logger on first use, named after this class, and reuses it afterwards.
       /// </summary>
       private Logging.LoggingHelper Log
       {
           get
           {
               if (_eventLogger == null)
               {
                   _eventLogger = new Logging.LoggingHelper("LayoutStyle");
               }
               return _eventLogger;
           }
       }
        /// <summary>
        /// Set by LoadStyle before reading, set by SaveStyle after a successful write, and copied
        /// by Clone.
        /// </summary>
        private string _filename;
        #endregion
    }
}
