using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The Select View of the Setup Canvas Form. Holds the canvas wrap and
    /// border settings selected by the user.
    /// </summary>
	public class FormSetupCanvas : SetupKioskFormBase
	{
        /// <summary>
        /// The Controller interface.
        /// </summary>
        public interface IController
        {
            double borderSize
            {
                get;
                set;
            }

            double galleryWrap
            {
                get;
                set;
            }

            bool galleryWrapEnabled
            {
                get;
                set;
            }

            bool fullBleedEnabled
            {
                get;
                set;
            }

            bool borderEnabled
            {
                get;
                set;
            }

            double MaxIncrement
            {
                get;
            }

            double MinIncrement
            {
                get;
            }
            bool FramedWrapEnabled
            {
                get;
            }

            double framedWrap
            {
                get;
                set;
            }

            bool MatteFauxWrapEnabled
            {
                get;
            }

            double matteFauxWrap
            {
                get;
                set;
            }

            void EnteringForm();
            bool SaveAllSettings();
        }

        #region Properties
        /// <summary>
        /// A property to access the Controller as an IController.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        #endregion Properties

        /// <summary>
        /// The constructor of the Select View.
        /// </summary>
        public FormSetupCanvas()
        {
        }
	}
}
