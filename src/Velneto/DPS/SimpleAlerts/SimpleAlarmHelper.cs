using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.SimpleAlerts
{
	/// <summary>
	/// Different types of severities an alarm can have
	/// </summary>
	public enum AlarmSeverityEnum
	{
		High, 
		Medium, 
		Low,
		Fatal = High // the XL alarms screen's spelling
	};


	/// <summary>
	/// Describes the CD category for the alarm in question
	/// </summary>
	public enum CDAlarmType
	{
		RetailerCD, 
		PictureCD,
		Yes = RetailerCD // the XL alarms screen's spelling: a retailer CD alarm
	};

	/// <summary>
	/// A simple structure to encapsulate the alarm related data
	/// </summary>
	public interface ISimpleAlarmItem
	{
		CDAlarmType CDAlarm { get; }
		string Code					{ set; get; }
		string OrderID				{ set; get; }
		AlarmSeverityEnum Severity	{ set; get; }
		string Description			{ get; }
		string DescriptionText		{ get; }
		string Device				{ set; get; }
		string DeviceText			{ set; get; }
		ALARMOBJECTSLib.IEpxAlarm Alarm    { get; set; }
		string NavigateToView		{ get; set; }
		DateTime Timestamp			{ set; get; }
	}
}
