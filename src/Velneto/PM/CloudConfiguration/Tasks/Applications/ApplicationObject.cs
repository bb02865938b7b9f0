/*
 * Pairs one ApplicationData with a resource key and its localized title and button-glyph
 * resources, forming one element of the "feList" array in ApplicationObjectCollection.
 */
using System.Runtime.Serialization;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    [DataContract]
    internal class ApplicationObject
    {
        [DataMember(Name = "resourceKey")]
        public string Key { get; set; }

        [DataMember(Name = "application")]
        public ApplicationData Data { get; set; }

        [DataMember(Name = "title")]
        public TextResource Title { get; set; }

        [DataMember(Name = "glyph")]
        public ButtonImageResource Glyph { get; set; }
    }
}
