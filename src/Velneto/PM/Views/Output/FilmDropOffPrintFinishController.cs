/*
 * Narrows the print-finish choices for a film drop-off order and shows the finish form only when
 * more than one choice remains. ShouldShowForm rebuilds the product list from _printFinish. For
 * "AskCustomer", the list depends on a product scan: FilmDropoffHelper is given the film values
 * held in State and RecordFilmDropProduct as its callback, and _matteEligible is read once that
 * call returns. With a single choice, the form selects it and moves on without being displayed.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.Output
{
    public class FilmDropOffPrintFinishController : FormSelectPrintFinishController
    {
        private bool _matteEligible = false;


        public FilmDropOffPrintFinishController(Navigator navigator)
            : base(navigator)
        {
        }

        #region Overridden base functionality

        protected override void InitializeCurrentProductList()
        {
            switch (_printFinish)
            {
                case "Matte":
                case "MatteWhiteBorder":
                    _currentProductList = new string[] { "PrintFinish.Matte" };
                    break;
                case "AskCustomer":
                    // Matte is offered next to glossy only when the product scan found at least
                    // one matte-eligible product; otherwise glossy is the sole choice.
                    if (AnyProductIsMatteEligibile())
                    {
                        _currentProductList = new string[] { "PrintFinish.Matte", "PrintFinish.Glossy" };
                    }
                    else
                    {
                        _currentProductList = new string[] { "PrintFinish.Glossy" };
                    }
                    break;
                default:
                    _currentProductList = new string[] { "PrintFinish.Glossy" };
                    break;
            }
        }

        private bool AnyProductIsMatteEligibile()
        {
            // Reset before each scan because RecordFilmDropProduct only ever sets the flag to
            // true, so without this a matte result from an earlier call would carry over.
            _matteEligible = false;

            bool bColl = UserModeSettings.IsEnabled("UM_FILMDROPOFF_INDEXPRINT_INCLUDED");

            string serviceCode = State["filmservice"] as string;
            string filmType = State["filmtype"] as string;
            string valueMeal = State["valuemeal"] as string;
            string doublePrint = State["doubleprints"] as string;
            string filmLength = State["filmlength"] as string;

            FilmDropoffHelper.GetFilmDropOrderProducts(
                serviceCode,
                filmType,
                valueMeal,
                doublePrint,
                filmLength,
                bColl,
                new System.Collections.ArrayList(),
                RecordFilmDropProduct);

            return _matteEligible;
        }

        private void RecordFilmDropProduct(string product, int copies)
        {
            // add product to order list
            var selectedFilmDropProduct = new FilmDropoffProductHelper();

            Product p = selectedFilmDropProduct.GetProduct(product);

            // A product counts as matte-eligible only if it has a non-empty matte modifier and its
            // matte/glossy prompt flag is set; either one alone is not enough.
            if (!string.IsNullOrEmpty(p.matteModifier) && p.matteGlossyPrompt)
            {
                _matteEligible = true;
            }
        }

        public override ViewChange ShouldShowForm()
        {
            InitializeCurrentProductList();

            if (_currentProductList.Length > 1)
            {
                return ViewChange.Yes;
            }
            else
            {
                // With one choice, e.g. only "PrintFinish.Glossy", index 0 is selected on the
                // customer's behalf and the flow redirects to "continue" instead of showing the
                // form.
                ButtonSelected(0);
                Redirect("continue");
                return ViewChange.No;
            }
        }

        public override bool ShowWarning()
        {
            return false;
        }

        #endregion

    }
}
