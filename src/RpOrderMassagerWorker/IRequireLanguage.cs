/*
 * Contract for objects carrying a language string that callers can read and replace.
 */
namespace RpOrderMassagerWorker
{
    public interface IRequireLanguage
    {
        string Language { get; set; }
    }
}
