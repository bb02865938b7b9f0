/*
 * Lets the user step through a video's frames, extract chosen frames to temporary image sources,
 * and hand them to the current batch, item batch or input-source collection. EnteringForm must run
 * first: it creates the frame tables, picks the video from one of three State context entries,
 * opens it, and caches its duration, frame count, rate and orientation. Frame numbers in this
 * class are 1-based and are turned into 0-based indexes for the video source. Extracted frames
 * live in a hashtable keyed by padded frame number plus rotation, and an ordered clipboard list
 * records each extraction. HandleAction hands the frames on and closes the video; HandlePrevious
 * and HandleStartOver close the video and dispose the frames.
 */
using System; 
using System.Collections;
using System.Drawing;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Preview;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;


namespace Velneto.PM.Views.Selection
{
	/// <summary>
    /// Provides the video library application support within the PM KSP
	/// </summary>
public class FormVideoExtractionController : KioskFormController, FormVideoExtraction.IController
{
	private IVideoSource _videoSource;
	private BatchInformation _currentBatch;
	private ItemBatchInformation _currentItemBatch;
	private int _selectedIndex;

	/// <summary> video support </summary>
	private string _videoFullFileName;
	private string _videoFileName;
	/// <summary>
	/// Default of 20 is reported until an opened video supplies its own frame rate.
	/// </summary>
	private double _framesPerSecond = 20.0;
	private TimeSpan _elapsedTime;
	private TimeSpan _durationTime;
	private int _numberOfFrames;
	/// <summary>
	/// Frame the source actually landed on, 1-based; it can differ from _lastRequestedFrame after
	/// quick or I-frame seeks.
	/// </summary>
	private int _currentFrame;
	private int _lastRequestedFrame;
	private int _clipboardNumFrames;
	private int _clipboardCurrentFrame;
	private int _clipboardCurrentViewer;
	/// <summary>
	/// Starts at 0 until the view assigns ClipboardNumViewers; it bounds ClipboardCurrentViewer.
	/// </summary>
	private int _clipboardNumViewers;
	private ITemporaryFileImageSource _frameFileImageSource;
	/// <summary>
	/// Maps a key from CreateHTFrameKey to its ITemporaryFileImageSource; there is one entry per
	/// distinct frame and rotation.
	/// </summary>
	private Hashtable _extractedFramesHT;
	/// <summary>
	/// Keys in extraction order, repeats included, because re-extracting a cached frame appends its
	/// key again.
	/// </summary>
	private ArrayList _extractedFramesAL; // for thumbview
	private Orientation _orientation;
	private bool _imagesExtracted;
	private bool _allowProductInShoppingCart = true;

	private LoggingHelper _logger;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="navigator">The Navigator</param>
    public FormVideoExtractionController(Navigator navigator)
		: base(navigator)
	{
        _logger = new LoggingHelper("FormVideoExtractionController");
	}

	/// <summary>
	/// Returns the navigation for a moving forwards
	/// </summary>
	protected override string ActionNavigateValue
	{
		get
		{
			return("continue");
		}
	}

	/// <summary>
	/// Called when the controller is requested to handle the action
	/// </summary>
        public override void HandleAction()
	{
		// The frames are handed on only when at least one exists; in that case the extracted
		// sources are passed on rather than disposed.
		if (_extractedFramesHT.Count > 0)
		{
			// sort the hashtable entries
			ArrayList list = new ArrayList(_extractedFramesHT.Keys);
			// Zero-padded keys sort as strings into frame order. For example, "000007R0" comes
			// before "000012R0", and "000012R0" comes before "000012R1", so the frames are added
			// in video order.
			list.Sort();            
			// get the bitmaps
			ISource[] imageArray = new ISource[_extractedFramesHT.Count];
			int ix = 0;
			foreach (string key in list)
			{
				imageArray[ix] = (ITemporaryFileImageSource)_extractedFramesHT[key];
				ix++;
			}
	
			// add the bitmap(s) to the current collection
			int videoIndex = FindIndexOfVideoSourceInCollection();
			// The destination follows EnteringForm's context: item batch first, then batch,
			// otherwise the MIKE collection right after the selected image.
			if (_currentItemBatch != null)
			{
				_currentItemBatch.AddNewProductItems(videoIndex, imageArray);
			}
			else if (_currentBatch != null)
			{
				_currentBatch.AddNewProducts(videoIndex, imageArray, _allowProductInShoppingCart);
			}
			else
			{
				AddImageSources(_selectedIndex, imageArray);
			}
			// release the video file lock and set orientation back to the original stream
			if (_videoSource != null)
			{
				// The orientation is reset to Normal before Close, so the source reverts to the
				// original stream when it is released.
				_videoSource.Orientation = Orientation.Normal;
			}
            if (_videoSource != null)
			{
				_videoSource.Close();
			}
		}

		// Finish the action 
		base.HandleAction();
	}
	
