/*
 * Wraps an IVideoSource for frame-by-frame preview and extraction, and exposes bindable properties
 * for the file name, frame number, elapsed and total time and the preview image, each raising
 * PropertyChanged through WpfGuiUtils. Assigning CurrentVideoSource opens the source, reads its
 * duration, frame rate, orientation and frame count, then moves to frame 1, which starts a
 * background render. Setting FrameNumber updates the elapsed time and asks UpdateFrameImage to
 * render; while a render is running, later requests are merged so that only the latest is drawn
 * next. Frame numbers here are 1-based and are shifted to 0-based when the source is called.
 * ExtractFrame caches extracted frames by frame number and rotation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Threading.Tasks;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class VideoFrameHelper : INotifyPropertyChanged
    {
        #region Fields
        private IVideoSource _videoSource;
        private string _videoFullFileName;
        private string _videoFileName;
        private TimeSpan _elapsedTime;
        private TimeSpan _durationTime;
        /// <summary>
        /// Used only until a source is assigned; FramesPerSecond floors it, so 29.97 reads as 29.
        /// </summary>
        private double _framesPerSecond = 20;
        private int _numberOfFrames;
        private int _currentFrame;
        private ITemporaryFileImageSource _frameFileImageSource;
        /// <summary>
        /// The frame to draw once the running render finishes; it only matters while
        /// _frameNeedsUpdate is true.
        /// </summary>
        private int _nextFrameToRender = -1;
        /// <summary>
        /// Keyed by CreateFrameExtractKey, so the same frame at different rotations is cached
        /// separately.
        /// </summary>
        private Dictionary<string, ITemporaryFileImageSource> _extractedFrames;
        private Orientation _orientation;
        private LoggingHelper _logger;
        private System.Windows.Media.ImageSource _currentFramePreview;

        /// <summary>
        /// Together with _frameRenderInProgress, this lets UpdateFrameImage run at most one render
        /// at a time and keep only the newest request made during it.
        /// </summary>
        private bool _frameNeedsUpdate;
        private bool _frameRenderInProgress;
        #endregion End Fields


        public VideoFrameHelper()
        {
            _logger = new LoggingHelper("VideoFrameHelper");
            _extractedFrames = new Dictionary<string, ITemporaryFileImageSource>();
        }


        public IVideoSource CurrentVideoSource
        {
            set
            {
                _videoSource = value;
                // The cache is cleared before the null check, so assigning null still discards
                // frames extracted from the previous source.
                _extractedFrames.Clear();
                try
                {
                    if (_videoSource != null)
                    {
                        _videoFullFileName = _videoSource.OriginalFileName;
                        VideoFileName = GetDisplayFilename(_videoFullFileName);

                        _videoSource.Open();
                        DurationTime = _videoSource.Duration;
                        _framesPerSecond = _videoSource.FrameRate;

                        // Falls back to no rotation when the source reports no orientation.
                        _orientation = Orientation.Orientation0;
                        if (_videoSource.Orientation.HasValue)
                            _orientation = _videoSource.Orientation.Value;
                        TotalFrames = _videoSource.NumberOfFrames;                        
                        // Goes through FrameNumber, which sets the elapsed time and starts the
                        // first preview render, so Open and the frame count must already be in
                        // place.
                        FrameNumberAndNotify = 1;
                    }
                }
                catch (Exception)
                {
                }
            }
            get { return _videoSource; }
        }

        /// <summary>
        /// Drops the source and cache without raising any property change; a render still in flight
        /// then takes the null-source branch of UpdateFrameImage and its image is discarded.
        /// </summary>
        public void Cleanup()
        {
            _extractedFrames.Clear();
            _videoSource = null;
        }

        public System.Windows.Media.ImageSource CurrentFramePreview
        {
            get
            {
                return _currentFramePreview;
            }
            set
            {
                _currentFramePreview = value;
                RaisePropertyChanged("CurrentFramePreview");
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
        }

        #endregion

        #region Preview Frame
        /// <summary>
        /// When a render is busy, only the requested frame is stored, and each new request replaces
        /// the previous one: requests for 5, 6 and 7 during one render leave 7 to draw next, and 6
        /// is never drawn.
        /// </summary>
        public async void UpdateFrameImage(int frame)
        {
            if (_frameRenderInProgress)
            {
                _frameNeedsUpdate = true;
                _nextFrameToRender = frame;
            }
            else
            {
                _frameRenderInProgress = true;
                _frameNeedsUpdate = false;

                Image frameImage = null;
                // Source and logger are copied into locals so the background task keeps using the
                // values it started with, even if CurrentVideoSource changes meanwhile.
                IVideoSource source = _videoSource;
                var localLogger = _logger;
                // Rendering runs on a thread-pool task; after the await, the method resumes on the
                // captured context, where conversion and property notification happen.
                var task = new Task(() => { frameImage = RenderSingleFrame(frame, source, localLogger); });
                task.Start();
                await task;

                // If the source was cleared during the render, the result is dropped and any
                // pending request is cancelled.
                if (_videoSource != null)
                {
                    if (frameImage != null)
                    {
                        var bitmapSource = WpfGuiUtils.ConvertImageToBitmapSource(frameImage);
                        // Freezing lets the bitmap be used from threads other than the one that
                        // created it; the GDI image is disposed once it has been converted.
                        bitmapSource.Freeze();
                        CurrentFramePreview = bitmapSource;
                        frameImage.Dispose();
                    }

                    _frameRenderInProgress = false;
                    // The pending request is issued only after the in-progress flag is cleared;
                    // otherwise it would just be queued again.
                    if (_frameNeedsUpdate)
                        UpdateFrameImage(_nextFrameToRender);
                }
                else
                {
                    _frameNeedsUpdate = false;
                    _frameRenderInProgress = false;
                }
            }
        }

        public static Image RenderSingleFrame(int frame, IVideoSource vidSource, LoggingHelper logger)
        {
            Image frameImage = null;
 
            try
            {
                // Shifts the 1-based frame to the source's 0-based index. Failures are logged and
                // return null instead of throwing.
                frameImage = vidSource.GetFrameImage(frame - 1);
                if (frameImage == null)
                    logger.LogErr("GetFrameImage returned null for: " + vidSource.OriginalFileName + ", frame number: " + frame);
            }
            catch (Exception frameEx)
            {
                logger.LogErr("Exception occurred in GetFrameImage for: " + vidSource.OriginalFileName + ", frame number: " + frame + ", exception: " + frameEx.ToString());
            }
 
            return frameImage;
        }

        #endregion



        #region Text Info
        public string VideoFileName
        {
            set
            {
                _videoFileName = value;
                RaisePropertyChanged("VideoFileName");
            }
            get
            {
                return _videoFileName;
            }
        }

        public int FrameNumber
        {
            set
            {
                _currentFrame = value;
                // Needs a source to be set; elapsed time uses the same 1-based to 0-based shift as
                // rendering.
                ElapsedTime = _videoSource.ElapsedTime(_currentFrame - 1);
                UpdateFrameImage(_currentFrame);
                RaisePropertyChanged("FrameNumber");
            }
            get
            {
                return _currentFrame;
            }
        }

        /// <summary>
        /// Behaves exactly like FrameNumber, which already raises its own notification.
        /// </summary>
        public int FrameNumberAndNotify
        {
            set { FrameNumber = value; }
            get { return _currentFrame; }
        }

        public int TotalFrames
        {
            set
            {
                _numberOfFrames = value;
                RaisePropertyChanged("TotalFrames");
                // A new frame count also notifies ViewportSize so that bindings which depend on it
                // refresh.
                RaisePropertyChanged("ViewportSize");
            }
            get { return _numberOfFrames; }
        }

        public String DurationTimeDisplay
        {
            get
            {
                // Only hours, minutes and seconds are shown, so a duration of 1 day 2 hours 3
                // minutes reads 02:03:00.
                string durationString = string.Format("{0:00}:{1:00}:{2:00}", _durationTime.Hours, _durationTime.Minutes, _durationTime.Seconds);
                return durationString;
            }
        }

        public TimeSpan DurationTime
        {
            set
            {
                _durationTime = value;
                RaisePropertyChanged("DurationTimeDisplay");
            }
            get { return _durationTime; }
        }

        public String ElapsedTimeDisplay
        {
            get
            {
                string elapsedString = string.Format("{0:00}:{1:00}:{2:00}", _elapsedTime.Hours, _elapsedTime.Minutes, _elapsedTime.Seconds);
                return elapsedString;
            }
        }

        public TimeSpan ElapsedTime
        {
            set
            {
                _elapsedTime = value;
                RaisePropertyChanged("ElapsedTimeDisplay");
            }
            get { return _elapsedTime; }
        }

        public int FramesPerSecond
        {
            get
            {
                return (int)Math.Floor(_framesPerSecond);
            }
        }

        /// <summary>
        /// Setting this also writes to the source, so frames rendered or extracted afterwards come
        /// back in the new orientation.
        /// </summary>
        Orientation CurrentRotatation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                _videoSource.Orientation = value;
            }
        }
        #endregion Text Info

        public void Rotate()
        {
            try
            {
                // Each call advances by one clockwise quarter turn, 0 → 90CW → 180 → 90CCW → 0,
                // and then redraws the current frame.
                switch (CurrentRotatation)
                {
                    case Orientation.Orientation0:
                        CurrentRotatation = Orientation.Orientation90CW;
                        break;
                    case Orientation.Orientation90CW:
                        CurrentRotatation = Orientation.Orientation180;
                        break;
                    case Orientation.Orientation180:
                        CurrentRotatation = Orientation.Orientation90CCW;
                        break;
                    case Orientation.Orientation90CCW:
                        CurrentRotatation = Orientation.Orientation0;
                        break;
                }

                // Now redraw the current frame
                UpdateFrameImage(_currentFrame);
            }
            catch { }
        }
        private string GetDisplayFilename(string filename)
        {
            return System.IO.Path.GetFileNameWithoutExtension(filename);
        }

        #region Extract Frame

        private string CreateFrameExtractKey(int frame)
        {
            // Zero-pads the frame to six digits and adds a rotation suffix, so frame 42 at 90CW
            // becomes "000042R1"; R0 to R3 count clockwise quarter turns.
            string key = frame.ToString("D6");

            switch (CurrentRotatation)
            {
                case Orientation.Orientation0: key += "R0"; break;
                case Orientation.Orientation90CW: key += "R1"; break;
                case Orientation.Orientation90CCW: key += "R3"; break;
                case Orientation.Orientation180: key += "R2"; break;
            }

            return key;
        }

        public bool IsFrameExtracted(int frame)
        {
            string key = CreateFrameExtractKey(frame);
            return _extractedFrames.ContainsKey(key);
        }

        public ITemporaryFileImageSource ExtractFrame()
        {
            _logger.LogInfo("ExtractFrame frame number:{0} from file:{1}", _currentFrame, _videoFullFileName);
            // Reset before each call, so the returned value always comes from this call and never
            // from an earlier one.
            _frameFileImageSource = null;

            try
            {
                string key = CreateFrameExtractKey(_currentFrame);

                if (!_extractedFrames.ContainsKey(key))
                {
                    // Uses the same 0-based shift; a result is cached only when it is non-null, so
                    // a failed frame can be tried again.
                    _frameFileImageSource = _videoSource.ExtractFrame(_currentFrame - 1);
                    if (_frameFileImageSource != null)
                        _extractedFrames.Add(key, _frameFileImageSource);
                    else
                        _logger.LogErr("videoSource.ExtractFrame returned null");
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in ExtractFrame: {0}" + ex.ToString());
            }

            return _frameFileImageSource;
        }

        /// <summary>
        /// Format and Codec read straight from the source and need one to be set.
        /// </summary>
        public string Format { get { return _videoSource.Format; } }
        public string Codec { get { return _videoSource.Codec; } }
        #endregion
    }

}
