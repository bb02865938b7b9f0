/*
 * Lets an object expose its IImageBank through one read-only property.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IImageBankSupport
    {
        IImageBank ImageBank { get; }
    }
}