	/// <summary>
	/// Called when the controller is requested to handle the previous
	/// </summary>
        public override void HandlePrevious()
        {
		// release the video file lock and set orientation back to the original stream
		if (_videoSource != null)
		{
			_videoSource.Orientation = Orientation.Normal;
		}
    		if (_videoSource != null)
		{
			_videoSource.Close();
		}

        	// Going back discards the extracted frames by disposing each temporary source, because
        	// nothing has been added to any collection.
        	if (_extractedFramesHT != null)
		{
			foreach (string key in _extractedFramesHT.Keys)
			{
				(((ITemporaryFileImageSource)_extractedFramesHT[key])).Dispose();
			}
		}

		// Finish the action
		base.HandlePrevious();
        }

	/// <summary>
	/// Called when the controller is requested to handle the startOver
	/// </summary>
	/// <returns></returns>
        public override bool HandleStartOver()
	{

		// release the video file lock and set orientation back to the original stream
		if (_videoSource != null)
		{
			_videoSource.Orientation = Orientation.Normal;
		}
		if (_videoSource != null)
		{
			_videoSource.Close();
		}
		// Start over disposes the extracted frames just as going back does.
		if (_extractedFramesHT != null)
		{
			foreach (string key in _extractedFramesHT.Keys)
			{
				(((ITemporaryFileImageSource)_extractedFramesHT[key])).Dispose();
			}
		}
		return base.HandleStartOver();
	}

	/// <summary>
	/// Resets all per-visit state, then chooses the video. A batch context wins over an item-batch
	/// context, which wins over a single selected image; both batch kinds use product 0. If none is
	/// present, the error is logged and later frame calls have no source.
	/// </summary>
	public virtual void EnteringForm()
	{
		// get the number of frames from the video DLL
		_clipboardNumFrames = 0;
		_clipboardCurrentFrame = 0;
		_clipboardCurrentViewer = 0;
		_extractedFramesHT = new Hashtable();
		_extractedFramesAL = new ArrayList();
		_orientation = Orientation.Normal;
		_videoSource = null;
		_currentBatch = null;
		_currentItemBatch = null;
		_imagesExtracted = false;

		if (State.Contains("context-batch-info"))
		{
			// this is a batch file
			_currentBatch = State["context-batch-info"] as BatchInformation;
			_videoFullFileName = _currentBatch.GetProductFilename(0);
			_videoSource = _currentBatch.GetVideoSource(0);
		}
		else if (State.Contains("context-itembatch-info"))
		{
			// this is a batch editor selection
			_currentItemBatch = State["context-itembatch-info"] as ItemBatchInformation;
			_videoFullFileName = _currentItemBatch.GetProductFilename(0);
			_videoSource = _currentItemBatch.GetVideoSource(0);
		}
		else if (State.Contains("context-image-selected"))
		{
			// this is an IPR video selecction
			IInputSource collectedImage = State["context-image-selected"] as IInputSource;
			_videoSource = collectedImage.Source as IVideoSource;
			collectedImage = State["context-image-selected"] as IInputSource;
			_videoFullFileName = collectedImage.Source.OriginalFileName;
		}
		else
		{
			_logger.LogErr("FromVideoExtraction::EnteringForm - entered without batch or image source information");
		}

		// The key's presence alone, not its value, clears the flag.
		if (State.Contains("DontAllowProductInShoppingCart"))
		{
			_allowProductInShoppingCart = false;
		}

		// _selectedIndex is only assigned when this key exists; otherwise it keeps its prior
		// value.
		if (State.Contains("context-image-index"))
		{
			// The index of the image that is selected, we preserve the index here if someone wants to use it later
			_selectedIndex = (int)State["context-image-index"];
		}

		_videoFileName = GetDisplayFilename(_videoFullFileName);

		try
		{
			if (_videoSource != null)
			{
				// The video opens on frame 1, with elapsed time taken at index 0. Open failures
				// are logged and not rethrown, so the cached values keep their earlier contents.
				_videoSource.Open();
				_lastRequestedFrame = 1;
				_currentFrame = 1;
				_durationTime = _videoSource.Duration;
				_elapsedTime = _videoSource.ElapsedTime(_currentFrame - 1);
				_numberOfFrames = _videoSource.NumberOfFrames;
				_framesPerSecond = _videoSource.FrameRate;
				if (_videoSource.Orientation.HasValue)
				{
					_orientation = _videoSource.Orientation.Value;
				}
			}
		}
		catch (Exception exception)
		{
			_logger.LogErr("Exception occurred in VideoSource for: " + _videoFullFileName + ", frame number: " + _currentFrame + ", exception: " + exception.ToString());
		}
	}


