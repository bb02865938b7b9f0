namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// How finely the Net2Retail alarm manager splits communication-failure alarms (Net2RetailStatic\CommunicationFailureAlarmLevel):
    /// one alarm in all, one per net id, or one per net id and service.
    /// </summary>
    public enum CommunicationFailureAlarmLevel
    {
        RaiseOnlyOneAlarm,
        RaiseAlarmsByNetId,
        RaiseAllAlarms
    }
}
