using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// This class gives us quick access to a DependencyProperty with which we can 
    /// coordinate the visual appearance of a Category Item Tile Button ControlTemplates.
    /// </summary>
    public class CategoryItemTileButtonContentBase : UserControl
    {
        /// <summary>
        /// DependencyProperty for coordinating the visual appearance of 
        /// Category Item Tile Button Control Templates
        /// </summary> 
        public static readonly DependencyProperty TileButtonColorKeyProperty = DependencyProperty.Register(
            "TileButtonColorKey",typeof(string), typeof(CategoryItemTileButtonContentBase), 
            new PropertyMetadata("TopScreenCategoryTileBackground"));

        /// <summary>
        /// DependencyProperty for coordinating the visual appearance of 
        /// Category Item Tile Button Control Templates
        /// </summary> 
        public static readonly DependencyProperty CallToActionTextKeyProperty = DependencyProperty.Register(
            "CallToActionTextKey", typeof(string), typeof(CategoryItemTileButtonContentBase),
            new PropertyMetadata("XL.NewMainScreen.SelectCategoryItem"));

        /// <summary>
        /// Get/Set the value of TileButtonColorKeyProperty DependencyProperty
        /// </summary>
        public string TileButtonColorKey
        {
            get { return (string)GetValue(TileButtonColorKeyProperty); }
            set { SetValue(TileButtonColorKeyProperty, value); }
        }

        /// <summary>
        /// Get/Set the value of CallToActionTextKeyProperty DependencyProperty
        /// </summary>
        public string CallToActionTextKey
        {
            get { return (string)GetValue(CallToActionTextKeyProperty); }
            set { SetValue(CallToActionTextKeyProperty, value); }
        }
    }
}
