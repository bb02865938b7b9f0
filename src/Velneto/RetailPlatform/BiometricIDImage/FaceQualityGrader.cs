using System;
using System.Linq;
using System.Text;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// One face quality test of a Biometric ID document specification: its name, description and identifier, the
    /// ranges of its value and the grade each range gives, and, after an analysis, the value found and its grade.
    /// </summary>
    [Serializable]
    public class FaceQualityGrader : IFaceQualityGrader
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public int Identifier { get; set; }

        public FaceQualityGradeType? Grade { get; set; }

        public double? Value { get; set; }

        public FaceQualityGradeRange[] Ranges { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Grader {0} ({1}): value = {2}, grade = {3}", Name, Identifier, Value, Grade);
            foreach (FaceQualityGradeRange range in Ranges ?? new FaceQualityGradeRange[0])
            {
                sb.Append("\n  ");
                sb.Append(range.ToString());
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// A range of a face quality test's value and the grade a value in it gets; an open end has no value.
    /// </summary>
    [Serializable]
    public class FaceQualityGradeRange
    {
        public FaceQualityGradeType FaceQualityGradeType { get; set; }

        public double? MinValue { get; set; }

        public bool MinValueIsInclusive { get; set; }

        public double? MaxValue { get; set; }

        public bool MaxValueIsInclusive { get; set; }

        public override string ToString()
        {
            return string.Format("{0}{1}, {2}{3}: {4}", MinValueIsInclusive ? "[" : "(", MinValue, MaxValue, MaxValueIsInclusive ? "]" : ")", FaceQualityGradeType);
        }
    }

    /// <summary>
    /// The layout of the photo a Biometric ID document asks for: the photo's width and height.
    /// </summary>
    [Serializable]
    public class IdPhotoLayout
    {
        public double? IdPhotoWidth { get; set; }

        public double? IdPhotoHeight { get; set; }

        public override string ToString()
        {
            return string.Format("IdPhotoWidth = {0}\nIdPhotoHeight = {1}", IdPhotoWidth, IdPhotoHeight);
        }
    }

    /// <summary>
    /// The product a Biometric ID document is ordered as: its bundle and additional sheet products, destination, and
    /// the product and certificate specification files.
    /// </summary>
    [Serializable]
    public class ProductSpec
    {
        public string ProductBundleIdentifier { get; set; }

        public string AdditionalSheetProductIdentifier { get; set; }

        public string ProductDestination { get; set; }

        public string ProdSpecFilename { get; set; }

        public string CertificateSpecFilename { get; set; }
    }
}
