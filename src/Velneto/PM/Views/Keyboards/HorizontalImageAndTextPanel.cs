/*
 * Lays out pictures with captions side by side in a table, each picture above its caption, under
 * an optional headline spanning every column. Callers clear the pairs with Init, add them in order
 * with AddTextAndImage, set the headline and colour keys, then call FillLayout to rebuild the grid
 * from scratch. Text, colours and images are looked up by key through MediaSupport. The colour set
 * on the panel is also applied to each label created later.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    public partial class HorizontalImageAndTextPanel : TableLayoutPanel
    {
        /// <summary>
        /// An empty or null key means FillLayout adds no headline row.
        /// </summary>
        private string headlineTextKey_;
        private const int ADDITIONAL_HEADLINE_HEIGHT = 80;
        private const int ADDITIONAL_DESCRIPTION_MARGIN = 10;

        /// <summary>
        /// Kept parallel with textKeys_: index i of each list belongs to the same column.
        /// </summary>
        private List<string> imageKeys_ = new List<string>();
        private List<string> textKeys_  = new List<string>();
        private Color backColor_        = Color.White;

        public HorizontalImageAndTextPanel()
        {
            InitializeComponent();
            SetBackgroundColorKey("Common.White");
        }
        
        public void Init()
        {
            imageKeys_.Clear();
            textKeys_.Clear();
        }

        public void SetHeadlineTextKey(string headlineTextKey)
        {
            headlineTextKey_ = headlineTextKey;
        }

        public void SetBackgroundColorKey(string colorKey)
        {
            // Unknown keys fall back to white. Labels already built keep the colour they had; new
            // labels pick up backColor_ on the next FillLayout.
            backColor_ = MediaSupport.Instance.GetColor(colorKey, Color.White);
            BackColor = backColor_;
        }

        public void AddTextAndImage(string textKey, string imageKey)
        {
            imageKeys_.Add(imageKey);
            textKeys_.Add(textKey);
        }

        public void FillLayout()
        {
            // With no pairs, the previous layout stays on screen untouched.
            if (textKeys_.Count == 0)
            {
                return;
            }

            ColumnStyles.Clear();
            RowStyles.Clear();
            Controls.Clear();

            int currentRow = 0;
            int height = Height;
            int headlineHeight = 0;

            this.ColumnCount = textKeys_.Count;

            Label headlineLabel = string.IsNullOrEmpty(headlineTextKey_) ? null : _CreateTextLabel(headlineTextKey_);

            // With a headline, row 0 holds it and the pictures move down to row 1, so currentRow
            // always indexes the picture row.
            if (headlineLabel != null)
            {
                headlineLabel = _CreateTextLabel(headlineTextKey_);
                headlineLabel.TextAlign = ContentAlignment.MiddleCenter;
                headlineLabel.Font = new Font("Arial", 25);
                headlineLabel.Height = headlineLabel.PreferredHeight + ADDITIONAL_HEADLINE_HEIGHT;
                RowStyles.Add(new RowStyle(SizeType.Absolute, headlineLabel.Height));
                headlineHeight = headlineLabel.Height;
                Controls.Add(headlineLabel, 0, 0);
                currentRow = 1;
            }

            // Both rows start at a placeholder height of 1; their real heights are set once the
            // headline and caption sizes are known.
            RowCount += 2;
            RowStyles.Add(new RowStyle(SizeType.Absolute, 1));
            RowStyles.Add(new RowStyle(SizeType.Absolute, 1));

            Font labelFont = new Font("Arial", 15);

            int isp = 0;
            // With exactly two pairs, an empty spacer column is added on each side, so the pair
            // sits centred in four equal columns.
            if (textKeys_.Count == 2)
            {
                isp = 1;
                ColumnCount++;
                ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1));
            }

            int descriptionLabelHeight = _GetDescriptionLabelHeight(labelFont) + ADDITIONAL_DESCRIPTION_MARGIN;
            // Pictures get whatever height is left, e.g. Height 600, headline 120 and captions 60
            // leave 420.
            int imageBoxHeight = height - headlineHeight - descriptionLabelHeight;
            for (int i = 0; i < textKeys_.Count; i++)
            {
                ImageBox image = _CreateImage(imageKeys_[i], imageBoxHeight);
                Controls.Add(image, isp + i, currentRow);
                image.RefreshBackground();
                image.Invalidate();
                
                Label description = _CreateTextLabel(textKeys_[i]);
                description.Font = labelFont;
                Controls.Add(description, isp + i, currentRow + 1);

                ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1));
            }

            if (textKeys_.Count == 2)
            {
                ColumnCount++;
                ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1));
            }

            if (headlineLabel != null)
            {
                SetColumnSpan(headlineLabel, ColumnCount);
            }

            // Without a headline, row 0 is the picture row and the next line overwrites this zero.
            RowStyles[0].Height = headlineHeight;
            RowStyles[currentRow].Height = height - headlineHeight - descriptionLabelHeight;
            RowStyles[currentRow + 1].Height = descriptionLabelHeight;

            // Every column gets the same width, e.g. Width 900 with two pairs gives 4 columns of
            // 225.
            int newWidth = Width / ColumnCount;
            for (int i = 0; i < ColumnCount; i++)
            {
                ColumnStyles[i].Width = newWidth;
            }
        }

        private Label _CreateTextLabel(string textKey)
        {
            return new Label() { Anchor    = AnchorStyles.None
                               , AutoSize  = true
                               , Dock      = DockStyle.Fill
                               , TextAlign = ContentAlignment.TopCenter
                               , BackColor = backColor_
                               , Text      = MediaSupport.Instance.GetTextString(textKey) + "\n"
                               };
        }

        private int _GetDescriptionLabelHeight(Font font)
        {
            Label descriptionLabel   = _CreateTextLabel("");

            descriptionLabel.Font    = font;
            // Measures two lines, matching a one-line caption plus the newline appended by
            // _CreateTextLabel.
            descriptionLabel.Text    = " \n ";

            return descriptionLabel.PreferredHeight;
        }

        private ImageBox _CreateImage(string imageKey, int height)
        {
            ImageBox image            = new ImageBox();
            image.DatabaseKey         = imageKey;
            image.Anchor              = AnchorStyles.None;
            image.Height              = height;
            // The box ends up sized to the loaded image itself.
            image.Size                = image.LoadedImage.Size;
            return image;
        }
    }
}
