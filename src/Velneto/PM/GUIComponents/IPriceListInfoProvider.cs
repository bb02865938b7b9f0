/*
 * Describes a price-list button: its enabled and visible state, caption text, action and click
 * callback.
 */
using System;
namespace Velneto.PM.GUIComponents
{
   public interface IPriceListInfoProvider
   {
      bool PriceListEnabled { get; }
      bool PriceListVisible { get; }
      string PriceListButtonText { get; }
      Action PriceListAction { get; }
      void PriceListButtonClicked();
   }
}
