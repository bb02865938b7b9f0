/*
 * Runs a sliding-tile puzzle and supplies the pictures shown on it. The board is a square grid of
 * PuzzlePiece cells in which null cells are the gap. Cells map to a row-major index through
 * GetCoordinates, and the puzzle counts as solved when the pieces read back in ascending
 * StartingLocation order. ResetBoard must be called before any other board member, because it sets
 * the dimension and creates the grid. Pictures come from the first file capture device that has
 * sources: its sources are shuffled, filtered to file image sources and then used up one per
 * picture. Refills run on the thread pool under _lockDevice, and the Image getter queues the next
 * one after each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.Preview
{
    public class FormReorderImageController : FormReorderImage.IController
    {
        #region Field Membbers

        /// <summary>
        /// Indexed [row, col]; a null cell is the empty slot.
        /// </summary>
        private PuzzlePiece[,] _board;
        /// <summary>
        /// Side length of the square board, set by ResetBoard.
        /// </summary>
        private int _dimension = -1;
        private List<ISource> _sources;
        private System.Drawing.Bitmap _image;
        /// <summary>
        /// Signalled by the device manager event handler when device initialization completes;
        /// GetDeviceNames blocks on it.
        /// </summary>
        private AutoResetEvent _waitDeviceEvent = new AutoResetEvent(false);
        /// <summary>
        /// Serializes GetDeviceSources so that background and synchronous refills do not touch
        /// _sources and _image at the same time.
        /// </summary>
        private Object _lockDevice = new Object();
        private RetailPlatform.Logging.ILoggingHelper _log;
        #endregion

        #region Private Properties
        private RetailPlatform.Logging.ILoggingHelper Log
        {
            get
            {
                if (null == _log)
                {
                    _log = new RetailPlatform.Logging.LoggingHelper(@"FormReorderImageController");
                }
                return _log;
            }
        }
        #endregion

        #region Public Properties
        private PuzzlePiece this[int index]
        {
            get
            {
                int row, col;
                GetCoordinates(index, out row, out col);
                return _board[row, col];
            }
        }

        private PuzzlePiece this[int row, int col]
        {
            get
            {
                return _board[row, col];
            }
        }
        #endregion

        #region Constructor
        public FormReorderImageController()
        {
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Steps one cell forward in row-major order, wrapping at the end of a row and at the end
        /// of the board. With dimension 3, (0,-1) gives (0,0), (0,2) gives (1,0) and (2,2) wraps to
        /// (0,0).
        /// </summary>
        private void GetNextCoordinates(int currentRow, int currentCol, out int nextRow, out int nextCol)
        {
            nextRow = currentRow;
            nextCol = (currentCol + 1);
            if (_dimension <= nextCol)
            {
                nextCol = 0;
                nextRow += 1;
            }
            if (_dimension <= nextRow)
            {
                nextRow = 0;
            }
        }
        
        /// <summary>
        /// Converts a row-major index to a cell; with dimension 3, index 5 gives row 1 and col 2.
        /// </summary>
        private void GetCoordinates(int index, out int row, out int col)
        {
            //calculate row
            row = (int)((float)index / (float)_dimension);

            //calculate col
            col = (index - (row * _dimension));
        }

        private string[] GetDeviceNames()
        {
            string[] devices = DeviceManager.Instance.DeviceNames;
            // When no devices are known yet, it starts device initialization and blocks until the
            // InitializationComplete event arrives, with no timeout, then reads the names again.
            if (null == devices
                || 1 > devices.Length)
            {
                DeviceManager.Instance.DeviceManagerEvent += new DeviceManagerEventHandler(Instance_DeviceManagerEvent);
                DeviceManager.Instance.InitDevices();
                _waitDeviceEvent.WaitOne();
                DeviceManager.Instance.DeviceManagerEvent -= new DeviceManagerEventHandler(Instance_DeviceManagerEvent);
                devices = DeviceManager.Instance.DeviceNames;
            }

            // Swaps the CD reader with the last entry so that it is tried last; for example, [CD,
            // A, B] becomes [B, A, CD].
            int cdIndex = -1;
            for (int i = 0; i < devices.Length; i++)
            {
                if ("CDROMREADERDEVICE" == devices[i])
                {
                    cdIndex = i;
                    string other = devices[devices.Length - 1];
                    devices[cdIndex] = other;
                    devices[devices.Length - 1] = "CDROMREADERDEVICE";
                    break;
                }
            }

            return devices;
        }

        /// <summary>
        /// Returns the sources of the first file capture device that has at least one. The result
        /// is null if no file capture device exists, and an empty list if the last file capture
        /// device checked had no sources.
        /// </summary>
        private List<ISource> GetSourcesFromDevice()
        {
            List<ISource> sources = null;

            string[] devices = GetDeviceNames();
            IDevice dev = null;

            foreach (string device in devices)
            {
                dev = DeviceManager.Instance.GetDevice(device);
                if (null != dev
                    && dev is Velneto.RetailPlatform.Device.IFileCaptureDevice)
                {
                    sources = new List<ISource>();

                    for (int i = 0; i < ((Velneto.RetailPlatform.Device.IFileCaptureDevice)dev).NumberOfSources; ++i)
                    {
                        sources.Add(((Velneto.RetailPlatform.Device.IFileCaptureDevice)dev).GetSource(i));
                    }

                    if (null != sources
                        && 1 <= sources.Count)
                    {
                        break;
                    }
                }
            }

            return sources;
        }

        /// <summary>
        /// Refills _sources in random order by drawing without replacement and keeps only file
        /// image sources. The list passed in is emptied as a side effect. A null list leaves
        /// _sources empty.
        /// </summary>
        private void UpdateCurrentSources(List<ISource> sources)
        {
            if (null == _sources)
            {
                _sources = new List<ISource>();
            }
            _sources.Clear();
            if (null == sources)
            {
                return;
            }

            Random rand = new Random(DateTime.Now.Millisecond);
            ISource aSource = null;
            int index;
            int total = sources.Count;
            for (int i = 0; i < total; i++)
            {
                //Randomize
                index = rand.Next(sources.Count);
                aSource = sources[index];
                if (aSource is IFileImageSource)
                {
                    _sources.Add(sources[index]);
                }
                sources.RemoveAt(index);
            }
            
        }

        /// <summary>
        /// Takes the next source off the front of _sources and loads it as the current bitmap. The
        /// file name is tried as OriginalFileName, then CopiedFileName, then, for IPRImageSource,
        /// the OriginalFileName after a forced high-res download. It returns false when no sources
        /// are left or the popped source yields no name; such a source is still removed.
        /// </summary>
        private bool UpdateCurrentImage()
        {
            if (null != _sources
                && 0 < _sources.Count)
            {
                Log.LogInfo("UpdateCurrentImage - still have image sources available, returning the first one.");
                //We still have a valid image source available to access
                ISource aSource = _sources[0];
                _sources.RemoveAt(0);

                //Get a file name to create a bitmap.
                string fileName = aSource.OriginalFileName;
                if (String.IsNullOrEmpty(fileName))
                {
                    fileName = aSource.CopiedFileName;
                }
                if (String.IsNullOrEmpty(fileName)
                    && aSource is IPRImageSource)
                {
                    ((IPRImageSource)aSource).ForceHighResDownload();
                    fileName = aSource.OriginalFileName;
                }
                if (!String.IsNullOrEmpty(fileName))
                {
                    Log.LogInfo("UpdateCurrentImage - creating Bitmap from file '{0};.", fileName);
                    _image =new System.Drawing.Bitmap(fileName);
                    return true;
                }
            }
            Log.LogInfo("UpdateCurrentImage - failed to get a file name for this source.");
            return false;
        }

        /// <summary>
        /// Tries the next cached source first; only when that fails does it query the device again
        /// and try once more with the new list. The parameter exists only to match WaitCallback.
        /// </summary>
        private void GetDeviceSources(Object notUsed)
        {
            //Get the next source; if not source, get a new list.
            bool lockTaken = false;

            try
            {
                Monitor.Enter(_lockDevice, ref lockTaken);
                if (!UpdateCurrentImage())
                {
                    List<ISource> sources = GetSourcesFromDevice();
                    UpdateCurrentSources(sources);
                    UpdateCurrentImage();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_lockDevice);
                }
            }
        }

        private void BeginGetDeviceSources()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(GetDeviceSources));
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Only InitializationComplete releases the thread waiting in GetDeviceNames; other event
        /// types are ignored.
        /// </summary>
        void Instance_DeviceManagerEvent(object sender, DeviceManagerEventArgs e)
        {
            if (DeviceManagerEventArgs.DeviceManagerEventType.InitializationComplete == e.EventType)
            {
                _waitDeviceEvent.Set();
            }
        }
        #endregion

        #region Public Methods
        public void EnteringForm()
        {
            BeginGetDeviceSources();
        }

        public int Count
        {
            get
            {
                return _dimension * _dimension;
            }
        }

        public bool IsSolved
        {
            get
            {
                // Scans cells in row-major order, skipping gaps, and fails as soon as a piece's
                // StartingLocation is not greater than the last value seen. Each gap raises that
                // value by one. For example, with dimension 3 and pieces 0 to 7 in order followed
                // by a gap, it returns true; swapping pieces 0 and 1 fails at cell 1 because 0 is
                // not greater than 1.
                int count = -1;
                int row = -1;
                int col = -1;
                //Get each piece one at a time.
                //When returning false, we are done checking
                for (int i = 0; i < (_dimension * _dimension); ++i)
                {
                    GetCoordinates(i, out row, out col);
                    if (null == _board[row, col])
                    {
                        ++count;
                    }
                    else
                    {
                        if (_board[row, col].StartingLocation <= count)
                        {
                            return false;
                        }
                        count = _board[row, col].StartingLocation;
                    }
                }

                return true;
            }
        }

        public System.Drawing.Bitmap Image
        {
            get
            {
                //this will set the first bitmap to show.
                if (null == _image)
                {
                    // The first read loads a picture synchronously so that the caller never gets
                    // null while a source can be read.
                    GetDeviceSources(null);
                }

                // The picture is captured before the background refill is queued, because that
                // refill may replace _image.
                System.Drawing.Bitmap picture = _image;

                //saerch for next image to show
                BeginGetDeviceSources();
                return picture;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new dimension by dimension board holding pieces in solved order, where the
        /// piece at row-major index i has StartingLocation i. One index, drawn from 0 to 7, is left
        /// empty as the gap.
        /// </summary>
        public void ResetBoard(int dimension)
        {
            _dimension = dimension;
            //initialize array with proper dimensions
            _board = new PuzzlePiece[_dimension, _dimension];

            Random rand = new Random(DateTime.Now.Millisecond);
            int emptySpot = rand.Next(0, 8);

            int row = 0;
            // Starting at col -1 makes the first GetNextCoordinates call land on (0,0).
            int col = -1;
            //create all pieces except for one
            for (int i = 0; i < (_dimension * _dimension); ++i)
            {
                GetNextCoordinates(row, col, out row, out col);
                if (i != emptySpot)
                {
                    _board[row, col] = new PuzzlePiece(i);
                }
            }
        }

        /// <summary>
        /// Moves every cell, the gap included, to a distinct random index by drawing without
        /// replacement. The result is a permutation of the old board with the same pieces and gap
        /// count.
        /// </summary>
        public void RandomizeBoard()
        {
            List<int> indexes = new List<int>();
            for (int i = 0; i < (_dimension * _dimension); ++i)
            {
                indexes.Add(i);
            }
            int count = indexes.Count;
            
            Random rand = new Random(DateTime.Now.Millisecond);
            int index = 0;
            int col = -1;
            int row = -1;
            //create temporary array
            PuzzlePiece[,] hold = new PuzzlePiece[_dimension, _dimension];
            PuzzlePiece currentPiece;
            for (int i = 0; i < count; ++i)
            {
                GetCoordinates(i, out row, out col);
                currentPiece = _board[row, col];

                //choose a random spot
                index = rand.Next(indexes.Count);
                int indexValue = indexes[index];
                indexes.RemoveAt(index);

                GetCoordinates(indexValue, out row, out col);
                hold[row, col] = currentPiece;
            }
            _board = hold;
        }


        public PuzzlePiece GetPuzzlePiece(int index)
        {
            return this[index];
        }

        public PuzzlePiece GetPuzzlePiece(int row, int col)
        {
            return this[row, col];
        }

        /// <summary>
        /// Slides the piece at (row, col) into the first empty neighbour, checked in the order
        /// north, east, south, west. It returns false if the cell is empty, with the out values
        /// equal to the input, or if no neighbour is empty, with the out values left at the west
        /// candidate.
        /// </summary>
        public bool MovePiece(int row, int col, out int newRow, out int newCol)
        {
            newCol = col;
            newRow = row;
            if (null == _board[row, col])
            {
                return false;
            }

            //I need to decided which direction I can move
            //order of priority is northern, eastern, southern, western
            //northern first
            newCol = col;
            newRow = (row - 1);
            bool canMove = false;
            if (0 <= newCol && newCol < _dimension
                && 0 <= newRow && newRow < _dimension)
            {
                canMove = (null == _board[newRow, newCol]);
            }

            //try easterner!
            if (!canMove)
            {
                newCol = (col + 1);
                newRow = row;
                if (0 <= newCol && newCol < _dimension
                    && 0 <= newRow && newRow < _dimension)
                {
                    canMove = (null == _board[newRow, newCol]);
                }
            }

            //Use the force, the south side
            if (!canMove)
            {
                newCol = col;
                newRow = (row + 1);
                if (0 <= newCol && newCol < _dimension
                    && 0 <= newRow && newRow < _dimension)
                {
                    canMove = (null == _board[newRow, newCol]);
                }
            }

            if (!canMove)
            {
                newCol = (col - 1);
                newRow = row;
                if (0 <= newCol && newCol < _dimension
                    && 0 <= newRow && newRow < _dimension)
                {
                    canMove = (null == _board[newRow, newCol]);
                }
            }

            if (canMove)
            {
                //move the piece
                _board[newRow, newCol] = _board[row, col];
                _board[row, col] = null;
            }

            return canMove;
        }
    }

    /// <summary>
    /// StartingLocation is the row-major index the piece holds on a solved board; IsSolved orders
    /// pieces by it.
    /// </summary>
    public class PuzzlePiece
    {
        public PuzzlePiece(int startingLocation)
        {
            StartingLocation = startingLocation;
        }

        public int StartingLocation
        {
            get;
            private set;
        }

        /// <summary>
        /// Free slot for the caller; nothing here reads it.
        /// </summary>
        public Object Data
        {
            get;
            set;
        }
    }
}
