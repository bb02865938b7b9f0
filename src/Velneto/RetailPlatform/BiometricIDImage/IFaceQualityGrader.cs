namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// <para>
    /// Represents a single face quality test result grading object. It is informational only and may 
    /// contain unacceptable or aceptable results that are considered pass/fail, or simply grading
    /// objects that may be used to determine a contributing pass/fail score.
    /// </para>
    /// </summary>
    public interface IFaceQualityGrader
    {
        /// <summary>
        /// The description property returns a longer description of what this
        /// face quality test is measuring and its potential impact on a face quality.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The grade property returns the grade for this quality test. Some tests
        /// may be simply informative (e.g., an actual quality test may use 
        /// other inputs from informative tests) and return nothing.
        /// </summary>
        FaceQualityGradeType? Grade { get; }

        /// <summary>
        /// Returns the short name of this face quality test.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns a reference to a list of qualitative ranges and notes that correspond to the
        /// value of this test, and its inclusion in the grading mechanism.
        /// </summary>
        FaceQualityGradeRange[] Ranges { get; }

        /// <summary>
        /// Returns the potentially optional (in the case of informational tests) value
        /// of this test. A value of null means that this test is strictly informational
        /// and does not contribute to its Grade. Alternatively, a a null value may mean that
        /// whatever data was required for this algorithm could not be ascertained. This should
        /// be avoided as much as possible to prevent undefined behaviors in consumers of this
        /// information.
        /// </summary>
        double? Value { get; }

        /// <summary>
        /// Returns an 'index' that uniquely identifies this test.
        /// </summary>
        int Identifier { get; }
    }
}
