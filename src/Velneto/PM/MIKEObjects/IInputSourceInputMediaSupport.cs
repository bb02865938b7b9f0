/*
 * For a given device name, returns collection names and an input media count.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceInputMediaSupport
    {
        string[] CollectionsForDevice(string deviceName);

        int InputMediaCountForCollectionsForDevice(string deviceName);
    }
}
