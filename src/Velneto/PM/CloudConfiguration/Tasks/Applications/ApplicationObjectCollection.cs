/*
 * Root data contract whose "feList" array is read into Applications, one ApplicationObject per
 * element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    [DataContract]
    internal class ApplicationObjectCollection
    {
        [DataMember(Name = "feList")]
        public List<ApplicationObject> Applications { get; set; }
    }
}
