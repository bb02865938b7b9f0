using System;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// Thrown when an archived input is loaded whose files were removed from the archive.
    /// </summary>
    [Serializable]
    public class ResourcesRemovedException : Exception
    {
        public ResourcesRemovedException(string ownerBOName, object ownerId)
            : base("The resources of " + ownerBOName + " " + ownerId + " were removed.")
        {
            OwnerBOName = ownerBOName;
            OwnerId = ownerId;
        }

        /// <summary>The kind of business object whose resources are gone.</summary>
        public string OwnerBOName { get; private set; }

        /// <summary>The id of that business object.</summary>
        public object OwnerId { get; private set; }
    }
}
