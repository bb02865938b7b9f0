namespace Velneto.PM.WPF.Views.CompositionXL
{
    // The content based composition controller's (FormContentBasedCompositionXLController) events to its page: the
    // editor is being redrawn / is ready, the side changes, the buttons fade in, the text tray folds, the keyboard
    // and the suggested text show or hide, the input method's text is taken.
    public delegate void UpdateEditorStartHandler();
    public delegate void UpdateEditorDoneHandler();
    public delegate void UpdatePagesStartHandler();
    public delegate void FadeInButtonsHandler();
    public delegate void CollapseExpandableTextEditMenuHandler();
    public delegate void HideKeyboardHandler();
    public delegate void ShowKeyboardHandler();
    public delegate void HideSuggestedTextHandler();
    public delegate void ShowSuggestedTextHandler();
    public delegate void CompleteTextProcessingHandler();
}
