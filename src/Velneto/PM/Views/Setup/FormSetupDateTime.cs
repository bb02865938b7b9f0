using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupDateTime.
	/// </summary>
	public class FormSetupDateTime : SetupKioskFormBase
	{
		/// <summary>
		/// The Controller interface.
		/// </summary>
        public interface IController
        {
            void ChangeYear(int delta);
            void ChangeMonth(int delta);
            void ChangeDay(int delta);
            void ChangeHour(int delta);
            void ChangeMinute(int delta);

            DateTime DateTime { get; }
            bool ChangesMade { get; }
        }

        /// <summary>
        /// A property to access the Controller as an IController.
        /// </summary>
        private IController MyController
        {
            get { return this.Controller as IController; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupDateTime()
        {
        }
    }
}
