/*
 * Supplies the tower setup form with the cabinet layout and handles the pick of a printer in it.
 * EnteringForm caches the shared CabinetSettings and its device grid, and the other members read
 * that cache, so it must run first. SelectPrinter splits the chosen physical printer name into a
 * logical name and a unit number for PrinterSetupSettings, then navigates by the name minus its
 * last character.
 */
using System;
using System.Collections.Generic;

using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Printer
{
	public class ControllerSelectPrinterInTower : SetupKioskFormController, FormSetupSelectPrinterInTower.IController
	{
		#region IController

		public ControllerSelectPrinterInTower(Navigator navigator)
			: base(navigator)
		{
			_logger = new RetailPlatform.Logging.LoggingHelper("ControllerSelectPrinterInTower");
		}

		private RetailPlatform.Logging.LoggingHelper _logger;
		
		public virtual void EnteringForm()
		{
			cabsets = CabinetSettings.Instance;
			cabdevs = cabsets.Devices;
		}

        private CabinetSettings cabsets;
        private string[][] cabdevs;

		public string[][] CabinetConfig {
			get { 
                return cabdevs; 
            } 
        }

		/// <summary>
		/// Returns null when the settings have no device at this location.
		/// </summary>
		public string GetPhysicalDeviceName(Point location)
		{
			string phys = null;
			try
			{
				phys = cabsets.GetDeviceInfoForLocation(location).PhysicalPrinter;
			}
			catch (System.Collections.Generic.KeyNotFoundException ex)
			{
				// NULL means device is not set;
			}
			return phys;
		}
		public string GetSerialNumber(Point location) { return cabsets.SerialNumbers[location.X][location.Y]; }

		public void SelectPrinter(string physicalPrinter)
		{
			// We are a physical printer which has no parameters
			// Just tell the cabinet we've chosen
			String toModel = physicalPrinter.Substring(0, physicalPrinter.Length - 1);

			// Example with "ABC_2": the navigation target is "ABC_", the logical name "ABC" and
			// the unit 2. A name shorter than three characters, or one ending in a non-digit,
			// throws here.
			String toLogical = physicalPrinter.Substring(0, physicalPrinter.Length - 3);
			Int32 unitNumber = Int32.Parse(physicalPrinter.Substring(physicalPrinter.Length - 1, 1));

			PrinterSetupSettings.Instance.SetParameters(toLogical, unitNumber);

			this.Navigate(toModel);
		}

		public bool ShowSerialNumbers
		{
			get { return cabsets.ShowSerialNumbers; }
		}

		#endregion
	}
}
