namespace EPPDATABASECLIENTLib
{
    using System;

    // Summary:
    //     Enum for database service event type

    public enum EppDatabaseServiceEventType
    {
        // Summary:
        //     Unspecified event
        EPP_DB_UNSPECIFIED_EVENT = 0,
        //
        // Summary:
        //     Database compaction event
        EPP_DB_COMPACTION = 1,
        //
        // Summary:
        //     Database backup event
        EPP_DB_BACKUP = 2,
    }
}
