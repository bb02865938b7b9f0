/*
 * Server error code enumeration whose sole member, NoError, equals zero.
 */
namespace Velneto.PM.AppObjects
{
  public enum ServerErrorCode
  {
    NoError = 0  
  }
}
