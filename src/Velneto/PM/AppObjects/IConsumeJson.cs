/*
 * Contract for types that do their work from a named JSON file.
 */
namespace Velneto.PM.AppObjects
{
  public interface IConsumeJson
  {
    void DoWork(string jsonFilename);
  }
}