	private string GetDisplayFilename(string filename)
	{
		string r = Path.GetFileNameWithoutExtension(filename);
		return r;
	}
	
	/// <summary>
	/// Builds a hashtable key from a six-digit, zero-padded frame number plus "R0" to "R3" for the
	/// current Rotate value. For example, frame 42 at Rotate90CW gives "000042R1". Because rotation
	/// is part of the key, the same frame in two orientations is stored twice.
	/// </summary>
	private string CreateHTFrameKey(int frame)
	{
		// pad the file name with leading zeros, needed for sorting
		string s = frame.ToString();
		int len = s.Length;
		// For frame numbers with six or more digits, the loop runs zero times.
		for (int i = 0; i < 6 - len; i++)
		{
			s = "0" + s;
		}
			
		// append original rotation as a part of the key
		switch (Rotate)
		{
			case Orientation.Normal:
				s = s + "R0";
			break;
			case Orientation.Rotate90CW:
				s = s + "R1";
			break;
			case Orientation.Rotate180CW:
				s = s + "R2";
			break;
			case Orientation.Rotate270CW:
				s = s + "R3";
			break;
		}
			
		return s;
	}

	/// <summary>
	/// Returns the position of the current video among the collection's IPR or file video sources
	/// by matching Identifier, or 0 if no source matches. The filter is set before GetSources so
	/// positions count only those source types.
	/// </summary>
	public int FindIndexOfVideoSourceInCollection()
	{
		int indx = 0;

        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
		Hashtable sessionData = (Hashtable)session.GetBusinessObject("session-state");
		string collectionName = (string)sessionData["current-input-source-collection"];
		string appName = State["application-name"].ToString();
        MIKE mike = session.GetBusinessObject("mike") as MIKE;
		mike.InputTypesFilter = InputSourceFilter.IPRorFileVideo;
		IInputSource[] sourceArray = mike.GetSources(collectionName);
		for (int x = 0; x < sourceArray.Length; x++)
		{
			if (sourceArray[x].Source.Identifier == _videoSource.Identifier)
			{
				indx = x;
				break;
			}
		}
		return indx;
	}

	/// <summary>
	/// Adds the extracted sources right after position index in the current collection, one source
	/// per call through a reused one-element array. If index is the last position, the sources are
	/// appended in order; otherwise each is inserted at index + 1.
	/// </summary>
	public void AddImageSources(int index, ISource[] sourceArray)
	{
		ISource[] singleArray = new ISource[1];

        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
		Hashtable sessionData = (Hashtable)session.GetBusinessObject("session-state");
		string collectionName = (string)sessionData["current-input-source-collection"];
		string appName = State["application-name"].ToString();
		MIKE mike = session.GetBusinessObject("mike") as MIKE;
		mike.InputTypesFilter = InputSourceFilter.IPRorFileVideo;
		int cnt = mike.GetSources(collectionName).Length;
		bool lastIndex = false;
		// cnt counts only IPR or file video sources because of the filter set just above.
		if ((index + 1) == cnt)
		{
			lastIndex = true;
		}
		if (lastIndex == true)
		{
			// the image was extracted from the last image, just go to the end of the collection
			for (int x = 0; x < sourceArray.Length; x++)
			{
               singleArray[0] = sourceArray[x];
               mike.AddSources(singleArray, collectionName, appName);
			}
		}
		else
		{
			// we have to place the image after the current one - the collection doesn't have a insert now
			for (int x = sourceArray.Length - 1; x >= 0; x--)
			{
             singleArray[0] = sourceArray[x];
             mike.InsertInputSources(index + 1, singleArray, collectionName, appName);
			}
		}
	}

