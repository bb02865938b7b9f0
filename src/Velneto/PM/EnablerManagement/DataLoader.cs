using System.Xml;
namespace Velneto.PM.EnablerManagement
{
   // Provides the ability to uninstall SW Enabler components.
   public interface IUninstaller
   {
      bool Uninstall(string enablerName, ref XmlDocument errorFile);
   }
}
