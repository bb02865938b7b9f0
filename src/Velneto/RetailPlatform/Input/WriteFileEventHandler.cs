namespace Velneto.RetailPlatform.Input
{
    /// <summary>Handles the events of ISource.WriteDataToFile.</summary>
    public delegate void WriteFileEventHandler(object sender, WriteFileEventArgs e);
}
