/*
 * Base for controllers of an options form, where subclasses supply Load and Save. The option array
 * is loaded lazily on first read of Options and cached. EnteringForm drops the cache so the next
 * read reloads it. HandleAction saves the cached options before the base action runs.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.CommonForms
{
	public abstract class ControllerOptions : SetupKioskFormController, FormOptions.IController
	{
		private LoggingHelper _logger = null;
		private string _controllerName = null;
		private FormOptions.IOption[] _options = null;

		public abstract FormOptions.IOption[] Load();
		public abstract void Save(FormOptions.IOption[] options);

		public ControllerOptions(Navigator navigator) : base(navigator)
		{

		}

		public virtual void EnteringForm()
		{
			_options = null;
		}

		public virtual ViewChange ShouldShowForm()
		{
			return ViewChange.AllowViewChange;
		}

		public virtual bool ChangesMade
		{
			get
			{
				return false;
			}
		}

		public virtual FormOptions.IOption[] Options
		{
			get
			{
				// Load runs only when nothing is cached, so edits made to the returned array
				// survive until EnteringForm or the setter replaces it.
				if (_options == null)
				{
					_options = Load();
				}

				return _options;
			}
			set
			{
				_options = value;
			}
		}

		public override void HandleAction()
		{
			// Saving comes first, so the options are written before base action handling moves on.
			Save(Options);
			base.HandleAction ();
		}

		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					// Uses ControllerName as it stands at first use; if a subclass hasn't set it
					// yet, the logger is built with null.
					_logger = new LoggingHelper(ControllerName);
				}
				return _logger;
			}
			set
			{
				_logger = value;
			}
		}

		protected string ControllerName
		{
			get
			{
				return _controllerName;
			}
			set
			{
				_controllerName = value;
			}
		}

	}
}