	/// <summary>
	/// Fetches exactly the requested 1-based frame and refreshes the elapsed time for it. It
	/// returns null after logging if the source returns nothing or throws.
	/// </summary>
	public Image GetFrameImage(int frame)
	{
		_lastRequestedFrame = frame;
		_currentFrame = frame;
		Image retImage = null;
		try
		{
			retImage = _videoSource.GetFrameImage(frame - 1);
			if (retImage == null)
			{
				_logger.LogErr("GetFrameImage returned null for: " + _videoFullFileName + ", frame number: " + frame);
			}
			_elapsedTime = _videoSource.ElapsedTime(_currentFrame - 1);
		}
		catch (Exception exception)
		{
			_logger.LogErr("Exception occurred in GetFrameImage for: " + _videoFullFileName + ", frame number: " + frame + ", exception: " + exception.ToString());
		}
		return retImage;
	}

	public Image GetQuickFrameImage(int frame)
	{
		_lastRequestedFrame = frame;
		_currentFrame = frame;
		Image retImage = null;
		try
		{
			// The source reports, through out, the 0-based frame it actually decoded; the +1 below
			// turns that back into this class's 1-based numbering.
			retImage = _videoSource.GetQuickFrameImage(frame - 1, out _currentFrame);
			if (retImage == null)
			{
				_logger.LogErr("GetFrameImage returned null for: " + _videoFullFileName + ", frame number: " + frame);
			}
			else
			{
				_currentFrame++;
			}
			_elapsedTime = _videoSource.ElapsedTime(_currentFrame - 1);
		}
		catch (Exception exception)
		{
			_logger.LogErr("Exception occurred in GetFrameImage for: " + _videoFullFileName + ", frame number: " + frame + ", exception: " + exception.ToString());
		}
		return retImage;
	}
	
	/// <summary>
	/// Like GetQuickFrameImage, but it seeks to an I-frame in the given direction and records the
	/// frame actually reached.
	/// </summary>
	public Image GetIFrameImage(int frame, Velneto.RetailPlatform.Imaging.ImageObjects.iFrameDirection direction)
	{
		_lastRequestedFrame = frame;
		_currentFrame = frame;
		Image retImage = null;
		try
		{
			retImage = _videoSource.GetIFrameImage(frame - 1, direction, out _currentFrame);
			if (retImage == null)
			{
				_logger.LogErr("GetFrameImage returned null for: " + _videoFullFileName + ", frame number: " + frame);
			}
			else
			{
			_currentFrame++;
			}
			_elapsedTime = _videoSource.ElapsedTime(_currentFrame - 1);
		}
		catch (Exception exception)
		{
			_logger.LogErr("Exception occurred in GetFrameImage for: " + _videoFullFileName + ", frame number: " + frame + ", exception: " + exception.ToString());
		}
		return retImage;
	}
	
	/// <summary>
	/// Reuses a frame already extracted with the same key; otherwise it extracts one at the 0-based
	/// index. Either way the key is appended to the clipboard list, and both clipboard counters are
	/// set to the list length, so the newest entry becomes current. It returns false on a null
	/// extraction or an exception.
	/// </summary>
	public bool ExtractFrame(int frame)
	{
		_logger.LogInfo("ExtractFrame called, file: " + _videoFullFileName + ", frame number: " + frame);
		bool success = true;
		_frameFileImageSource = null;
		_lastRequestedFrame = frame;
		_currentFrame = frame;

		try
		{
			string key = CreateHTFrameKey(frame);
			_frameFileImageSource = (ITemporaryFileImageSource)_extractedFramesHT[key];
		
			if (_frameFileImageSource == null)
			{
				_frameFileImageSource = _videoSource.ExtractFrame(_currentFrame - 1);

				if (_frameFileImageSource != null)
				{
					// add to hashtable
					_extractedFramesHT[key] = _frameFileImageSource;
					_imagesExtracted = true;
				}
				else
				{
					_logger.LogErr("ExtractFrame returned null for %s , frame number %d.", _videoFullFileName, frame);
					success = false;
				}
			}
			
			// add to the array list
			_extractedFramesAL.Add(key);
		
			// update member variables
			_clipboardNumFrames = _extractedFramesAL.Count;
			_clipboardCurrentFrame = _extractedFramesAL.Count;
		}
		catch (Exception exception)
		{
			success = false;
			_logger.LogErr("Exception occurred in ExtractFrame for %s, frame number %d : " + exception.ToString(), _videoFullFileName, frame);
		}		
		return success;
	}

