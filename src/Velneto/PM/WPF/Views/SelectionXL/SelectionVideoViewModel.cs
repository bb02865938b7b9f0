/*
 * Wraps one input source for a selection view, deriving its display name, capture date, video
 * duration and thumbnail renderable from the source on every read and keeping none of those
 * values. Both constructors require a non-null source, and the shorter one passes three fixed
 * rendering names to the base class. The selection, use and corruption flags are plain stored
 * values whose setters call RaisePropertyChanged with their own property name. Being marked
 * corrupt also changes what Renderable returns.
 */
using System;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Device.IPR;
using System.Text.RegularExpressions;
using System.Windows;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.ContentInteractor;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Represents an input source.
    /// </summary>
    public class SelectionVideoViewModel : ImageDataViewModel, IInputSourceSelectionInfo
    {
        private bool _selected = false;
        private bool _isCorrupt;
        private int _useCount;
        private bool _showUseCount;

        /// <summary>
        /// Unlike the other flags, this one starts as true, so a new item counts as used in the
        /// product until something sets it otherwise.
        /// </summary>
        private bool _isUsedInProduct = true;

        /// <summary>Initializes the view model.</summary>
        public SelectionVideoViewModel(IInputSource inputSource, string sequenceID)
            : base(sequenceID, "foldercontent", "magnified", "selectedset")
        {
            // Every derived property reads InputSource.Source, so a null source is rejected here
            // rather than failing later on first read.
            if (inputSource == null)
            {
                throw new ArgumentNullException("inputSource", "Invalid IInputSource object");
            }

            InputSource = inputSource;
        }

        /// <summary>Initializes the view model.</summary>
        public SelectionVideoViewModel(IInputSource inputSource, string sequenceID, params string[] renderingNames)
            : base(sequenceID, renderingNames)
        {
            if (inputSource == null)
            {
                throw new ArgumentNullException("inputSource", "Invalid IInputSource object");
            }

            InputSource = inputSource;
        }

        /// <summary>
        /// For debug.
        /// </summary>
        public override string ToString()
        {
            // Goes through the FileName and Duration getters, so the text shows the same
            // fallbacks, including an empty duration for a non-video source.
            return String.Format("SelectionVideoViewModel: Sequence={0} FileName={1} Duration={2}", this.SequenceID, 
                this.FileName, this.Duration);
        }

        /// <summary>
        /// Gets the original file name.
        /// </summary>
        public override string FileName
        {
            get
            {
                // Order of choice: a non-empty OriginalFileName wins, then the IPR Title, then the
                // IPRid; if none applies the result stays null.
                string s = null;
                if (string.IsNullOrEmpty(InputSource.Source.OriginalFileName))
                {

                    // this block is for a bug in the IPR imports tile view where the title is too long to display.
                    //the description also too long to display so we aan't use it.  also the OriginalFileName is not set.
                    IIPRImageSource iiprIS = InputSource.Source as IIPRImageSource;
                    if (iiprIS != null && iiprIS.TheIIPRImageInfo != null)
                    {
                        s = (iiprIS.TheIIPRImageInfo as IIPRSourceInfo).Title;

                        if (string.IsNullOrEmpty(s))
                        {
                            s = (iiprIS.TheIIPRImageInfo as IIPRSourceInfo).IPRid;
                        }
                    }
                }
                else
                {
                    // Only reached when OriginalFileName is non-empty, so IPR metadata is never
                    // consulted in that case.
                    s = PathNameHelper.StripLeadingFolders(InputSource.Source.OriginalFileName);
                }

                return s;
            }
        }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        public override DateTime Date
        {
            get
            {
                // Starts as default(DateTime), which equals DateTime.MinValue, and that value is
                // returned when the source cannot report a capture date.
                DateTime date = new DateTime();

                // Only ISource2 offers GetDateTimeInfo; the date is passed by ref so the call can
                // overwrite the default.
                if (InputSource != null && InputSource.Source != null && InputSource.Source is Velneto.RetailPlatform.Input.ISource2)
                {
                    ((Velneto.RetailPlatform.Input.ISource2)InputSource.Source).GetDateTimeInfo(Velneto.RetailPlatform.Input.SourceInfoEnum.Capture, ref date);
                }


                return date;
            }
        }

        /// <summary>
        /// Gets the video duration.
        /// </summary>
        public override string Duration
        {
            get
            {
                try
                {
                    // A source that is not an IVideoSource gives null here, and the resulting
                    // exception on the next line is caught below.
                    IVideoSource videoSource = InputSource.Source as IVideoSource;
                    TimeSpan duration = videoSource.Duration;
                    // Hours, minutes and seconds are each padded to two digits and days are not
                    // shown; for example, 95 minutes gives "01:35:00", and 1 day 2 h 3 min 4 s
                    // gives "02:03:04".
                    return string.Format("{0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
                }
                catch (Exception)
                {
                    // Any failure, including a non-video source, yields an empty string instead of
                    // an exception.
                    return "";
                }
            }
        }

        /// <summary> Gets the input source.</summary>
        public IInputSource InputSource { get; private set; }

        /// <summary>Gets/sets flag if selected.</summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // The setter calls RaisePropertyChanged even when the new value equals the old
                // one.
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        /// <summary>Gets/sets flag if used in product.</summary>
        public bool IsUsedInProduct
        {
            get
            {
                return _isUsedInProduct;
            }
            set
            {
                _isUsedInProduct = value;
                RaisePropertyChanged("IsUsedInProduct");
            }
        }

        /// <summary>Gets/sets flag if corrupt.</summary>
        public bool IsCorrupt
        {
            get
            {
                return _isCorrupt;
            }
            set
            {
                _isCorrupt = value;
                RaisePropertyChanged("IsCorrupt");
            }
        }

        /// <summary>Gets/sets use count.</summary>
        public int UseCount
        {
            get
            {
                return _useCount;
            }
            set
            {
                _useCount = value;
                RaisePropertyChanged("UseCount");
            }
        }

        /// <summary>Gets/sets flag if show use count.</summary>
        public bool ShowUseCount
        {
            get
            {
                return _showUseCount;
            }
            set
            {
                _showUseCount = value;
                RaisePropertyChanged("ShowUseCount");
            }
        }

        /// <summary>
        /// Gets the renderable object that can be used to render the thumbnail.
        /// </summary>
        public override Velneto.RetailPlatform.Input.IRenderable Renderable
        {
            get
            {
                Velneto.RetailPlatform.Input.IRenderable renderable = null;

                // A corrupt item gives a null renderable, so no thumbnail is drawn from its
                // source.
                if (!this.IsCorrupt)
                {
                    // Also null when the source does not implement IRenderable.
                    renderable = InputSource.Source as Velneto.RetailPlatform.Input.IRenderable;
                }

                return renderable;
            }
        }
    }
}
