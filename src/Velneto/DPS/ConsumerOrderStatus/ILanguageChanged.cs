/*
 * Declares a contract with one parameterless callback, LanguageChanged, that implementing types
 * must provide.
 */
namespace Velneto.DPS.ConsumerOrderStatus
{
    public interface ILanguageChanged
    {
        void LanguageChanged();
    }
}
