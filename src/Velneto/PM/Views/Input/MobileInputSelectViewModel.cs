using Velneto.PM.WPF.Models;

namespace Velneto.PM.Views.Input
{
    // This model definition inherits the behavior from WorkflowButtonViewModel so it can be 
    // used with all the standard WorkflowButtons buttons in the platform. It adds the
    // properties that are specific to this tile.
    public class MobileInputSelectViewModel : WorkflowButtonViewModel
    {
        public MobileInputSelectViewModel(string name) : base(name) { }


        public string InstructionTextKey { get; set; }
        public string InstructionImageKey { get; set; }
        public string InfoTextKey { get; set; }
        public string InfoImageKey { get; set; }
        public string BannerTextKey { get; set; }
        public bool ShowBanner
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.BannerTextKey);
            }
        }
    }
}
