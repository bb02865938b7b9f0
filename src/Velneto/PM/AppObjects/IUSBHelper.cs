/*
 * Two settable integer limits, one for USB copies and one for how many USBs to span.
 */
namespace Velneto.PM.AppObjects
{
  public interface IUSBHelper
  {
    int MaxUSBCopies { get; set; }
    int MaxUSBsToSpan { get; set; }
  }
}
