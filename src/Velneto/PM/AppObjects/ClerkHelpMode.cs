/*
 * Defines three distinct clerk help states.
 */
namespace Velneto.PM.AppObjects
{
  public enum ClerkHelpMode
  {
    On,
    OffTemporarily,
    OffPermanently,
    /// <summary>
    /// Alias carrying OffTemporarily's value, so the two compare equal.
    /// </summary>
    OffForSession = OffTemporarily
  }
}
