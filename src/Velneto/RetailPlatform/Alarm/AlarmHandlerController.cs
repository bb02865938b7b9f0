using System;
using System.Windows.Forms;
using System.Data;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using ALARMOBJECTSLib;
using EPXCONFIGLib;
using EKC_C_TEXTMGRCTRLLib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Alarm
{
    /// <summary>
    /// This controller serves as an Adapter between the AlarmHandler form and the AlarmMonitor
    /// </summary>
    public class AlarmHandlerController : KioskFormController , FormAlarmHandler.IAlarmHandlerController
    {
        public AlarmHandlerController( Navigator navigator )
            :base ( navigator )
        {
            // Get the EventLogger
            m_EventLogger = new LoggingHelper("AlarmHandlerController");
        }

        /// <summary>
        /// This function decides whether the alarm handler view is shown. If the alarm has no
        /// response choices and the settings say so, the alarm handler is closed.
        /// </summary>
        /// <returns>The view change to apply</returns>
        public ViewChange InitializeKioskFormView()
        {
            string[] alarmChoices = GetAlarmChoices();
            if ( ( alarmChoices != null ) && ( alarmChoices.Length != 0 ) )
            {
                return ViewChange.None;
            }

            bool skipAlarm = Cfg.GetBool( "AlarmSettings", "SkipAlarmsWithNoChoices", true );
            if ( skipAlarm )
            {
                CloseAlarmHandler();
                return ViewChange.Skip;
            }
            return ViewChange.None;
        }

        #region IAlarmHandlerController Members

        /// <summary>
        /// This function gets the current alarm's message such that it can be displayed.
        /// </summary>
        /// <returns>substituted message</returns>
        public string GetAlarmMessage()
        {
            IEpxAlarm       pAlarm = (IEpxAlarm)State[ "AlarmObject" ];
            string      strFinalResult = "";

            if ( pAlarm != null )
            {
                if ( _alarmTextDB != null )
                {
                    string alarmNumber = "";
                    try
                    {
                        alarmNumber = (string)pAlarm.get_value( "number" );
                    }
                    catch( Exception GetAlarmMessageException )
                    {
                        // Log the Exception
                        m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmMessage() - Failed to get alarm number from alarm object. Exception Log: {0}", GetAlarmMessageException.ToString() );

                        return strFinalResult;
                    }
                    string strAlarmMessageKey = "DESC" + alarmNumber;
                    try
                    {
                        strFinalResult = _alarmTextDB.LoadString( strAlarmMessageKey ) ?? "";
                    }
                    catch( Exception LoadStringException  )
                    {
                        // Log the Exception
                        m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmMessage() - Failed to load string {0} from text database. Exception log: {1}", strAlarmMessageKey, LoadStringException.ToString() );

                        return strFinalResult;
                    }
                    strFinalResult = SubstituteTokens( strFinalResult );
                }
                else
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmMessage() - Null Text Database object." );
                }
            }
            else
            {
                m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmMessage() - Null current alarm object from Alarm Monitor." );
            }

            return strFinalResult;
        }

        /// <summary>
        /// This function gets the current alarm's ( Epx Alarm object ) additional info
        /// from the alarm bag ( Internal alarm bag ). 
        /// </summary>
		/// <param name="key">The key name part of the name - value pair</param>
        /// <returns>Additional ( alarm bag ) info of the current Epx alarm.</returns>
        public object GetAdditionalInfoFromBag( string key )
        {
            IEpxAlarm alarm = (IEpxAlarm)State[ "AlarmObject" ];
            object       info = null;

            try
            {
                info = alarm.get_value( key );
            }
            catch
            {

            }
            return info;
        }


        /// <summary>
        /// This function gets the current alarm's ( Epx Alarm object ) possible response
        /// choices from the alarmResponseHelper object.
        /// </summary>
        /// <returns>Possible Response Choice Array from alarmResponseHelper </returns>
        public string[] GetAlarmChoices()
        {
            IEpxAlarm				pAlarm = (IEpxAlarm)State[ "AlarmObject" ];
            EpxAlarmResponseHelperClass alarmResponseHelper = new EpxAlarmResponseHelperClass();

            try
            {
                alarmResponseHelper.Init( pAlarm );
            }
            catch( Exception alarmResponseHelperInitException )
            {
                // Log the Exception
                m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - alarmResponseHelper object init call failed. Exception Log: {0} ", alarmResponseHelperInitException.ToString() );

                return null;
            }

            if( ( pAlarm != null ) && ( alarmResponseHelper != null ) )
            {
                int iChoices = 0;
                try
                {
                    iChoices = alarmResponseHelper.GetChoiceCount();
                }
                catch( Exception GetChoiceCountException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - alarmResponseHelper object GetChoiceCount call failed. Exception Log: {0} ", GetChoiceCountException.ToString() );

                    return null;
                }
                if( iChoices > 0 )
                {
                    string[] AlarmChoices = new String[ iChoices ];
                    for( int i = 0; i < iChoices; ++i )
                    {
                        string strChoice = "";
                        try
                        {
                            strChoice = alarmResponseHelper.GetChoice( i );
                        }
                        catch( Exception GetChoiceException )
                        {
                            // Log the Exception
                            m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - alarmResponseHelper object GetChoice call failed for index of {0}. Exception Log: {1} ", i, GetChoiceException.ToString() );

                            return null;
                        }
                        if ( _alarmTextDB != null )
                        {
                            string finalAlarmChoice = "";
                            try
                            {
                                finalAlarmChoice = _alarmTextDB.LoadString( strChoice );
                            }
                            catch( Exception LoadStringException  )
                            {
                                // Log the Exception
                                m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - Failed to load string {0} from text database. Exception log: {1}", strChoice, LoadStringException.ToString() );

                                return null;
                            }
                            if ( finalAlarmChoice != null )
                            {
                                strChoice = SubstituteTokens( finalAlarmChoice );
                            }
                        }
                        AlarmChoices[ i ] = strChoice;
                    }
                    return AlarmChoices;
                }
            }
            else
            {
                m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - Null alarm object from Alarm Monitor or nll alarmResponseHelper object." );
            }
            return null;
        }


        /// <summary>
        /// This function calls the alarmResponseHelper object to return the selected alarm choice, 
        /// clears the alarm and call CloseAlarmHandler() to end the alarm handler task.
        /// </summary>
		/// <param name="alarmChoiceIndex">Selected response choice index</param>
        public void SetSelectedAlarmChoice( int alarmChoiceIndex )
        {
            IEpxAlarm				pAlarm = (IEpxAlarm)State[ "AlarmObject" ];
            EpxAlarmResponseHelperClass alarmResponseHelper = new EpxAlarmResponseHelperClass();

            try
            {
                alarmResponseHelper.Init( pAlarm );
            }
            catch( Exception alarmResponseHelperInitException )
            {
                // Log the Exception
                m_EventLogger.LogEvent( EventSeverity.Error, "In SetSelectedAlarmChoice() - alarmResponseHelper object init call failed. Exception Log: {0} ", alarmResponseHelperInitException.ToString() );

                return;
            }

            if( ( pAlarm != null ) && ( alarmResponseHelper != null ) )
            {
                string strSelectedChoice = "";
                try
                {
                    strSelectedChoice = alarmResponseHelper.GetChoice( alarmChoiceIndex );
                }
                catch( Exception GetChoiceException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In SetSelectedAlarmChoice() - alarmResponseHelper object GetChoice call failed for index of {0}. Exception Log: {1} ", alarmChoiceIndex, GetChoiceException.ToString() );

                    return;
                }
                try
                {
                    alarmResponseHelper.SetSelectedChoice( strSelectedChoice );
                }
                catch( Exception SetSelectedChoiceException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In SetSelectedAlarmChoice() - alarmResponseHelper object SetSelectedChoice call failed for alarm choice of {0}. Exception Log: {1} ", strSelectedChoice, SetSelectedChoiceException.ToString() );

                    return;
                }
            }
            else
            {
                m_EventLogger.LogEvent( EventSeverity.Error, "In SetSelectedAlarmChoice() - Null alarm object from Alarm Monitor or null alarmResponseHelper object." );
            }

            try
            {
                pAlarm.Clear();
            }
            catch( Exception ClearException )
            {
                // Log the Exception
                m_EventLogger.LogEvent( EventSeverity.Error, "In SetSelectedAlarmChoice() - Clear call failed for alarm object. Exception Log: {0} ", ClearException.ToString() );

                return;
            }
            CloseAlarmHandler();
        }

        /// <summary>
        /// This function end the alarm handler side task.  It also clears the alarm if the
        /// alarm object is not null.
        /// </summary>
        public void CloseAlarmHandler()
        {
            //
            // Remove the event listener
            //
            AlarmMonitor alarmMonitor = AlarmMonitor.Instance;
            alarmMonitor.AlarmCleared -= new EventHandler( OnAlarmCleared );

            //
            // Remove the event alarm updated from the alarm monitor
            //
            alarmMonitor.AlarmUpdated -= new EventHandler( OnAlarmUpdated );

            IEpxAlarm x = (IEpxAlarm)State[ "AlarmObject" ];

            if( x != null )
            {
                try
                {
                    x.Clear();
                }
                catch( Exception ClearException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In CloseAlarmHandler() - Clear call failed for alarm object. Exception Log: {0} ", ClearException.ToString() );

                    EndTask( TaskEndOptions.EndSideTask );
                }
            }
            EndTask( TaskEndOptions.EndSideTask );

            // Log it
            m_EventLogger.LogEvent( EventSeverity.Informational, "AlarmHandler is being closed." );
        }


        /// <summary>
        /// This function registers the AlarmCleared event and the AlarmUpdated event with the alarm monitor
        /// </summary>
        public void RegisterAlarmEvents()
        {

            // Add an event listener
            AlarmMonitor alarmMonitor = AlarmMonitor.Instance;
            alarmMonitor.AlarmCleared += new EventHandler( OnAlarmCleared );

            // Register the event with the event monitor
            alarmMonitor.AlarmUpdated += new EventHandler( OnAlarmUpdated );
        }

        /// <summary>
        /// This function initializes the Alarm UI Text Database based on alarm type ( Store, Service or Production )
        /// during run time
        /// </summary>
        public void InitAlarmUIDatabase( )
        {
            IEpxAlarm alarm = (IEpxAlarm)State[ "AlarmObject" ];

            _alarmTextDB = null;

            if( alarm == null )
            {
                m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Null current alarm object in AlarmMonitor." );

                return;
            }

            string alarmNumber = "";
            try
            {
                alarmNumber = (string)alarm.get_value( "number" );
            }
            catch( Exception GetAlarmNumberException )
            {
                // Log the Exception
                m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Failed to get alarm number from alarm object. Exception Log: {0}", GetAlarmNumberException.ToString() );
            }

            string strKeyPart = "AlarmSettings" + @"\" + "Alarms" + @"\" + alarmNumber;
            string strDB = Cfg.GetString( strKeyPart, "AlarmTextDB" );

            if ( strDB == null )
            {
                EpxConfigClass config = new EpxConfigClass();

                string strSection = @"\Localization" + @"\";
                try
                {
                    strSection += (string)alarm.get_value( "componentname" );
                }
                catch( Exception GetAlarmComponentNameException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Failed to get alarm componentname from alarm object. Exception Log: {0}", GetAlarmComponentNameException.ToString() );
                }
                strSection += @"\" + "TextDB";

                try
                {
                    strDB = (string)config.GetValue( strSection );
                }
                catch( Exception GetValueException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Failed GetValue of {0} call to EpxConfig object. Exception Log: {1}", strSection, GetValueException.ToString() );
                }
            }

            _alarmTextDB = new TextMgrCtrlClass();

            if ( _alarmTextDB != null )
            {
                try
                {
                    _alarmTextDB.OpenDataBase( strDB );
                }
                catch( Exception OpenDataBaseException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Failed OpenDataBase call to database of {0}. Exception Log: {1}", strDB, OpenDataBaseException.ToString() );
                }

                _alarmTextDB.Language = "English";
            }
            else
            {
                m_EventLogger.LogEvent( EventSeverity.Error, "In InitAlarmUIDatabase() - Failed to create TextMgrCtrlClass object." );
            }
        }

        /// <summary>
        /// Raised when the current alarm is updated by the alarm monitor.
        /// </summary>
        public event EventHandler ControllerAlarmUpdated;

        #endregion

		#region Functions

        /// <summary>
		/// Local method for comparing if two alarm objects are the same.
		/// </summary>
		/// <param name="alarmObj1">The alarm object to compare from</param>
		/// <param name="alarmObj2">The alarm object to compare to</param>
		/// <returns>Whether the two alarm objects are the same</returns>
		private bool IsSameAlarm( IEpxAlarm alarmObj1, IEpxAlarm alarmObj2 )
		{
			bool result = false;

			if ( ( alarmObj1 != null ) && ( alarmObj2 != null ) )
			{
                object alarmIDForObj1 = null;
                object alarmIDForObj2 = null;
                try
                {
                    alarmIDForObj1 = alarmObj1.get_value( "alarmid" );
                    alarmIDForObj2 = alarmObj2.get_value( "alarmid" );
                }
                catch( Exception AlarmIDException )
                {
                    // Log the Exception
                    m_EventLogger.LogEvent( EventSeverity.Error, "In IsSameAlarm() - Failed to get alarmid from alarm object. Exception Log: {0}", AlarmIDException.ToString() );

                    return false;
                }

                if( alarmIDForObj1.ToString() == alarmIDForObj2.ToString() )
				{
					result = true;
				}
			}

			return result;
		}


		/// <summary>
		/// Local handler for when alarm cleared event is encountered.
		/// </summary>
		/// <param name="alarmObject">The alarm object that was cleared</param>
		/// <param name="e">The event arguments</param>
		private void OnAlarmCleared( object alarmObject, EventArgs e )
		{
			IEpxAlarm alarm = (IEpxAlarm)State[ "AlarmObject" ];

			// Check to see if this is the event that interests us.
			if ( IsSameAlarm( alarm, (IEpxAlarm)alarmObject ) )
			{
				//
				// Remove the event listener
				//
				AlarmMonitor alarmMonitor = AlarmMonitor.Instance;
				alarmMonitor.AlarmCleared -= new EventHandler( OnAlarmCleared );

				//
				// Remove the event alarm updated from the alarm monitor
				//
				alarmMonitor.AlarmUpdated -= new EventHandler( OnAlarmUpdated );

				//
				// Release the alarm object
				//
				if ( alarm != null )
				{
					alarm = null;
				}

				EndTask( TaskEndOptions.EndSideTask );

                // Log it
                m_EventLogger.LogEvent( EventSeverity.Informational, "AlarmHandler is being closed." );
			}
		}



		/// <summary>
		/// Local handler for when alarm updated event is encountered.
		/// </summary>
		/// <param name="alarmObject">The alarm object that was updated</param>
		/// <param name="e">The event arguments</param>
		private void OnAlarmUpdated( object alarmObject, EventArgs e )
		{
			// Is it the same alarm?
			IEpxAlarm alarm = (IEpxAlarm)State[ "AlarmObject" ];

			// Check to see if this is the event that interests us.
			if ( IsSameAlarm( alarm, (IEpxAlarm)alarmObject ) )
			{
                if( ControllerAlarmUpdated != null )
                {
                    ControllerAlarmUpdated( this, null );
                }
			}
		}

		/// <summary>
		/// This private function subtitutes all of the alarm message tokens.
		/// </summary>
		/// <param name="strInput">input message</param>
		/// <returns>string</returns>
		//****************************************************************
		private string SubstituteTokens( string strInput )
		{
			// Call the helper function twice, once for text tokens ('%') and
			// once for resource DB tokens ('#').
			string result = SubstituteTokensHelper( strInput, '%' );
			result = SubstituteTokensHelper( result, '#' );
			return( result );
		}
    
		// This private function subtitutes all of the alarm message tokens - for
		// one token type.
		private string SubstituteTokensHelper( string strInput, char tokenChar )
		{
			string result = "";
			int index1 = 0;
			int strLen = strInput.Length;
			int lenLeft = strLen - index1;

			while( true )
			{
				int nextToken = strInput.IndexOf( tokenChar, index1, lenLeft );

				// if we can't find any more tokens, we're done...
				if ( nextToken < 0 )
				{
					break;
				}

				// copy what comes before the token
				result += strInput.Substring( index1, nextToken - index1 );

				// find the end of the token - either a space or another token-
				// begin character
				char[] endOfTokenChars = new char[2] { tokenChar, ' ' };
				index1 = nextToken + 1;
				lenLeft = strLen - index1;
				int nextEnd = strInput.IndexOfAny( endOfTokenChars, index1, lenLeft );

				// find the extent of the token key
				int tokenKeyLen;
				if ( nextEnd >= 0 )
				{
					tokenKeyLen = nextEnd - nextToken - 1;
				}
				else
				{
					tokenKeyLen = strLen - nextToken - 1;
				}

				// get the token key
				string tokenKey = strInput.Substring( nextToken + 1, tokenKeyLen );

				// replace text token
				string replacedToken = "TOKEN";		//default
				if ( tokenChar == '%' )
				{
					// get token value
					IEpxAlarm pAlarm = (IEpxAlarm)State[ "AlarmObject" ];
                    try
                    {
                        replacedToken = (string)pAlarm.get_value( tokenKey );
                    }
                    catch( Exception TokenException )
                    {
                        // Log the Exception
                        m_EventLogger.LogEvent( EventSeverity.Error, "In SubstituteTokensHelper() - Failed to get alarm bag value {0} from alarm object. Exception Log: {1}", tokenKey, TokenException.ToString() );
                    }
				}

				// resource string
				else if ( tokenChar == '#' )
				{
					// get the string from the database
                    try
                    {
                        replacedToken = _alarmTextDB.LoadString( tokenKey );
                    }
                    catch( Exception LoadStringException  )
                    {
                        // Log the Exception
                        m_EventLogger.LogEvent( EventSeverity.Error, "In GetAlarmChoices() - Failed to load string {0} from text database. Exception log: {1}", tokenKey, LoadStringException.ToString() );                    
                    }
				}

				// copy the replaced token to the result
				result += replacedToken;

				// if we found no space after the token, we must be at the end...
				if ( nextEnd < 0 )
				{
					return( result );
				}

				// if we found a space after the token, we skip the space...
				else
				{
					if ( strInput[nextEnd] == tokenChar )
					{
						index1 = nextEnd + 1;
					}
					else
					{
						index1 = nextEnd;
					}
					lenLeft = strLen - index1;
				}
			}

			result += strInput.Substring( index1, lenLeft );
			return( result );
		}
		#endregion

		#region Private and protected member variables

        /// <summary>
        /// This private object is the alarm handler text database
        /// </summary>
        private ITextMgrCtrl _alarmTextDB;

        /// <summary>
        /// Event Logger for this Class
        /// </summary>
        private LoggingHelper m_EventLogger = null;

		#endregion
    }
}
