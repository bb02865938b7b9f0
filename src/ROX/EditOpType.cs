namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) EditOpType: the kind of an edit operation of a ROX edit cycle.
    /// </summary>
    public enum EditOpType
    {
        Add,
        Always_also_use_preset_settings,
        Append,
        Create,
        EO_PASS_THRU,
        EndOfOps,
        NoOp,
        Other,
        Param,
        REPLACE,
        Remove,
        Render,
        Uncommit,
        commit,
        conversion,
        enzuser,
        kEdAddXform,
        kReorderToLast,
        remote
    }
}
