/*
 * For objects that need an ISession passed to Init.
 */
namespace Velneto.PM.Common.Session
{
    public interface INeedInit
    {
        void Init(ISession ssn);
    }
}
