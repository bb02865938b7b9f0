namespace Velneto.PM.EnablerManagement
{
    /// <summary>
    /// The service levels of a destination by how far away its output is made: on the kiosk's site,
    /// then Network through UnknownPartner for the partners a host or APEX fulfils through.
    /// The values are the service-level ids of the destination tables.
    /// </summary>
    public enum GeoProximity
    {
        Onsite = 1,
        Network,
        Regional,
        Travel,
        Global,
        UnknownPartner
    }
}
