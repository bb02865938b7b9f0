using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// The Bimetric ID Document Specification contains the details for a single Biometric ID Document.
    /// </summary>
	[System.Serializable]
	public class BiometricIDDocumentSpec
	{
        private List<FaceQualityGrader> mGraders = new List<FaceQualityGrader>();

        /// <summary>
        /// The country code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// The document type
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// The id photo layout
        /// </summary>
        public IdPhotoLayout PhotoLayout { get; set; }
        
        /// <summary>
        /// The array of face quality graders for this Biometric ID document specification
        /// </summary>
        public FaceQualityGrader[] FaceQualityGraders { get { return mGraders.ToArray(); } }
           
        /// <summary>
        /// Gets a face quality grader with the specified name.
        /// </summary>
        /// <param name="name">The grader name.</param>
        public FaceQualityGrader GetGrader(string name)
        {
            return mGraders.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Adds the given face quality grader
        /// </summary>
        public void AddGrader(FaceQualityGrader grader)
        {
            if(grader != null)
            {
                // Ensure grader name is unique
                RemoveGrader(grader.Name);
                mGraders.Add(grader);
            }
        }

        /// <summary>
        /// Removes a face quality grader with the specified name.
        /// </summary>
        /// <param name="name">The grader name.</param>
        public void RemoveGrader(string name)
        {
            FaceQualityGrader grader = GetGrader(name);
            if(grader != null)
            {
                mGraders.Remove(grader);
            }
        }
    
        /// <summary>
        /// Returns a String that represents the current object.
        /// </summary>
        /// <returns>
        /// A String that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CountryCode = " + this.CountryCode);
            sb.Append("\n");
            sb.Append("DocumentType = " + this.DocumentType);
            sb.Append("\n");
            sb.Append("IdPhotoLayout");
            sb.Append("\n");
            sb.Append(this.PhotoLayout.ToString());
            sb.Append("\n");

            foreach (var grader in this.FaceQualityGraders)
            {
                sb.Append(grader.ToString());
                sb.Append("\n");
            }

            return sb.ToString();
        }
    }
}
