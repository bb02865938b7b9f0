/*
 * Builds the form's layout: a background panel and a centered bold label drawn over it, on a
 * 1920x1080 client area.
 */
namespace Velneto.PM.Views.WebApp
{
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;
    using System.Windows.Forms;

    partial class FormWebAppMediaCDDetectXL
    {
        private BorderPanel panelBkgnd;
        /// <summary>
        /// Its key is empty here; the constructor sets the key it displays.
        /// </summary>
        private TransparentLabel panelText;
    

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBkgnd = new BorderPanel();
            this.panelText = new TransparentLabel();
            this.SuspendLayout();
            // 
            // panelBkgnd
            // 
            this.panelBkgnd.DatabaseKey = "Common.ProgressBackground";
            this.panelBkgnd.Location = new System.Drawing.Point(295, 267);
            this.panelBkgnd.Name = "panelBkgnd";
            this.panelBkgnd.Size = new System.Drawing.Size(1330, 452);
            this.panelBkgnd.TabIndex = 1;
            // 
            // panelText
            // 
            this.panelText.DatabaseKey = "";
            this.panelText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.panelText.FontCategory = TextCategory.PopupTitle;
            this.panelText.ForeColor = System.Drawing.Color.Black;
            this.panelText.IdentifierForControl = null;
            this.panelText.Location = new System.Drawing.Point(483, 416);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(950, 163);
            this.panelText.StaticContentControl = true;
            this.panelText.TabIndex = 5;
            this.panelText.Text = "detectLabel";
            this.panelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.panelText.TextAlignLocked = false;
            this.panelText.TextColorKey = null;
            this.panelText.TextDatabaseKey = "";
            this.panelText.TextFontCategory = TextCategory.PopupTitle;
            this.panelText.TextMargin = 0;
            this.panelText.TextOpacity = 255;
            this.panelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.panelText.TextUseParentText = true;
            this.panelText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormWebAppMediaCDDetectXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelText);
            this.Controls.Add(this.panelBkgnd);
            this.Name = "FormWebAppMediaCDDetectXL";
            this.Text = "FormWebAppMediaCDDetectXL";
            this.Controls.SetChildIndex(this.panelBkgnd, 0);
            this.Controls.SetChildIndex(this.panelText, 0);
            this.ResumeLayout(false);

        }
    }
}
