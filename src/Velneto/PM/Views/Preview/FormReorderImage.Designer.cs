namespace Velneto.PM.Views.Preview
{
    partial class FormReorderImage
    {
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

        private System.Windows.Forms.Panel _board;
        private System.Windows.Forms.Button _newGame;
        private System.Windows.Forms.Label _position;
        private System.Windows.Forms.Button _testDialog;
        private System.Windows.Forms.Button _cancel;
    }
}
