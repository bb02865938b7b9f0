/*
 * Runs a 3x3 sliding-picture puzzle. NewGame crops the controller's image to a board-sized square,
 * cuts it into tiles and gives each non-null puzzle piece a flat button showing its tile. Once the
 * controller has shuffled the board, each button is placed at its row and column with a
 * LocationData tag. A click asks the controller to move that piece; on success the tag gets a
 * start and target position, and a 30 ms timer steps the button through GetNextMovingLocation
 * until it lands, with _isButtonMoving blocking other clicks meanwhile. OnSizeChanged recentres
 * the board and its buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
    public partial class FormReorderImage : Form
    {
        /// <summary>
        /// Button Tag payload. FinalLocation, FinalRow and FinalCol hold where the button rests or
        /// is heading. StartLocation is set only for a move and is otherwise left at its default.
        /// </summary>
        private class LocationData
        {
            public Point StartLocation { get; set; }
            public Point FinalLocation { get; set; }

            public int FinalRow { get; set; }
            public int FinalCol { get; set; }
        }
        /// <summary>
        /// A 510 px board split 3 ways gives 170 px cells.
        /// </summary>
        const int _BOARD_WIDTH_PIXELS = 510;
        const int _BOARD_DIMENSIONS = 3;

        const int _MOVEMENT_CONSTANT_DISTANCE_PIXELS = 60;
        const int _START_MOVEMENT_PIXELS = 6;

        public FormReorderImage()
        {
            InitializeComponent();

            // Joining the current thread with a timeout just blocks the UI thread for about 100 ms
            // before the first game is built.
            System.Threading.Thread.CurrentThread.Join(100);

            NewGame();
        }

        /// <summary>
        /// Created lazily on first access, which happens inside NewGame during construction.
        /// </summary>
        IController _myController;
        IController MyController
        {
            get
            {
                if (_myController == null)
                {
                    _myController = new FormReorderImageController();
                  
                }

                return _myController;
            }
        }

        /// <summary>
        /// A quarter of a cell, truncated: 510 / 3 / 4 = 42.5, giving 42 px.
        /// </summary>
        int MovementAccelerationDistance
        {
            get
            {
                float cellwidth = _board.Width / (float)_BOARD_DIMENSIONS;
                return (int)(cellwidth / 4.0f);
            }
        }
        int MovementConstantDistance
        {
            get
            {
                return _MOVEMENT_CONSTANT_DISTANCE_PIXELS;
            }
        }

        /// <summary>
        /// Returns board-relative pixels. For example, row 1, col 2 gives (340, 170).
        /// </summary>
        private Point GetLocation(int row, int col)
        {
            float cellwidth = _board.Width / (float)_BOARD_DIMENSIONS;
            int x = (int)(col * cellwidth);
            int y = (int)(row * cellwidth);
            return new Point(x, y);            
        }

        /// <summary>
        /// Moves along one axis only: vertical when the start and final Y differ, otherwise
        /// horizontal. Near the start, the step is twice the distance already covered, with 6 px as
        /// the first step. Near the end, the step is half the remaining distance. In between, the
        /// step is 60 px. Tracing one 170 px move: 0, 6, 18, 54, 114, 142, 156, 163, 167, 169, 170.
        /// A half step never passes the target, so the move lands exactly, and the tick handler
        /// relies on that to stop.
        /// </summary>
        private Point GetNextMovingLocation(Point startLocation, Point finalLocation, Point currentLocation)
        {
            int quarterLength = (int)(_board.Width / (float)_BOARD_DIMENSIONS / 4.0f);

            int yDistance = -1;
            int xDistance = -1;

            if (startLocation.Y != finalLocation.Y)
            {
                xDistance = 0;

                int startDistance = Math.Abs(startLocation.Y - currentLocation.Y);
                int endDistance = Math.Abs(finalLocation.Y - currentLocation.Y);

                if ( startDistance < quarterLength && startDistance < _MOVEMENT_CONSTANT_DISTANCE_PIXELS)
                {
                    yDistance = Math.Abs(startDistance * 2);
                    if (yDistance == 0)
                    {
                        yDistance = _START_MOVEMENT_PIXELS;
                    }
                }
                else if (endDistance <= quarterLength || endDistance < _MOVEMENT_CONSTANT_DISTANCE_PIXELS)
                {
                    float increment = (endDistance / 2.0f);
                    // Banker's rounding turns 0.5 into 0 and 3.5 into 4, so the 1 px minimum below
                    // keeps a 1 px remainder from stalling.
                    yDistance = (int)Math.Round(increment, MidpointRounding.ToEven);
                    if (yDistance == 0)
                    {
                        yDistance = 1;
                    }
                }
                else
                {
                    yDistance = _MOVEMENT_CONSTANT_DISTANCE_PIXELS;
                }

                // The sign comes from the direction from start to final, not from the current
                // position.
                yDistance = (finalLocation.Y < startLocation.Y) ? (yDistance * -1) : yDistance;
            }
            else
            {
                yDistance = 0;

                int startDistance = Math.Abs(startLocation.X - currentLocation.X);
                int endDistance = Math.Abs(finalLocation.X - currentLocation.X);

                if (startDistance < quarterLength && startDistance < _MOVEMENT_CONSTANT_DISTANCE_PIXELS)
                {
                    xDistance = Math.Abs(startDistance * 2);
                    if (xDistance == 0)
                    {
                        xDistance = _START_MOVEMENT_PIXELS;
                    }
                }
                else if (endDistance <= quarterLength || endDistance < _MOVEMENT_CONSTANT_DISTANCE_PIXELS)
                {
                    float increment = (endDistance / 2.0f);
                    xDistance = (int)Math.Round(increment, MidpointRounding.ToEven);
                    if (xDistance == 0)
                    {
                        xDistance = 1;
                    }
                }
                else
                {
                    xDistance = _MOVEMENT_CONSTANT_DISTANCE_PIXELS;
                }

                xDistance = (finalLocation.X < startLocation.X) ? (xDistance * -1) : xDistance;
            }

            Point result = new Point(currentLocation.X + xDistance, currentLocation.Y + yDistance);
            // Writes to a label that is hidden in the designer.
            _position.Text = string.Format("Previous:{0}x{1} Current{2}x{3}", currentLocation.X, currentLocation.Y, result.X, result.Y);
            return result;
        }
        /// <summary>
        /// True from a successful move until the timer lands the button. Clicks during that time
        /// are ignored because only one timer and one moving button are tracked.
        /// </summary>
        bool _isButtonMoving = false;
        private void b_Click(object sender, EventArgs e)
        {
            if (_isButtonMoving)
            {
                return;
            }

            Button b = (Button)sender;
            // The tag's Final fields are the button's current resting cell.
            LocationData ld = (LocationData)b.Tag;

            int row = ld.FinalRow;
            int col = ld.FinalCol;

            int newRow;
            int newCol;

            if (MyController.MovePiece(row, col, out newRow, out newCol))
            {
                _isButtonMoving = true;

                LocationData ld2 = new LocationData();
                ld2.StartLocation = ld.FinalLocation;
                ld2.FinalLocation = GetLocation(newRow, newCol);
                ld2.FinalRow = newRow;
                ld2.FinalCol = newCol;

                b.Tag = ld2;
                // The first step is taken at once from the old resting point, so the timer
                // continues from an already-moved location.
                b.Location = GetNextMovingLocation(ld2.StartLocation, ld2.FinalLocation, ld.FinalLocation);

                _buttonMoveTimer = new Timer();
                _buttonMoveTimer.Tick += new EventHandler(_buttonMoveTimer_Tick);
                _buttonMoveTimer.Tag = b;
                _buttonMoveTimer.Interval = 30;
                _buttonMoveTimer.Start();
            }

            // Checked after every click, including clicks the controller rejected.
            if (MyController.IsSolved)
            {
                ShowWinDialog();
            }
        }
        Timer _buttonMoveTimer;
        /// <summary>
        /// Stops and disposes the timer only when the computed step equals the target exactly. The
        /// assignment below still runs, so the button lands on that final position.
        /// </summary>
        void _buttonMoveTimer_Tick(object sender, EventArgs e)
        {
            Button b = (Button)_buttonMoveTimer.Tag;
            LocationData ld = (LocationData)b.Tag;

            var nextLocation = GetNextMovingLocation(ld.StartLocation, ld.FinalLocation, b.Location);

            if (nextLocation == ld.FinalLocation)
            {
                _isButtonMoving = false;
                _buttonMoveTimer.Tick -= new EventHandler(_buttonMoveTimer_Tick);
                _buttonMoveTimer.Stop();
                _buttonMoveTimer.Dispose();
                _buttonMoveTimer = null;
            }

            b.Location = nextLocation;
        }

        private void _newGame_Click(object sender, EventArgs e)
        {
            NewGame();
        }

        private void _testDialog_Click(object sender, EventArgs e)
        {
            ShowWinDialog();
        }
        /// <summary>
        /// Modal to this form. The key strings are passed through as they stand.
        /// </summary>
        private void ShowWinDialog()
        {
            KioskMessageBox kmb = new KioskMessageBox
            {
                ButtonDatabaseKeys = "Dialog.Button.OK",
                LabelDatabaseKeys = "OK",
                MessageText = "You won!" + Environment.NewLine + "How about making something?"
            };

            kmb.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the board from scratch. Each click handler is detached before the controls are
        /// cleared, so removed buttons keep no link to b_Click.
        /// </summary>
        private void NewGame()
        {
            foreach (var item in _board.Controls)
            {
                if (item is Button)
                {
                    ((Button)item).Click -= new EventHandler(b_Click);
                }
            }

            _board.Controls.Clear();
            // This is the full board width, so the crop is 510 px square, not one cell.
            var cellWidth = _board.Width;

            var squareImage = MyController.Image;
            var cropImage = BmpManager.GetSquareCroppedBitmap(cellWidth, squareImage);
            // On a missing image the method returns before ResetBoard, leaving the board empty and
            // the controller's state untouched.
            if (cropImage == null)
            {
                MessageBox.Show("There was a problem getting a picture, try again.");
                return;
            }
            // Tiles come back in row-major order, so the piece at index i gets the tile from row i
            // / 3 and column i % 3 of the unshuffled picture.
            var imageSegments = BmpManager.SectionSquareBitmap(cropImage, _BOARD_DIMENSIONS);

            MyController.ResetBoard(_BOARD_DIMENSIONS);

            PuzzlePiece pp = null;

            for (int i = 0; i < MyController.Count; i++)
            {
                pp = MyController.GetPuzzlePiece(i);

                if (pp != null)
                {
                    Button b = new Button();
                    b.Click += new EventHandler(b_Click);

                    b.BackgroundImageLayout = ImageLayout.Center;

                    var appearance = b.FlatAppearance;
                    appearance.BorderSize = 0;
                    b.FlatStyle = FlatStyle.Flat;
                    b.Image = imageSegments[i];

                    pp.Data = b;
                }

            }

            // Buttons travel with their pieces through the shuffle via PuzzlePiece.Data. Positions
            // are assigned only afterwards, from the shuffled row and column.
            MyController.RandomizeBoard();

            float buttonWidth = _board.Width / (float)_BOARD_DIMENSIONS;

            for (int row = 0; row < _BOARD_DIMENSIONS; row++)
            {
                for (int col = 0; col < _BOARD_DIMENSIONS; col++)
                {
                    // A null piece marks a cell with no button, which is the gap that pieces slide
                    // into.
                    if (MyController.GetPuzzlePiece(row, col) != null)
                    {
                        Button b = (Button)MyController.GetPuzzlePiece(row, col).Data;

                        b.Location = GetLocation(row, col);
                        b.Size = new Size((int)buttonWidth, (int)buttonWidth);
                        LocationData ld = new LocationData();
                        ld.FinalLocation = b.Location;
                        ld.FinalRow = row;
                        ld.FinalCol = col;
                        b.Tag = ld;

                        _board.Controls.Add(b);
                    }
                }
            }
        }

        /// <summary>
        /// Static image helpers used only by NewGame.
        /// </summary>
        private class BmpManager
        {            
            /// <summary>
            /// Takes a centred square of the shorter side and scales it to dimension. For an
            /// 800x600 source, left is 100, top is 0 and the source rectangle is 600x600. The
            /// variables half and wide both end up as the shorter side.
            /// </summary>
            public static Bitmap GetSquareCroppedBitmap(int dimension, Bitmap bmp)
            {
                if (bmp == null)
                {
                    return null;
                }

                var left = bmp.Width < bmp.Height ? 0 : (int)((bmp.Width - bmp.Height) / 2.0f);
                var half = bmp.Width < bmp.Height ? bmp.Width : bmp.Height;

                var top = bmp.Height < bmp.Width ? 0 : (int)((bmp.Height - bmp.Width) / 2.0f);
                var wide = bmp.Height < bmp.Width ? bmp.Height : bmp.Width;

                var result = new Bitmap(dimension, dimension);
                Graphics g = Graphics.FromImage(result);

                g.DrawImage(bmp,
                        new Rectangle(0, 0, dimension, dimension),
                        new Rectangle(left, top, half, wide),
                        GraphicsUnit.Pixel);

                return result;
            }
            
            /// <summary>
            /// Cuts the tiles left to right, top to bottom. With a 510 px source and 3 sections
            /// each tile is 170 px. After the third tile sourceX is 510, and 510 &lt; 680 forces a
            /// wrap to the next row.
            /// </summary>
            public static List<Bitmap> SectionSquareBitmap(Bitmap source, int sections)
            {
                List<Bitmap> imageSegments = new List<Bitmap>();

                // Start off in the upper left hand corner of the source bitmap

                int sourceX = 0;
                int sourceY = 0;

                int destinationWidth = (int)(source.Width / (float)sections);
                int destinationHeight = destinationWidth;

                Graphics g = null;

                // Yields exactly sections squared tiles, and the list index is the tile order
                // NewGame relies on.
                for (int i = 0; i < (sections * sections); i++)
                {
                    Bitmap work = new Bitmap(destinationWidth, destinationHeight);

                    g = Graphics.FromImage(work);

                    g.DrawImage(source,
                        new Rectangle(0, 0, destinationWidth, destinationHeight),
                        new Rectangle(sourceX, sourceY, destinationWidth, destinationHeight),
                        GraphicsUnit.Pixel);

                     imageSegments.Add(work);

                     sourceX += destinationWidth;
                     if (source.Width < sourceX + destinationWidth)
                     {
                         sourceX = 0;
                         sourceY += destinationHeight;
                     }
                }

                return imageSegments;
            }
        }

        /// <summary>
        /// Centres the board horizontally within the form width. Vertically it centres the block
        /// that spans from the board's top to the bottom of _newGame, 591 px with the designer
        /// layout. Every other control is shifted by the board's delta, so its placement relative
        /// to the board stays the same. For example, a 1920x1080 form gives a board position of
        /// (705, 244).
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            int dw = this.Width - _board.Width;
            int cw = (int)(dw / 2.0f);

            int oldx = (int)(_board.Location.X);
            int deltax = cw - oldx;

            // Both ends of this span move by the same deltay, so the span height stays constant
            // across resizes.
            int dh = (int)(this.Height - ((_newGame.Location.Y + _newGame.Size.Height) -_board.Location.Y));
            int ch = (int)(dh / 2.0f);

            int oldy = (int)(_board.Location.Y);
            int deltay = ch - oldy;

            _board.Location = new Point(cw, ch);
            _newGame.Location = new Point(_newGame.Location.X + deltax, _newGame.Location.Y + deltay);
            _cancel.Location = new Point(_cancel.Location.X + deltax, _cancel.Location.Y + deltay);
            _position.Location = new Point(_position.Location.X + deltax, _position.Location.Y + deltay);
            _testDialog.Location = new Point(_testDialog.Location.X + deltax, _testDialog.Location.Y + deltay);

        } 

        private void _cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Contract the form relies on. Count bounds GetPuzzlePiece(index). GetPuzzlePiece(row,
        /// col) returns null for an empty cell. MovePiece returns false when the piece cannot move
        /// and otherwise reports the destination cell through its out parameters.
        /// </summary>
        public interface IController
        {
            int Count { get; }
            bool IsSolved { get; }
            Bitmap Image { get; }

            void EnteringForm();
            void ResetBoard(int dimension);
            void RandomizeBoard();

            PuzzlePiece GetPuzzlePiece(int index);
            PuzzlePiece GetPuzzlePiece(int row, int col);

            bool MovePiece(int row, int col, out int newRow, out int newCol);
        }
    }
}
