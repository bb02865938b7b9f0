namespace Velneto.RetailPlatform.Instrumentation
{
    public enum LogMode
    {
        BY_COUNT,
        BY_TIME
    }
}
