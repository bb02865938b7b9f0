namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The second edit panel of the border compositions (the layout panel, FormEditLayoutPanel, shown where the
    /// controller's UseFormBorderCompositionEditPanel2 is true): its contract with the controller.
    /// </summary>
    public static class FormBorderCompositionEditPanel2
    {
        public interface IController
        {
            bool ShowEnhancementButton { get; }
            bool ShowMoreEditsButton { get; }
            string GetEnhancementText { get; }
        }
    }
}
