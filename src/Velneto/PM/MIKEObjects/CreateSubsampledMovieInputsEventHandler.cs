namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Contains the event handler for the OnCreateSubsampledMovieInputs event in IGreetingCardProductInstance
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void CreateSubsampledMovieInputsEventHandler(object sender, CreateSubsampledMovieInputsEventArgs args);
}
