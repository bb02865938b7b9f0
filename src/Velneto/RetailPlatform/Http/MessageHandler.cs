/*
 * Defines a callback that takes a severity, a message and extra arguments.
 */
namespace Velneto.RetailPlatform.Http
{
    public delegate void MessageHandler(int severity, string message, params object[] args);
}
