/*
 * Command outcome codes where zero means NoError and negative one means Failure.
 */
namespace Velneto.PM.AppObjects
{
  public enum CommunicationCommandResult
  {
    NoError = 0,
    Failure = -1
  }
}
