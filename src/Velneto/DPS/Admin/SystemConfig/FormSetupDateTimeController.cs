using System;
using System.Collections;
using System.Globalization;

using Velneto.PM.GUIComponents;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Admin.SystemConfig
{
	/// <summary>
	/// FormSetupDateTimeController serves as controller class for the form, SetupDateTimeForm
	/// </summary>
	public class FormSetupDateTimeController : Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupDateTime.IController
	{
		private const int		YearMax = 2040;
		private const int		YearMin = 2005;
		private const int		MonthMax = 12;
		private const int		MonthMin = 1;
		private const int		DayMin = 1;
		private const int		MinuteMax = 59;
		private const int		MinuteMin = 0;
		private const int		HourMin = 0;
		private const int		HourMax = 23;

		private Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupDateTimeController");
		private Velneto.RetailPlatform.RpCommonCode.ITimeZoneSetup	_TimeZoneInterface = new Velneto.RetailPlatform.RpCommonCode.TimeZoneSetup();
		private Velneto.RetailPlatform.RpCommonCode.IDateTimeSetup	_DateTimeInterface = new Velneto.RetailPlatform.RpCommonCode.DateTimeSetup();
		private DateTime _dateTime;
		private bool _dirtyTimeZone = false;
		private bool _needData = true;

		public FormSetupDateTimeController(Navigator navigator) : base(navigator)
		{
		}

		public virtual void EnteringForm()
		{
			_dirtyTimeZone = false;
			_needData = true;
		}

		/// <summary>
		/// This property will retrieve a list of time zones from which the user can choose their own zone.
		/// </summary>
		public ArrayList TimeZoneList
		{
			get
			{
				try
				{
					ArrayList list = new ArrayList(100);
					string [] zones = _TimeZoneInterface.GetTimeZoneList();
					for( int i = 0; i < zones.Length; i++ )
					{
						if( zones[i] != null )
						{
							list.Add(zones[i]);
						}
					}
					list.Sort();
					return list;
				}
				catch( Exception e )
				{
					_logger.LogWarn("An error occurred while getting the time zone list. {0}", e.ToString() );
					return null;
				}
			}
		}

		/// <summary>
		/// This property returns the time zone that the user has selected.
		/// </summary>
		/// <returns>Selected time zone.</returns>
		public string CurrentTimeZone
		{
			get
			{
				try
				{
					return _TimeZoneInterface.GetCurrentTimeZone();
				}
				catch( Exception e )
				{
					_logger.LogWarn("An error occurred while getting the current time zone. {0}", e.ToString() );
					return null;
				}
			}
		}

		/// <summary>
		/// This property tells us whether the current setting for Time Zone uses
		/// Daylight Savings time.
		/// </summary>
		public bool UseDST
		{
			get
			{
				return _TimeZoneInterface.CurrentTimeZoneUsesDST();
			}
		}

		/// <summary>
		/// This method will verify wether a particular time zone uses
		/// Daylight Savings time.
		/// </summary>
		/// <param name="tz">
		/// Time zone to find
		/// </param>
		/// <returns>
		/// Whether the selected time zone uses DST or not.
		/// </returns>
		public virtual bool TimeZoneAllowsDST( string tz )
		{
			return _TimeZoneInterface.TimeZoneAllowsDST( tz );
		}

		/// <summary>
		/// This method allows the user to alter the current hour-time within
		/// the specified range. When the value goes below -1 it reset to the max
		/// hour range and vise versa.
		/// </summary>
		/// <param name="delta">
		/// Number representing the value by which to add or subtract the hour.
		/// </param>

		public virtual void ChangeHour( int delta )
		{
			int hour = _dateTime.Hour;

			hour += delta;

			if( hour < HourMin )
			{
				hour = HourMax;
			}
			if( hour > HourMax )
			{
				hour = HourMin;
			}

			_dateTime = new DateTime( _dateTime.Year, _dateTime.Month, _dateTime.Day, hour, _dateTime.Minute, HourMin );
		}

		/// <summary>
		/// This proprety is used to retrieve the currently selected date and hour time.
		/// </summary>
		/// <returns>
		/// Returns a property object of type DateTime.
		/// </returns>

		public virtual DateTime DateTime
		{
			get
			{
				if( _needData == true )
				{
					_dateTime = DateTime.Now;

					_needData = false;

					if( _dateTime.Year < YearMin )
					{
						ChangeYear( YearMin - _dateTime.Year );
					}
				}
				return _dateTime;
			}
		}

		/// <summary>
		/// This methos allows the user to alter the current calendar day.
		/// If the value is altered less then the minimal day (1) or passed the maximum days in a month, it will wrap around
		/// both ways.
		/// </summary>
		/// <param name="delta">
		/// Integer value to alter the current month by.
		/// </param>

		public virtual void ChangeDay( int delta )
		{
			int daysInMonth = System.DateTime.DaysInMonth(_dateTime.Year, _dateTime.Month);

			int day = _dateTime.Day;

			day += delta;

			if( day < DayMin )
			{
				day = daysInMonth;
			}
			if( day > daysInMonth )
			{
				day = DayMin;
			}

			_dateTime = new DateTime( _dateTime.Year, _dateTime.Month, day, _dateTime.Hour, _dateTime.Minute, MinuteMin );
		}

		/// <summary>
		/// This methos allows the user to alter the current calendar month.
		/// If the value is altered less then 1(min) or passed 12(Max), it will wrap around
		/// both ways.
		/// </summary>
		/// <param name="delta">
		/// Integer value to alter the current month by.
		/// </param>

		public virtual void ChangeMonth( int delta )
		{	
			int month = _dateTime.Month;
			month += delta;

			if( month < MonthMin )
			{
				month = MonthMax;
			}
			if( month > MonthMax )
			{
				month = MonthMin;
			}

			int day = _dateTime.Day;

			if( day > System.DateTime.DaysInMonth(_dateTime.Year, month) )
			{
				day = System.DateTime.DaysInMonth(_dateTime.Year, month);
			}
			_dateTime = new DateTime( _dateTime.Year, month, day, _dateTime.Hour, _dateTime.Minute, MinuteMin );
		}

		/// <summary>
		/// This method allows the user to alter the current hour minute.
		/// When the time goes to the upper or lower bounds, it will wrap around.
		/// </summary>
		/// <param name="delta">
		/// Integer value to alter the current time value by.
		/// </param>

		public virtual void ChangeMinute( int delta )
		{
			int minute = _dateTime.Minute;

			minute += delta;

			if( minute < MinuteMin )
			{
				minute = MinuteMax;
			}
			if( minute > MinuteMax )
			{
				minute = MinuteMin;
			}

			_dateTime = new DateTime( _dateTime.Year, _dateTime.Month, _dateTime.Day, _dateTime.Hour, minute, MinuteMin );
		}

		/// <summary>
		/// This method allows the user to alter the current calendar year value by chaning it by
		/// a certain amount.
		/// The year value has a cap. If the year goes past the bounds, it will wrap around
		/// both ways.
		/// </summary>
		/// <param name="delta">
		/// Integer value to alter the current month by.
		/// </param>

		public virtual void ChangeYear( int delta )
		{
			int year = _dateTime.Year;
			year += delta;
			if( year < YearMin )
			{
				year = YearMax;
			}
			if( year > YearMax )
			{
				year = YearMin;
			}

			int day = _dateTime.Day;

			if( day > System.DateTime.DaysInMonth(year, _dateTime.Month) )
			{
				day = System.DateTime.DaysInMonth(year, _dateTime.Month);
			}

			_dateTime = new DateTime( year, _dateTime.Month, day, _dateTime.Hour, _dateTime.Minute, MinuteMin );
		}

		/// <summary>
		/// This method allows the user to configure the current Time Zone.
		/// It takes the Time Zone and a boolean that determines wether
		/// the current time zone allows for Daylight Savings time.
		/// </summary>
		/// <param name="tz">
		/// Time zone to configure.
		/// </param>
		/// <param name="dstEnabled">
		/// valid values true/false. Boolean value to determine if the current time zone uses Daylight Savings time.
		/// </param>

		public void ChangeTimeZone( string tz, bool dstEnabled )
		{
			_TimeZoneInterface.UpdateTZSelected( tz, dstEnabled );
			_dirtyTimeZone = true;
		}

		/// <summary>
		/// This method save the selected date and time inside a regestry value through
		/// DateTimeSetup.
		/// Note:
		/// Restart is currently required for the settings to report to the
		/// system.
		/// </summary>
		public void SaveBtnClicked()
		{
			try
			{
				if( _dirtyTimeZone == true )
				{
					_TimeZoneInterface.SaveTimeZoneSettings();
				
					// make sure the cached data is cleared before we set the datetime, 
					//  otherwise you create a race condition where we set the datetime from 
					//  cached data and the system datetime doesn't match the tz, which will in 
					//  turn reset the cached data without the tz change.
					CultureInfo cultureInfo = CultureInfo.CurrentCulture;

					cultureInfo.ClearCachedData();
				}

				_DateTimeInterface.DateTime = _dateTime;

				_DateTimeInterface.SaveDateTimeSettings();
			}
			catch( Exception e )
			{
				_logger.LogErr("Exception occurred while saving the selected settings. {0}", e.ToString() );
			}
			HandlePrevious();
		}

		/// <summary>
		/// This method navigates to the previous page.
		/// </summary>

		public void CancelBtnClicked()
		{
			HandlePrevious();
		}

		/// <summary>
		/// This method is inherited from the base class which was implemented for future purpose. 
		/// </summary>
		/// <returns>
		/// returns ViewChange object
		/// </returns>
		public virtual ViewChange ShouldShowForm()
		{
			return ViewChange.NotProcessed;
		}
	}
}
