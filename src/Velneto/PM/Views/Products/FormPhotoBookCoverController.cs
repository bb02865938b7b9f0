using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Products
{
	/// This controller defines photobook cover selections.
	public class FormPhotoBookCoverController : KioskFormController, Form12Buttons.IController, FormPBCover.IPBCoverController
	{
    protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;
    private PhotoBookHelper.PhotoBookCoverDefinition[] _photoBookCovers;

		public FormPhotoBookCoverController(Navigator navigator) : base(navigator)
		{
      _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPhotoBookCoverController");
		}

		/// We only want to show this form if more than one cover style is defined - otherwise
		/// just set the default cover.
		public ViewChange ShouldShowForm()
		{
      
			if (!EnablerManager.IsApplicationEnabled("PhotoBookCoverSelect"))
			{
        this.Redirect("continue");
				return ViewChange.unseen;
			}

			if (ButtonCount > 1)
				return ViewChange.visible;

			if (ButtonCount == 1)
			{
				ButtonSelected(0, false);
				return ViewChange.unseen;
			}

			ButtonSelected(-1, false);
	    _logger.LogWarn("No Cover Options here " + ButtonCount);
			return ViewChange.unseen;
		}


		/// A button has been selected
		/// The parameter which of the buttons (0..n)
		/// the button on the form that has been selected.
		/// is pressed. (or nothingSelected)
    public virtual void ButtonSelected(int coverIndex, bool nav)
		{
      if (coverIndex >= 0 && coverIndex < _photoBookCovers.Length)
      {
        PhotoBookHelper.PhotoBookCoverDefinition chosen = _photoBookCovers[coverIndex];
        State["PhotoBookFinishingCover"] = chosen.BookIdentifier;
        if (chosen.HasTitlePage && chosen.TitlePageFile.Length > 0)
        {
          State["PhotoBookTitlePageOverride"] = chosen.BookIdentifier;
        }
        _logger.LogDebug(chosen.Label);
      }

      if (nav)
      {
        this.Navigate("continue");
      }
      else
      {
        this.Redirect("continue");
      }
		}


    public virtual void EnteringForm()
    {
      _logger.LogDebug("entering FormPhotoBookCoverController");
    }

		/// The user has chosen one of the buttons.
    public virtual void ButtonSelected(int prodIndex)
		{
			ButtonSelected(prodIndex, true);
		}

    public virtual string LabelDatabaseKey(int index)
    {
      string name = _photoBookCovers[index].Label;
      name = MediaSupport.Instance.GetTextString(name);
      return name;
    }

		///  Which button to label.
    public virtual string ButtonDatabaseKey(int index)
    {
      if (index >= ButtonCount)
        return null;
      string pS = _photoBookCovers[index].Button;

      return pS;
    }




		/// How many buttons available
	  public virtual int ButtonCount
	  {
	    get
	    {
	      if (_photoBookCovers == null)
	      {
          _photoBookCovers = theCovers;
	      }
	      return _photoBookCovers.Length;
	    }
	  }

 
    public override void HandlePrevious()
    {
      _photoBookCovers = null;
      if (State.Contains("PhotoBookFinishingCover"))
      {
        State.Remove("PhotoBookFinishingCover");
      }
      if (State.Contains("PhotoBookTitlePageOverride"))
      {
        State.Remove("PhotoBookTitlePageOverride");
      }

      base.HandlePrevious();
    }




    private PhotoBookHelper.PhotoBookCoverDefinition[] theCovers
    {
          get 
          { 
            string productID = State["CURRENTPRODUCTID"].ToString();
            PhotoBookHelper.PhotoBookCoverDefinition[] pS = PhotoBookHelper.Instance.GetPhotoBookCoverDefinitions(productID, true);
            return pS;
          }
    }
  }
}
