namespace Velneto.PM.GUIComponents
{
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Gui.WinForm;

    /// <summary>
    /// The tall main menu button of a menu item whose starting price is shown (slide-in menu starting prices): the
    /// service level's graphic above the item's starting price.
    /// </summary>
    public class TallServiceLevelButton : ImageButtonWithLabel
    {
        private const string _GRAPHIC_KEY = "MainMenu.TallServiceLevelButton";

        private int _serviceLevel;
        private string _price;

        public TallServiceLevelButton()
        {
            Name = "TallServiceLevelButton";
            Size = new Size(236, 380);
            ButtonSize = new Size(236, 300);
            TextImageRelation = TextImageRelation.ImageAboveText;
            TextColorKey = "MainMenu.NUpText";
            Text = string.Empty;
            DatabaseKey = _GRAPHIC_KEY;
        }

        /// <summary>
        /// The product whose price is the starting price.
        /// </summary>
        public string DefaultProductID { get; set; }

        /// <summary>
        /// The formatted starting price, the button's text.
        /// </summary>
        public string Price
        {
            get { return _price; }
            set
            {
                _price = value;
                Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The service level of the starting price: each has its own graphic ("MainMenu.TallServiceLevelButton.N").
        /// </summary>
        public int ServiceLevel
        {
            get { return _serviceLevel; }
            set
            {
                _serviceLevel = value;
                DatabaseKey = _GRAPHIC_KEY + "." + value;
            }
        }
    }
}
