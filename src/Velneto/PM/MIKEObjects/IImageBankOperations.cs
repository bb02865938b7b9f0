/*
 * Internal counterpart to IImageBank that adds or removes one input source at a time.
 */
namespace Velneto.PM.MIKEObjects
{
    internal interface IImageBankOperations
    {
        void AddInputSourceToImageBank(IInputSource sourceToAdd);

        void RemoveInputSourceFromImageBank(IInputSource sourceToRemove);
    }
}
