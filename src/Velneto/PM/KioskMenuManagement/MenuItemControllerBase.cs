namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// Base of the controllers of menu items (the "application controllers"):
    /// it decides whether its item is available and may supply item settings.
    /// </summary>
    public class MenuItemControllerBase
    {
        public virtual Availability GetAvailability(ISettingsSource settings)
        {
            return Availability.Available;
        }

        public virtual Availability GetAvailabilityForProduct(ISettingsSource settings, string product, string MMappKey)
        {
            return Availability.Available;
        }

        /// <summary>A setting the controller supplies for its item; null: the item's configured value.</summary>
        public virtual string this[string valName]
        {
            get { return null; }
        }
    }
}
