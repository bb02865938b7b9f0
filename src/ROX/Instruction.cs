namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Instruction: what a program is asked to do with the ROX objects it loads or converts.
    /// </summary>
    public enum Instruction
    {
        AddObject,
        InstOpenFromFlashCard,
        applyEgressWorkflow
    }
}
