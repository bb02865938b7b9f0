/*
 * Returns a bool about crash recovery data for a given UIProcess navigation event.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
  public interface IDeleteDecisionSupport
  {
     bool DeleteCrashRecoveryData(NavigateEventArgs navigateEventArgs);
  }
}