	public virtual string FrameFileName(int frame)
	{
        string key = this.CreateHTFrameKey(frame);
		// Returns the extracted frame's temporary file name without directory or extension, using
		// the current rotation in the key.
		string r = GetDisplayFilename(((ITemporaryFileImageSource)_extractedFramesHT[key]).OriginalFileName);
		return r;
	}

	public virtual string FullFrameFileName(int frame)
	{
		string key = CreateHTFrameKey(frame);
		return((ITemporaryFileImageSource)_extractedFramesHT[key]).OriginalFileName;
	}

	// return the image source for the specified frame
	public virtual ITemporaryFileImageSource FrameImageSource(int frame)
	{
		ITemporaryFileImageSource retITFIS = null;
		try
		{
			string key = CreateHTFrameKey(frame);
			retITFIS = (ITemporaryFileImageSource)_extractedFramesHT[key];
		}
		catch (Exception)
		{
			//not expected. Just return null
		}
		return retITFIS;
	}

	/// <summary>
	/// Takes a full key as stored in the clipboard list, such as one returned by
	/// ClipboardFrameNumber.
	/// </summary>
	public virtual ITemporaryFileImageSource FrameImageSource(string frame)
	{
		ITemporaryFileImageSource retITFIS = null;
		try
		{
			retITFIS = (ITemporaryFileImageSource)_extractedFramesHT[frame];
		}
		catch (Exception)
		{
			//not expected. Just return null
		}
		return retITFIS;
	}
	// properties

	/// <summary>Get the Name of the selected video file</summary>		
	public virtual string VideoFileName
	{
		get
		{
			return _videoFileName;
		}
	}

	public virtual int FrameNumber
	{
		get
		{
			return _currentFrame;
		}
	}

    public virtual int LastRequestedFrameNumber
    {
        get
        {
            return (_lastRequestedFrame);
        }
    }

	// The number of frames in the video
	public virtual int TotalFrames
	{
		get
		{
			return _numberOfFrames;
		}
	}
	public virtual string DurationTime
	{
		get
		{
			// Formats the time as hh:mm:ss from the TimeSpan components. For example, 75 seconds
			// gives "00:01:15". Whole days are not shown.
			return string.Format("{0:00}:{1:00}:{2:00}", _durationTime.Hours, _durationTime.Minutes, _durationTime.Seconds);
		}
	}
	public virtual string ElapsedTime
	{
		get
		{
			return string.Format("{0:00}:{1:00}:{2:00}", _elapsedTime.Hours, _elapsedTime.Minutes, _elapsedTime.Seconds);
		}
	}
	// The number of extracted frames
	public virtual int NumExtractedFrames
	{
		// Counts distinct extracted frames, while ClipboardNumFrames also counts repeat
		// extractions.
		get { return _extractedFramesHT.Count; }
	}

	public virtual int FramesPerSecond
	{
		get
		{
			// The rate is rounded down, so 29.97 frames per second reports as 29.
			return (int)Math.Floor(_framesPerSecond);
		}
	}

	public virtual int ClipboardCurrentFrame
	{
		get
		{
			return _clipboardCurrentFrame;
		}
		set
		{
			_clipboardCurrentFrame = value;
		}
	}

	public virtual int ClipboardNumFrames
	{
		get
		{
			return _clipboardNumFrames;
		}
	}

	public virtual string ClipboardFrameNumber(int index)
	{
		// index is 1-based into the clipboard list; anything outside 1 to the list's count returns
		// an empty string.
		if (index > 0 && index <= _extractedFramesAL.Count)
		{
			return (string)_extractedFramesAL[index - 1];
		}
		return("");
	}

	public virtual int ClipboardCurrentViewer
	{
		get
		{
			return _clipboardCurrentViewer;
		}
		set
		{
			// Any value at or above the viewer count is replaced with 2.
			if (value >= _clipboardNumViewers)
			{
				_clipboardCurrentViewer = 2;
			}
			else
			{
				_clipboardCurrentViewer = value;
			}
		}
	}

	public virtual int ClipboardNumViewers
	{
		get
		{
			return _clipboardNumViewers;
		}
		set
		{
			_clipboardNumViewers = value;
		}
	}

	public virtual Orientation Rotate
	{
		get
		{
			return _orientation;
		}
		set
		{
			// Setting the rotation also rotates the video source, and it changes the keys that
			// CreateHTFrameKey produces from then on.
			_orientation = value;
			_videoSource.Orientation = value;
		}
	}

	public virtual bool ImagesExtracted
	{
		get
		{
			return _imagesExtracted;
		}
	}
}
} // namespace
