/*
 * Contract with one parameterless setup step for persisting a session.
 */
namespace Velneto.PM.AppObjects
{
  public interface INeedToPrepForPersistingASession
  {
    void SetupForPersistingTheSession();
  }
}
