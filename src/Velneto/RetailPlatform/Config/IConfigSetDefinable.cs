/*
 * Exposes a settable ConfigSetDef, the XML-loaded description of a config set.
 */
namespace Velneto.RetailPlatform.Config
{
    public interface IConfigSetDefinable
    {
        ConfigSetDef Definition { get; set; }
    }
}
