/*
 * Page height and width are nullable doubles, so either may be left without a value.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IProductDefinitionInfo
    {
        double? PageHeight { get; }

        double? PageWidth { get; }
    }
}
