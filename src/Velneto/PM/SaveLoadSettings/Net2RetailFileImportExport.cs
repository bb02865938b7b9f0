/*
 * Wraps the base config import, then writes a fixed surface-value mapping into the product catalog
 * settings.
 */
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
	public class Net2RetailFileImportExport : FileImportExport
	{
		public Net2RetailFileImportExport ()
		{
		}

		public override System.Xml.XmlDocument ImportConfig(string filename,
			SettingType setting)
		{
			XmlDocument configDocument = null;
			
			configDocument = base.ImportConfig(filename,setting);
			
			
			// Runs after the base import returns, so this mapping replaces any SurfaceValues
			// setting present at that point.
			Cfg.SetString("Net2RetailDynamic\\ProductCatalog", "SurfaceValues",
				"DontCare=DONT_CARE;Glossy=GLOSSY;Matte/Satin=LUSTRE");

			return configDocument;
		}

	}
}
