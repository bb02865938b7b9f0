/*
 * A Resource whose "stateUri" member holds per-state button images, and Download passes a FileName
 * on to them to produce localized images. Images must be set before Download is called.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    [DataContract]
    internal class ButtonImageResource : Resource
    {
        private ButtonStateImages _images;

        [DataMember(Name = "stateUri")]
        public ButtonStateImages Images
        {
            get => this._images;
            set => this._images = value;
        }

        public IEnumerable<LocalizedImage> Download(FileName name) => this.Images.Download(name);
    }
}
