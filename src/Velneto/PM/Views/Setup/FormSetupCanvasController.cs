using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The Controller class for the Setup Canvas Form.
    /// </summary>
	public class FormSetupCanvasController : SetupKioskFormController, FormSetupCanvas.IController
	{
        LoggingHelper _logger;
        private bool _galleryWrapEnabled;
        private bool _fullBleedEnabled;
        private bool _borderEnabled;
        private double _borderSize;
        private double _minIncrement;
        private double _maxIncrement;
        private double _galleryWrap;
        private bool _framedWrapEnabled;
        private bool _matteFauxWrapEnabled;
        private double _framedWrap = 1.25;
        private double _matteFauxWrap = 1.25;


		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="navigator">Navigator</param>
        public FormSetupCanvasController(Navigator navigator)
            : base(navigator)
		{
            _logger = new LoggingHelper("FormSetupCanvasController");
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets/Sets the value of the Border Size
		/// </summary>
		public double borderSize
		{
			get { return _borderSize; }
			set
			{
				_borderSize = value;
			}
		} // borderSize property

		/// <summary>
		/// Gets/Sets the value of the Gallery Wrap
		/// </summary>
        public double galleryWrap
		{
			get { return _galleryWrap; }
			set
			{
				_galleryWrap = value;
			}
		} // galleryWrap property

		/// <summary>
		/// Gets/Sets the value of the Gallery Wrap Enabled flag
		/// </summary>
        public bool galleryWrapEnabled
		{
			get { return _galleryWrapEnabled; }
			set
			{
				_galleryWrapEnabled = value;
			}
		} // galleryWrapEnabled property

		/// <summary>
		/// Gets/Sets the value of the Full Bleed Enabled flag
		/// </summary>
        public bool fullBleedEnabled
		{
			get { return _fullBleedEnabled; }
			set
			{
				_fullBleedEnabled = value;
			}
		} // fullBleedEnabled property

		/// <summary>
		/// Gets/Sets the value of the Border Enabled flag
		/// </summary>
        public bool borderEnabled
		{
			get { return _borderEnabled; }
			set
			{
				_borderEnabled = value;
			}
		} // borderEnabled property

		/// <summary>
		/// Gets the value of the Max increment
		/// </summary>
		public double MaxIncrement
		{
			get { return this._maxIncrement; }
		} // Max property

		/// <summary>
		/// Gets the value of the Min increment
		/// </summary>
		public double MinIncrement
		{
			get { return this._minIncrement; }
		} // Min property

		/// <summary>
		/// Gets the value of the FramedWrap enabled value.
		/// </summary>
		public bool FramedWrapEnabled
		{
			get { return _framedWrapEnabled; }
		}	// FramedWrapEnabled Property

		/// <summary>
		/// Gets/Sets the value of the FramedWrap
		/// </summary>
        public double framedWrap
		{
			get { return _framedWrap; }
			set
			{
				_framedWrap = value;
			}
		} // framedWrap property

		/// <summary>
		/// Gets the value of the MatteFauxWrap enabled value.
		/// </summary>
		public bool MatteFauxWrapEnabled
		{
			get { return _matteFauxWrapEnabled; }
		}	// MatteFauxWrapEnabled Property


		/// <summary>
		/// Gets/Sets the value of the MatteFauxWrap
		/// </summary>
        public double matteFauxWrap
		{
			get { return _matteFauxWrap; }
			set
			{
				_matteFauxWrap = value;
			}
		} // matteFauxWrap property
		#endregion


		#region Public Methods

		/// <summary>
		/// Initializes the Controller when the form is entered.
		/// </summary>
		public virtual void EnteringForm()
		{
			_galleryWrapEnabled = CanvasPrintsSettings.galleryWrapEnabled;
			_borderEnabled = CanvasPrintsSettings.borderEnabled;
			_fullBleedEnabled = CanvasPrintsSettings.fullBleedEnabled;
			_maxIncrement = CanvasPrintsSettings.MaxIncrement;
			_minIncrement = CanvasPrintsSettings.MinIncrement;
			_galleryWrap = CanvasPrintsSettings.galleryWrap;
			_borderSize = CanvasPrintsSettings.borderSize;




			///Set FramedWrapEnabled based on if any framed, bordered or auto collage canvas user mode is enabled
			if (
					UserModeSettings.IsEnabled("UM_CANVAS_POSTER_FRAMED_APP_BTC_ENABLED")
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_FRAMED_APP_BTC3_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_FRAMED_APP_BTC5_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_BORDERED_CANVAS_APP_BTC_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_BORDERED_CANVAS_APP_BTC3_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_BORDERED_CANVAS_APP_BTC5_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_AUTO_COLLAGE_APP_BTC_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_AUTO_COLLAGE_APP_BTC3_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_AUTO_COLLAGE_APP_BTC5_ENABLED")
					)
					
			{
				_framedWrapEnabled = true;
			}
			else
			{
				_framedWrapEnabled = false;
			}


			///Set MatteFauxWrapEnabled based on if any matte faux canvas user mode is enabled
			if (
					UserModeSettings.IsEnabled("UM_CANVAS_POSTER_MATTE_FAUX_APP_BTC_ENABLED")
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_MATTE_FAUX_APP_BTC3_ENABLED") 
					|| UserModeSettings.IsEnabled("UM_CANVAS_POSTER_MATTE_FAUX_APP_BTC5_ENABLED")
					)
			{
				_matteFauxWrapEnabled = true;
			}
			else
			{
				_matteFauxWrapEnabled = false;
			}

			// Pull values from the SQL DB if _framedWrapEnabled
			if (_framedWrapEnabled)
			{
				SqlConnection con = null;
				SqlCommand cmd = null;
				try
				{
					/// Get SQL settings from DLX
					con = new SqlConnection("Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
					con.Open();

					cmd = new SqlCommand("SELECT * from [dbo].[ProductDestinationProperty] WHERE [destination] = 'CanvasPosterLP' AND [propertyname] = 'WrapAmount'", con);
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						reader.Read();	//throws invalidoperationexception if no records
						string WrapAmountString = reader["propertyvalue"].ToString();
						double DbWrapAmount = (double)Math.Round(Convert.ToDecimal(WrapAmountString), 3);
						_framedWrap = DbWrapAmount;
					}
				}
				catch (Exception e)
				{
					_logger.LogErr("Error accessing sql database: " + e.ToString());
				}
				finally
				{
					if (con != null)
						con.Dispose();
					if (cmd != null)
						cmd.Dispose();
				}
			}

			//Pull values from the SQL DB if _MatteFauxWrapEnabled
			if (_matteFauxWrapEnabled)
			{
				SqlConnection con = null;
				SqlCommand cmd = null;
				try
				{
					/// Get SQL settings from DLX
					con = new SqlConnection("Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
					con.Open();

					cmd = new SqlCommand("SELECT * from [dbo].[ProductDestinationProperty] WHERE [destination] = 'MatteFauxCanvasPosterLP' AND [propertyname] = 'WrapAmount'", con);
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						reader.Read();	//throws invalidoperationexception if no records
						string WrapAmountString = reader["propertyvalue"].ToString();
						double DbWrapAmount = (double)Math.Round(Convert.ToDecimal(WrapAmountString), 3);
						_matteFauxWrap = DbWrapAmount;
					}
				}
				catch (Exception e)
				{
					_logger.LogErr("Error accessing sql database: " + e.ToString());
				}
				finally
				{
					if (con != null)
						con.Dispose();
					if (cmd != null)
						cmd.Dispose();
				}
			}
			// Set both Framed Wrap and MatteFaux Wrap to be the same
			if (_framedWrapEnabled && _matteFauxWrapEnabled)
			{
				// we decided FW and MFW wrap settings should be the same, so do it here
				if (_matteFauxWrap != _framedWrap)
				{
					SqlConnection con = null;
					SqlCommand cmd = null;
					try
					{
						/// Update SQL settings in DLX
						con = new SqlConnection("Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
						con.Open();

						cmd = new SqlCommand("UPDATE [dbo].[ProductDestinationProperty] SET [propertyvalue] = @propertyValue " +
						"WHERE [destination] = 'MattefauxCanvasPosterLP' AND [propertyname] = 'WrapAmount'", con);
						cmd.Parameters.AddWithValue("@propertyValue", _framedWrap.ToString());
						bool res = (cmd.ExecuteNonQuery() == 1);
					}
					catch (Exception e)
					{
						_logger.LogErr("Error accessing sql database: " + e.ToString());
					}
					finally
					{
						if (con != null)
							con.Dispose();
						if (cmd != null)
							cmd.Dispose();
						// update the control variable for MatteFauxWrap
						_matteFauxWrap = _framedWrap;
					}
				}
			} 
		}

		public virtual bool SaveAllSettings()
		{
			CanvasPrintsSettings.galleryWrapEnabled = _galleryWrapEnabled;
			CanvasPrintsSettings.fullBleedEnabled = _fullBleedEnabled;
			CanvasPrintsSettings.borderEnabled = _borderEnabled;
			CanvasPrintsSettings.borderSize = _borderSize;
			CanvasPrintsSettings.galleryWrap = _galleryWrap;
			/// On exit of this form,
			/// if _framedWrapEnabled, then store DB wrap value to DLX
			if (_framedWrapEnabled)
			{
				SqlConnection con = null;
				SqlCommand cmd = null;
				try
				{
					/// Update SQL settings in DLX
					con = new SqlConnection("Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
					con.Open();

					//update DLX with new values
					cmd = new SqlCommand("UPDATE [dbo].[ProductDestinationProperty] SET [propertyvalue] = @propertyValue " +
					"WHERE [destination] = 'CanvasPosterLP' AND [propertyname] = 'WrapAmount'", con);
					cmd.Parameters.AddWithValue("@propertyValue", _framedWrap.ToString());
					bool res = (cmd.ExecuteNonQuery() == 1);
					cmd.Dispose();
					cmd = null;
					// Then write the max increment for reporting to new value
					double diff = CanvasPrintsSettings.MaxIncrement - _framedWrap;
					cmd = new SqlCommand("UPDATE [dbo].[ProductProperty] SET [propertyvalue] = @propertyValue " +
					"WHERE [propertyname] = 'CanvasBorderSize'", con);
					cmd.Parameters.AddWithValue("@propertyValue", diff.ToString());
					res = (cmd.ExecuteNonQuery() == 1);
				}
				catch (Exception e)
				{
					_logger.LogErr("Error accessing sql database: " + e.ToString());
				}
				finally
				{
					if (con != null)
						con.Dispose();
					if (cmd != null)
						cmd.Dispose();
				}
			}
			if (_matteFauxWrapEnabled)
			{
				SqlConnection con = null;
				SqlCommand cmd = null;
				try
				{
					/// Update SQL settings in DLX
					con = new SqlConnection("Initial Catalog=DLX;Data Source=(local);Integrated Security=SSPI");
					con.Open();

					//update DLX with new values
					cmd = new SqlCommand("UPDATE [dbo].[ProductDestinationProperty] SET [propertyvalue] = @propertyValue " +
					"WHERE [destination] = 'MattefauxCanvasPosterLP' AND [propertyname] = 'WrapAmount'", con);
					cmd.Parameters.AddWithValue("@propertyValue", _matteFauxWrap.ToString());
					bool res = (cmd.ExecuteNonQuery() == 1);
				}
				catch (Exception e)
				{
					_logger.LogErr("Error accessing sql database: " + e.ToString());
				}
				finally
				{
					if (con != null)
						con.Dispose();
					if (cmd != null)
						cmd.Dispose();
				}
			}
			return true;
		}

        /// <summary>
        /// Perform the actions of the buttons.
        /// </summary>
        public override void HandleAction()
        {
			base.HandleAction();
        }
		#endregion Public Methods
	}
}
