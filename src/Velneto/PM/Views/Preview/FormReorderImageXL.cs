/*
 * Runs a sliding-picture puzzle. NewGame crops the controller's image to a square the width of the
 * board, cuts it into a 3 by 3 set of tiles and puts a tile on a button for each non-null puzzle
 * piece. It then lets the controller shuffle the pieces and places the buttons by row and column.
 * A click asks the controller to move that piece. If it moves, a 30 ms timer steps the button to
 * its new cell through GetNextMovingLocation, and _isButtonMoving blocks other clicks until it
 * arrives. The board state lives in the controller; each button keeps only its pixel position and
 * grid cell in a LocationData tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
    public class FormReorderImageXL : Form
    {
        /// <summary>
        /// StartLocation is where the current slide began. FinalLocation, FinalRow and FinalCol
        /// give the cell the button ends in, which b_Click reads as the piece's current cell.
        /// </summary>
        private class LocationData
        {
            public Point StartLocation { get; set; }
            public Point FinalLocation { get; set; }
            public int FinalRow { get; set; }
            public int FinalCol { get; set; }
        }

        private class BmpManager
        {
            /// <summary>
            /// Takes the largest centred square and scales it to dimension pixels. For example, an
            /// 800x600 image crops 600x600 starting at (100, 0). A null image gives null, which
            /// NewGame checks.
            /// </summary>
            public static Bitmap GetSquareCroppedBitmap(int dimension, Bitmap bmp)
            {
                if (bmp == null)
                {
                    return null;
                }

                int x = bmp.Width < bmp.Height ? 0 : (int)((bmp.Width - bmp.Height) / 2f);
                int cropDimension = bmp.Width < bmp.Height ? bmp.Width : bmp.Height;
                int y = bmp.Height < bmp.Width ? 0 : (int)((bmp.Height - bmp.Width) / 2f);
                int cropDimensionY = bmp.Height < bmp.Width ? bmp.Height : bmp.Width;

                Bitmap croppedBmp = new Bitmap(dimension, dimension);
                Graphics g = Graphics.FromImage(croppedBmp);
                g.DrawImage(bmp, new Rectangle(0, 0, dimension, dimension), new Rectangle(x, y, cropDimension, cropDimensionY), GraphicsUnit.Pixel);
                return croppedBmp;
            }

            /// <summary>
            /// Cuts tiles row by row. With a 510-pixel source and 3 sections, each tile is 170
            /// pixels; after the third tile x is 510, and 510 &lt; 680 wraps to the next row. So
            /// list index i is row i/sections, column i%sections.
            /// </summary>
            public static List<Bitmap> SectionSquareBitmap(Bitmap source, int sections)
            {
                List<Bitmap> bmpList = new List<Bitmap>();

                int x = 0;
                int y = 0;
                int dimension = (int)((float)source.Width / (float)sections);
                int dimensionY = dimension;

                Graphics g = null;

                for (int i = 0; i < sections * sections; i++)
                {
                    Bitmap section = new Bitmap(dimension, dimensionY);
                    g = Graphics.FromImage(section);
                    g.DrawImage(source, new Rectangle(0, 0, dimension, dimensionY), new Rectangle(x, y, dimension, dimensionY), GraphicsUnit.Pixel);
                    bmpList.Add(section);

                    x += dimension;

                    if (source.Width < (x + dimension))
                    {
                        x = 0;
                        y += dimensionY;
                    }
                }

                return bmpList;
            }
        }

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

        /// <summary>
        /// With a 510-pixel board and 3 tiles per side, every tile and button is 170 pixels square.
        /// </summary>
        private const int _BOARD_WIDTH_PIXELS = 510;
        private const int _BOARD_DIMENSIONS = 3;
        private const int _MOVEMENT_CONSTANT_DISTANCE_PIXELS = 60;
        private const int _START_MOVEMENT_PIXELS = 6;
        private Panel _board;
        private Button _newGame;
        private FormReorderImage.IController _myController;
        private bool _isButtonMoving;
        private Label _position;
        private Button _testDialog;
        private Button _cancel;
        private Timer _buttonMoveTimer;

        private FormReorderImage.IController MyController
        {
            get
            {
                if (_myController == null)
                {
                    // The controller is created on first use, so NewGame in the constructor gets
                    // one.
                    _myController = new FormReorderImageController();
                }

                return _myController;
            }
        }

        private int MovementAccelerationDistance
        {
            get
            {
                float buttonWidth = _board.Width / (float)_BOARD_DIMENSIONS;
                return (int)(buttonWidth / 4f);
            }
        }

        private int MovementConstantDistance
        {
            get
            {
                return _MOVEMENT_CONSTANT_DISTANCE_PIXELS;
            }
        }

        public FormReorderImageXL()
        {
            InitializeComponent();

            // Blocks this thread for 100 ms before the first game is built.
            System.Threading.Thread.CurrentThread.Join(100);
            this.NewGame();
        }

        private void InitializeComponent()
        {
            this._board = new System.Windows.Forms.Panel();
            this._newGame = new System.Windows.Forms.Button();
            this._position = new System.Windows.Forms.Label();
            this._testDialog = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _board
            // 
            this._board.BackColor = System.Drawing.Color.Black;
            this._board.Location = new System.Drawing.Point(39, 12);
            this._board.Name = "_board";
            this._board.Size = new System.Drawing.Size(_BOARD_WIDTH_PIXELS, _BOARD_WIDTH_PIXELS);
            this._board.TabIndex = 0;
            // 
            // _newGame
            // 
            this._newGame.ForeColor = System.Drawing.Color.White;
            this._newGame.Location = new System.Drawing.Point(195, 528);
            this._newGame.Name = "_newGame";
            this._newGame.Size = new System.Drawing.Size(100, 75);
            this._newGame.TabIndex = 0;
            this._newGame.Text = "New Game";
            this._newGame.Click += new System.EventHandler(this._newGame_Click);
            // 
            // _position
            // 
            this._position.AutoSize = true;
            this._position.Location = new System.Drawing.Point(407, 559);
            this._position.Name = "_position";
            this._position.Size = new System.Drawing.Size(0, 13);
            this._position.TabIndex = 8;
            this._position.Visible = false;
            // 
            // _testDialog
            // 
            this._testDialog.Enabled = false;
            this._testDialog.Location = new System.Drawing.Point(48, 554);
            this._testDialog.Name = "_testDialog";
            this._testDialog.Size = new System.Drawing.Size(75, 23);
            this._testDialog.TabIndex = 9;
            this._testDialog.Text = "Test Dialog";
            this._testDialog.UseVisualStyleBackColor = true;
            this._testDialog.Visible = false;
            this._testDialog.Click += new System.EventHandler(this._testDialog_Click);
            // 
            // _cancel
            // 
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.ForeColor = System.Drawing.Color.White;
            this._cancel.Location = new System.Drawing.Point(301, 528);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 75);
            this._cancel.TabIndex = 0;
            this._cancel.Text = "Cancel";
            this._cancel.Click += new System.EventHandler(this._cancel_Click);
            // 
            // FormReorderImage
            // 
            this.AcceptButton = this._newGame;
            this.BackColor = System.Drawing.Color.Black;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(600, 613);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._testDialog);
            this.Controls.Add(this._position);
            this.Controls.Add(this._newGame);
            this.Controls.Add(this._board);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormReorderImage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Converts a grid cell to a pixel position inside _board, truncating. For example, row 2,
        /// col 1 gives (170, 340).
        /// </summary>
        private Point GetLocation(int row, int col)
        {
            float buttonWidth = _board.Width / (float)_BOARD_DIMENSIONS;
            int x = (int)(col * buttonWidth);
            int y = (int)(row * buttonWidth);
            return new Point(x, y);
        }

        /// <summary>
        /// Moves along one axis only: vertical when the start and final Y differ, otherwise
        /// horizontal. Near the start, the step is twice the distance already covered, with 6
        /// pixels as the first step. Near the end, the step is half the remaining distance, rounded
        /// to even, but at least 1 pixel. In between it is 60 pixels. Going 0 to 170 on x gives 6,
        /// 18, 54, 114, 142, 156, 163, 167, 169, 170. The halving steps land exactly on the target,
        /// which the timer's equality test needs.
        /// </summary>
        private Point GetNextMovingLocation(Point startLocation, Point finalLocation, Point currentLocation)
        {
            int accelerateDistancePixels = (int)(_board.Width / (float)_BOARD_DIMENSIONS / 4f);
            int y = -1;
            int x = -1;
            // vertical movement
            if (startLocation.Y != finalLocation.Y)
            {
                x = 0;

                int startDistance = Math.Abs(startLocation.Y - currentLocation.Y);
                int finalDistance = Math.Abs(finalLocation.Y - currentLocation.Y);

                if (startDistance < accelerateDistancePixels && startDistance < MovementConstantDistance)
                {
                    y = Math.Abs(startDistance * 2);
                    if (y == 0)
                    {
                        y = _START_MOVEMENT_PIXELS;
                    }
                }
                else if (finalDistance <= accelerateDistancePixels || finalDistance < MovementConstantDistance)
                {
                    float g = finalDistance / 2f;
                    y = (int)Math.Round(g, MidpointRounding.ToEven);
                    if (y == 0)
                    {
                        y = 1;
                    }
                }
                else
                {
                    y = MovementConstantDistance;
                }
                // Flips the step to negative when the target is above or left of the start.
                y = finalLocation.Y < startLocation.Y ? y * -1 : y;
            }
            // horizontal movement
            else
            {
                y = 0;

                int startDistance = Math.Abs(startLocation.X - currentLocation.X);
                int finalDistance = Math.Abs(finalLocation.X - currentLocation.X);

                if (startDistance < accelerateDistancePixels && startDistance < MovementConstantDistance)
                {
                    x = Math.Abs(startDistance * 2);
                    if (x == 0)
                    {
                        x = _START_MOVEMENT_PIXELS;
                    }
                }
                else if (finalDistance <= accelerateDistancePixels || finalDistance < MovementConstantDistance)
                {
                    float g = finalDistance / 2f;
                    x = (int)Math.Round(g, MidpointRounding.ToEven);
                    if (x == 0)
                    {
                        x = 1;
                    }
                }
                else
                {
                    x = MovementConstantDistance;
                }

                x = finalLocation.X < startLocation.X ? x * -1 : x;
            }

            Point n = new Point(currentLocation.X + x, currentLocation.Y + y);
            // Writes the step into the _position label, which the designer code hides.
            _position.Text = string.Format("Previous:{0}x{1} Current{2}x{3}", currentLocation.X, currentLocation.Y, n.X, n.Y);
            return n;
        }

        /// <summary>
        /// Ignores clicks while a tile is sliding. If MovePiece returns false, nothing moves.
        /// IsSolved is checked right after the controller updates, so the win dialog can open while
        /// the last tile is still sliding.
        /// </summary>
        private void b_Click(object sender, System.EventArgs e)
        {
            if (_isButtonMoving)
            {
                return;
            }

            Button button = (Button)sender;
            LocationData data = (LocationData)button.Tag;

            int rowSrc = data.FinalRow;
            int colSrc = data.FinalCol;

            int rowFinal;
            int colFinal;
            if (MyController.MovePiece(rowSrc, colSrc, out rowFinal, out colFinal))
            {
                _isButtonMoving = true;

                LocationData updatedData = new LocationData();
                updatedData.StartLocation = data.FinalLocation;
                updatedData.FinalLocation = GetLocation(rowFinal, colFinal);
                updatedData.FinalRow = rowFinal;
                updatedData.FinalCol = colFinal;
                // The new tag must be set before the timer starts, because each tick reads its
                // start and target from it.
                button.Tag = updatedData;

                // The first step uses the old cell as the current position, so the start distance
                // is 0 and the button moves 6 pixels at once.
                button.Location = GetNextMovingLocation(updatedData.StartLocation, updatedData.FinalLocation, data.FinalLocation);

                // Only one timer exists at a time, because _isButtonMoving blocks clicks until the
                // tick handler clears it.
                _buttonMoveTimer = new Timer();
                _buttonMoveTimer.Tick += _buttonMoveTimer_Tick;
                _buttonMoveTimer.Tag = button;
                _buttonMoveTimer.Interval = 30;
                _buttonMoveTimer.Start();
            }

            if (MyController.IsSolved)
            {
                this.ShowWinDialog();
            }
        }

        /// <summary>
        /// When the computed point equals the target, the timer is unhooked, stopped, disposed and
        /// nulled, and the button gets its final position.
        /// </summary>
        private void _buttonMoveTimer_Tick(object sender, EventArgs e)
        {
            Button button = (Button)_buttonMoveTimer.Tag;
            LocationData data = (LocationData)button.Tag;
            Point currentLocation = GetNextMovingLocation(data.StartLocation, data.FinalLocation, button.Location);
            if (currentLocation == data.FinalLocation)
            {
                _isButtonMoving = false;
                _buttonMoveTimer.Tick -= _buttonMoveTimer_Tick;
                _buttonMoveTimer.Stop();
                _buttonMoveTimer.Dispose();
                _buttonMoveTimer = null;
            }
            button.Location = currentLocation;
        }

        private void _newGame_Click(object sender, System.EventArgs e)
        {
            this.NewGame();
        }

        private void _testDialog_Click(object sender, System.EventArgs e)
        {
            this.ShowWinDialog();
        }

        private void ShowWinDialog()
        {
            KioskMessageBoxXL kmb = new KioskMessageBoxXL();
            kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
            kmb.LabelDatabaseKeys = "OK";
            kmb.MessageText = "You won!" + System.Environment.NewLine + "How about making something?";
            kmb.ShowDialog(this);
        }

        /// <summary>
        /// Detaches the click handlers before Controls.Clear, which removes the old buttons without
        /// disposing them.
        /// </summary>
        private void NewGame()
        {
            foreach (Control c in _board.Controls)
            {
                if (c is Button)
                {
                    Button b = (Button)c;
                    b.Click -= b_Click;
                }
            }

            _board.Controls.Clear();

            int dimension = _board.Width;

            Bitmap bmp = BmpManager.GetSquareCroppedBitmap(dimension, this.MyController.Image);

            // With no image the board stays empty, and the controller is not reset.
            if (bmp == null)
            {
                MessageBox.Show("There was a problem getting a picture, try again.");
                return;
            }

            List<Bitmap> partialBmps = BmpManager.SectionSquareBitmap(bmp, _BOARD_DIMENSIONS);

            // Piece i gets tile i, so the board must be reset before buttons are attached. A null
            // piece, the empty slot, gets no button, and its tile is left unused.
            MyController.ResetBoard(_BOARD_DIMENSIONS);

            PuzzlePiece piece = null;
            for (int i = 0; i < MyController.Count; i++)
            {
                piece = MyController.GetPuzzlePiece(i);
                if (piece != null)
                {
                    Button b = new Button();
                    b.Click += b_Click;

                    b.BackgroundImageLayout = ImageLayout.Center;
                    b.FlatAppearance.BorderSize = 0;
                    b.FlatStyle = FlatStyle.Flat;
                    b.Image = partialBmps[i];
                    piece.Data = b;
                }
            }

            // Shuffling happens after each piece holds its button in Data, so each button follows
            // its piece to the shuffled cell.
            MyController.RandomizeBoard();


            float buttonWidth = _board.Width / (float)_BOARD_DIMENSIONS;

            // Places each button at its shuffled cell and stores that cell in its tag for b_Click.
            for (int row = 0; row < _BOARD_DIMENSIONS; row++)
            {
                for (int col = 0; col < _BOARD_DIMENSIONS; col++)
                {
                    if (MyController.GetPuzzlePiece(row, col) != null)
                    {
                        Button b = (Button)MyController.GetPuzzlePiece(row, col).Data;
                        b.Location = this.GetLocation(row, col);
                        b.Size = new System.Drawing.Size((int)buttonWidth, (int)buttonWidth);
                        LocationData data = new LocationData();
                        data.FinalLocation = b.Location;
                        data.FinalRow = row;
                        data.FinalCol = col;
                        b.Tag = data;

                        _board.Controls.Add(b);
                    }
                }
            }
        }

        /// <summary>
        /// Centres the board horizontally. Vertically it centres the block from the board's top to
        /// the bottom of New Game, and it shifts the other controls by the same offsets. For a
        /// 1920x1080 form with the designer layout, the board moves from 39 to 705 (shift 666). The
        /// block is 528 + 75 - 12 = 591 tall, so the board moves from 12 to 244 (shift 232).
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            int totalPaddingHorizontal = this.Width - _board.Width;
            int paddingHorizontalSides = (int)(totalPaddingHorizontal / 2f);
            int relativeAdjustmentHorizontal = paddingHorizontalSides - _board.Location.X;

            int totalPaddingVertical = this.Height - (_newGame.Location.Y + _newGame.Size.Height - _board.Location.Y);
            int paddingVerticalSides = (int)(totalPaddingVertical / 2f);
            int relativeAdjustmentVertical = paddingVerticalSides - _board.Location.Y;

            _board.Location = new System.Drawing.Point(paddingHorizontalSides, paddingVerticalSides);
            _newGame.Location = new System.Drawing.Point(_newGame.Location.X + relativeAdjustmentHorizontal, _newGame.Location.Y + relativeAdjustmentVertical);
            _cancel.Location = new System.Drawing.Point(_cancel.Location.X + relativeAdjustmentHorizontal, _cancel.Location.Y + relativeAdjustmentVertical);
            _position.Location = new Point(_position.Location.X + relativeAdjustmentHorizontal, _position.Location.Y + relativeAdjustmentVertical);
            _testDialog.Location = new Point(_testDialog.Location.X + relativeAdjustmentHorizontal, _testDialog.Location.Y + relativeAdjustmentVertical);
        }

        /// <summary>
        /// The button's DialogResult is Cancel, so a ShowDialog caller gets Cancel.
        /// </summary>
        private void _cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
