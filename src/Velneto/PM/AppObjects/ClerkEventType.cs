/*
 * Five clerk event kinds; implicit values run from Reboot 0 to Error 4.
 */
namespace Velneto.PM.AppObjects
{
  public enum ClerkEventType
  {
    Reboot,
    Help,
    Assembly,
    ClerkAction,
    Error
  }
}
