/*
 * Three control values with implicit numbers STOP 0, CONFIG 1 and START 2.
 */
namespace Velneto.PM.AppObjects
{
  public enum HopControlTypeValue
  {
    STOP,
    CONFIG,
    START

  }
}
