namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// What a tile button shows: its picture and text (media keys), the colours of its picture and
    /// text areas, and its name (what the controller gets back when the tile is pressed).
    /// </summary>
    public class TileButtonViewModel
    {
        public TileButtonViewModel(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string TextKey { get; set; }
        public string ImageKey { get; set; }
        public string TextColorKey { get; set; }
        public string ImageAreaBackgroundColorKey { get; set; }
        public string TextAreaBackgroundColorKey { get; set; }
        public string AutomationName { get; set; }

        public override string ToString()
        {
            return string.Format("Name:{0}; TextKey:{1}; ImageKey:{2}", Name, TextKey, ImageKey);
        }
    }

    /// <summary>
    /// A tile of a workflow button: the tile and the button's controller (ILaunchUIP, ISkipToThumbsControl...).
    /// </summary>
    public class WorkflowButtonViewModel : TileButtonViewModel
    {
        public WorkflowButtonViewModel(string name)
            : base(name)
        {
        }

        public object ButtonController { get; set; }
    }
}
