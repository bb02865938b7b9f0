/*
 * Checks whether a custom movie DVD has enough pictures: below the optimal count it warns, and
 * below the minimum it sends the user back for more images. InitializeKioskFormView sets the
 * navigation value and message key, and GetMessageArgs, ThinkAndNavigate and MessageTextDBKey read
 * them later. Both fields are reset on every call, so an earlier result never carries over.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using static Velneto.PM.CommonForms.FormDialog;
using Velneto.RetailPlatform.Media;
namespace Velneto.PM.Views.Output
{
    public class VerifyImagesRequiredDialogController : KioskFormController, IController, IController5
    {
        #region Fields (3)

        /// <summary>
        /// Either "continue" or "needMoreImages"; read by ThinkAndNavigate.
        /// </summary>
        string _navigateValue = "continue";
        /// <summary>
        /// Message key for the dialog text, read through MessageTextDBKey.
        /// </summary>
        string _messageTextKey = "VerifyImagesRequiredDialog.SubOptimalMovie";
        /// <summary>
        /// Source of the optimal and minimum picture counts.
        /// </summary>
        SetupPictureDVD _dvdHelper = new SetupPictureDVD();
        #endregion Fields

        #region Constructors (1)

        public VerifyImagesRequiredDialogController(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion Constructors

        #region Public Methods (3)

        public ViewChange InitializeKioskFormView()
        {
            ViewChange _rValue = ViewChange.No;
            IDVDProductInstance lDvd = null;
            _navigateValue = "continue";
            _messageTextKey = "VerifyImagesRequiredDialog.SubOptimalMovie";

            ISession lSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE lMike = lSession.GetBusinessObject("mike") as MIKE;
            // Only the first product returned is checked; with no products, or one that is not a
            // DVD, lDvd stays null.
            IProductInstance[] lPis = lMike.GetProducts(State["default-product"].ToString(), State["application-name"].ToString());

            if (lPis.Length > 0)
                lDvd = lPis[0] as IDVDProductInstance;

            // check for enough images
            ICustomMovieSupport lCustMovie = lDvd as ICustomMovieSupport;
            // Without custom movie support the dialog is not shown.
            if (lCustMovie != null)
            {
                // Example: if the optimal count were 40 and the minimum 20, 30 inputs would warn
                // and continue, while 10 would route to needMoreImages.
                if (lCustMovie.CurrentNumberOfMovieInputs < _dvdHelper.Optimal_DVDMoviePictures)
                {
                    _rValue = ViewChange.Yes;

                    if (lCustMovie.CurrentNumberOfMovieInputs < _dvdHelper.Least_MaxPictures)
                    {
                        _navigateValue = "needMoreImages";
                        _messageTextKey = "VerifyImagesRequiredDialog.TooFewImages";
                    }
                    else
                    {
                        _navigateValue = "continue";
                        _messageTextKey = "VerifyImagesRequiredDialog.SubOptimalMovie";
                    }
                }
            }

            return _rValue;
        }

        public string[] GetMessageArgs()
        {
            // The argument is the count that matches the message shown: the minimum for too few
            // images, otherwise the optimal count.
            if (_navigateValue == "needMoreImages")
            {
                return new string[] { _dvdHelper.Least_MaxPictures.ToString() };
            }
            return new string[] { _dvdHelper.Optimal_DVDMoviePictures.ToString() };
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Goes to the route chosen in InitializeKioskFormView, whichever button was pressed.
            Navigate(_navigateValue);
        }
        #endregion Public Methods
        #region IController5 Members

        public string MessageTextDBKey
        {
            get { return _messageTextKey; }
        }

        #endregion
    }
}
