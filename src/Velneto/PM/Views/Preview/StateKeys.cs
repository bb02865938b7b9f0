namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// The names of the task State values that a kiosk menu item sets for the preview screens (the product
    /// categories and the products the screen offers; FormIDPhotoSelectTN6Controller).
    /// </summary>
    public static class StateKeys
    {
        public const string Categories = "categories";
        public const string Products = "Products";
    }
}
