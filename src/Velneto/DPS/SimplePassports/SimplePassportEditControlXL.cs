using Velneto.DPS.Preview2;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// The passport edit control of the simple passports' XL preview (FormSimplePreviewPassportXL): the preview's passport
    /// edit control (PassportEditControl: the selected product's picture, its head position and crop, RoiChanged).
    /// </summary>
    public class SimplePassportEditControlXL : PassportEditControl
    {
    }
}
