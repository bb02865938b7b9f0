using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// FormSelectCCov form
    /// </summary>
    public class FormSelectCCov : KioskFormBase
    {
        /// <summary>
        /// The Controller for this form
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FormSelectCCov(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Interface that the Controller for this class must implement.
        /// The controller itself must also inherit FormBase (this is a requirement
        /// of the ViewManager class)
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Method called when forms preceeding this one are complete.
            /// </summary>
            void EnteringForm();


            /// <summary>
            /// returns the number of themes in the specified category
            /// </summary>
            int GetNumberOfThemesInCategory(string categoryName);

            /// <summary>
            /// returns the name of the category at the specified index
            /// </summary>
            string GetCategoryName(int index);

            /// <summary>
            /// Gets the name of the theme, given the category name and index in that category
            /// </summary>
            /// <param name="categoryName"></param>
            /// <param name="themeIndex"></param>
            /// <returns></returns>
            string GetThemeNameInCategory(string categoryName, int themeIndex);

            /// <summary>
            /// initiate pre-fetching of the thumbnail images.
            /// </summary>
            /// <param name="pageIndex"></param>
            void PageChanged(int pageIndex);

            event FormSelectCCov.ThumbNailReadyHandler ThumbnailReady;

            int CurrentCategoryIndex
            {
                get; 
                set;
            }

            int SelectedCategoryIndex
            {
                get;
                set;
            }

            int SelectedThemeIndex
            {
                get;
                set;
            }

            int MaxThumbsPerPage
            {
                get;
                set;
            }

            int MaxThumbsPerTheme
            {
                get;
                set;
            }

            int MaxThemesPerPage
            {
                get;
                set;
            }

            int ThumbnailSize
            {
                get;
                set;
            }

            int NumberOfCategories
            {
                get;
            }

            /// <summary>
            /// see 535-07
            /// </summary>
            /// <param name="firstImage"></param>
            void StartCaching(int firstImage);

            /// <summary>
            /// see 535-07
            /// </summary>
            void StopCaching();

            /// <summary>
            /// localized resource tag that explains why the given cover categories have no available covers.
            /// </summary>
            string NoCoversAvailErrorTag
            {
                get;
            }

        }

        public delegate void ThumbNailReadyHandler(int index, Image img);
    }
}
