namespace Velneto.PM.Views.WebApp
{
    partial class FormGetFiles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._fileSelectorHost = new System.Windows.Forms.Integration.ElementHost();
            this.fileSelector1 = new Velneto.PM.Views.FileSelection.FileSelector();
            this.SuspendLayout();
            // 
            // _background
            // 
            this._background.DatabaseKey = "FileSelection.Background";
            this._background.IdentifierForControl = "FileSelection.Background";
            this._background.Location = new System.Drawing.Point( 0, 85 );
            this._background.Name = "_background";
            this._background.Size = new System.Drawing.Size( 1024, 683 );
            this._background.StaticContentControl = false;
            this._background.TabIndex = 8;
            // 
            // _fileSelectorHost
            // 
            this._fileSelectorHost.BackColor = System.Drawing.Color.FromArgb( 231, 232, 233 );
            this._fileSelectorHost.Location = new System.Drawing.Point( 0, 85 );
            this._fileSelectorHost.Name = "_fileSelectorHost";
            this._fileSelectorHost.Size = new System.Drawing.Size( 1024, 683 );
            this._fileSelectorHost.TabIndex = 9;
            this._fileSelectorHost.Child = this.fileSelector1;
            // 
            // FormGetFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1024, 768 );
            this.Controls.Add( this._fileSelectorHost );
            this.Controls.Add( this._background );
            this.MessageTextKey = "WebApp.FileSelection.Instructions";
            this.Name = "FormGetFiles";
            this.Text = "FormGetFiles";
            this.Controls.SetChildIndex( this._background, 0 );
            this.Controls.SetChildIndex( this._fileSelectorHost, 0 );
            this.ResumeLayout( false );
        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox _background;
        private System.Windows.Forms.Integration.ElementHost _fileSelectorHost;
        private Velneto.PM.Views.FileSelection.FileSelector fileSelector1;
    }
}
