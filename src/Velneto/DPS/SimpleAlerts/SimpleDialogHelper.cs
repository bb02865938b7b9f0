using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.SimpleAlerts
{
	/// <summary>
	/// Provides convenience methods for initializing and showing dialogs
	/// </summary>
	public class SimpleDialogHelper : ISimpleDialogHelper, IDisposable
	{
		#region Data Members

		protected LoggingHelper _log;

		protected ISimpleDialogSettings _simpleDlg;
		protected Form _shade;

		protected bool _bUseShadedBackground = true;

		#endregion

		
		#region Public - Constructor and IDisposable
		
		public SimpleDialogHelper()
		{			
			try
			{				
				_simpleDlg = GetDialogToUse;
			}
			catch( Exception e )
			{
				EventLogger.LogErr( "Exception occurred while initializing the simple dialog. {0}", e.ToString() );
			}
		}

		public void Dispose()
		{
			if( _simpleDlg != null )
			{
				if( _simpleDlg is IDisposable )
				{
					(_simpleDlg as IDisposable).Dispose();
				}

				_simpleDlg = null;
			}
			if( _shade != null )
			{
				if( _shade != null )
				{
					_shade.Dispose();
				}

				_shade = null;
			}
		}

		#endregion

		#region Public - ISimpleDialogHelper

		/// <summary>
		/// Sets/Gets the use of a shaded background, TRUE = show, FALSE = disable
		/// </summary>
		public bool UseShadedBackground
		{
			set { _bUseShadedBackground = value; }
			get { return _bUseShadedBackground; }
		}

		/// <summary>
		/// Sets the database key to use for the background given a set of label(s)
		/// </summary>
		public string BackgroundDatabaseKey
		{
			set { _simpleDlg.BackgroundDatabaseKey = value; }
		}

		/// <summary>
		/// Sets the database key(s) to use for button(s), multiple key(s) must be delimited by a '|'
		/// </summary>
		public string ButtonDatabaseKeys
		{
			set { _simpleDlg.ButtonDatabaseKeys = value; }
			get { return _simpleDlg.ButtonDatabaseKeys; }
		}

		/// <summary>
		/// Sets the database key(s) to use for label(s), multiple key(s) must be delimited by a '|'
		/// </summary>
		public string LabelDatabaseKeys
		{
			set { _simpleDlg.LabelDatabaseKeys = value; }
			get { return _simpleDlg.LabelDatabaseKeys; }
		}

		/// <summary>
		/// Sets the database key(s) to use for the label(s) color, multiple key(s) must be delimited by a '|'
		/// </summary>
		public string LabelColorKeys
		{
			set { _simpleDlg.LabelColorKeys = value; }
			get { return _simpleDlg.LabelColorKeys; }
		}

		/// <summary>
		/// Sets/Gets the database key to use for the text the dialog should have in its Message setting
		/// </summary>
		public virtual string MessageDatabaseKey
		{
			set { _simpleDlg.MessageDatabaseKey = value; }
			get { return _simpleDlg.MessageDatabaseKey; }
		}

		/// <summary>
		/// Sets/Gets the database key to use for the text the dialog should have in its Caption setting
		/// </summary>
		public virtual string TitleDatabaseKey
		{
			set { _simpleDlg.TitleDatabaseKey = value; }
			get { return _simpleDlg.TitleDatabaseKey; }
		}

		/// <summary>
		/// Sets/Gets the text the dialog should have in its Message setting
		/// </summary>
		public virtual string MessageText
		{
			set { _simpleDlg.MessageText = value; }
			get { return _simpleDlg.MessageText; }
		}

		/// <summary>
		/// Sets/Gets the text the dialog should have in its Caption setting
		/// </summary>
		public virtual string TitleText
		{
			set { _simpleDlg.TitleText = value; }
			get { return _simpleDlg.TitleText; }
		}

		/// <summary>
		/// this value (if bigger than zero) will be the number of seconds before the dialog will automatically close/dismiss
		/// </summary>
		public int AutoDismissSeconds
		{
			set { _simpleDlg.AutoDismissSeconds = value; }
			get { return _simpleDlg.AutoDismissSeconds; }
		}

		/// <summary>
		/// this value (if bigger than or equal to zero) will be the button number that would be pressed when AutoDismissSeconds timer elapses
		/// </summary>
		public int AutoDismissButtonIndex
		{
			set { _simpleDlg.AutoDismissButtonIndex = value; }
			get { return _simpleDlg.AutoDismissButtonIndex; }
		}

		/// <summary>
		/// Performs the upkeep of the UI buttons and labels
		/// </summary>
		public void UpdateButtonsAndLabels()
		{
			_simpleDlg.UpdateButtonsAndLabels();
		}

		/// <summary>
		/// The container to show the dialog over.
		/// </summary>
		public System.Windows.Forms.Form Owner
		{
			set
			{
				DialogBaseForm f = _simpleDlg as DialogBaseForm;
				f.Owner = value;
				f.StartPosition = FormStartPosition.Manual;
				Rectangle bounds = Screen.GetBounds(value);
				f.Location = new Point( bounds.Location.X + (bounds.Width - f.Width) / 2, bounds.Location.Y + (bounds.Height - f.Height) / 2 );
			}
		}

		/// <summary>
		/// Call to show the dialog. This method will block until someone responds
		/// to the dialog and the dialog goes away.
		/// </summary>
		public void ShowDialog()
		{
			try
			{
				if( UseShadedBackground )
				{					
					_shade = GetShadedBackgroundToUse;

					_shade.Show();
				}

				(_simpleDlg as DialogBaseForm).TopMost = true;
				
				DoShowDialog();
			}
			catch( Exception e )
			{
				EventLogger.LogErr( "Exception occurred while displaying the dialog {0}", e.ToString() );
			}

			if( _simpleDlg != null )
			{
				DoClose();
			}

			if( _shade != null )
			{
				_shade.Close();

				_shade = null;
			}
		}

		/// <summary>
		/// Call to show the dialog.
		/// </summary>
		public void Show()
		{
			try
			{
				DialogBaseForm dlg = _simpleDlg as DialogBaseForm;

				if( UseShadedBackground )
				{
					_shade = GetShadedBackgroundToUse;

					_shade.Owner = dlg.Owner;

					_shade.Show();
				}

				dlg.TopMost = true;

				DoShow();
			}
			catch( Exception e )
			{
				EventLogger.LogErr( "Exception occurred while displaying the modeless dialog {0}", e.ToString() );
			}
		}

		/// <summary>
		/// Call to close the dialog.
		/// </summary>
		public void Close()
		{
			try
			{
				DoClose();

				if( _shade != null )
				{
					_shade.Close();

					_shade = null;
				}
			}
			catch( Exception e )
			{
				EventLogger.LogErr( "Exception occurred while closing the modeless dialog {0}", e.ToString() );
			}
		}

		/// <summary>
		/// Sets/Gets the button that was pressed
		/// </summary>
		public int ButtonPressed
		{
			set { _simpleDlg.ButtonPressed = value; }
			get { return _simpleDlg.ButtonPressed; }
		}

		/// <summary>
		/// Closes up the dialog and frees up resources
		/// </summary>
		public void CloseDialog()
		{
			try
			{
				DoClose();

				if( _shade != null )
				{
					_shade.Close();

					_shade = null;
				}
			}
			catch( Exception e )
			{
				EventLogger.LogErr( "Exception occurred while closing the dialog {0}", e.ToString() );
			}
		}

		#endregion

		
		#region Protected

		protected virtual ISimpleDialogSettings GetDialogToUse
		{
			get { return new FormSimpleDialog(); }
		}

		protected virtual Form GetShadedBackgroundToUse
		{
			get { return new FormShadedBackground(); }
		}

		protected virtual void DoShowDialog()
		{
			(_simpleDlg as FormSimpleDialog).ShowDialog();
		}

		protected virtual void DoShow()
		{
			(_simpleDlg as FormSimpleDialog).Show();
		}

		protected virtual void DoClose()
		{
			(_simpleDlg as FormSimpleDialog).Close();
		}

		protected virtual LoggingHelper EventLogger
		{
			get
			{
				if( _log == null )
				{
					_log = new LoggingHelper( LoggingName );
				}

				return _log;
			}
		}

		protected virtual string LoggingName
		{
			get { return "SimpleDialogHelper"; }
		}

		#endregion
	}
}
