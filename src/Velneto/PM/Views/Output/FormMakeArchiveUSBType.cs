using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Form that allows the user to specify if he wants to 
	/// make a copy of the USB source media even if only one 
	/// source exists.
	/// </summary>
	public class FormMakeArchiveUSBType : KioskFormBase
    {
        /// <summary>
        /// The form's controller.
        /// </summary>
		private IController MyController
		{
			get
			{
				return this.Controller as IController;
			}
		}

		/// <summary>
        /// Describes the interface that controllers for 
        /// <see cref="FormMakeArchiveUSBType"/> need
        /// to implement to be able to display this form.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
			void ArchiveMovieFiles();
			void ArchiveAllFiles();
			ViewChange ShouldShowForm();
        }
    }
}
