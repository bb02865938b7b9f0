using System.Collections.Generic;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// One level of the additional options shown over a category item's tile (AdditionalOptions): a title and the
    /// choices of the level; the customer's choice is SelectedChoice.
    /// </summary>
    public class ChoiceLevel
    {
        public ChoiceLevel(string titleKey, IList<ChoiceLevelItem> choices)
        {
            TitleKey = titleKey;
            Choices = choices;
        }

        public string TitleKey { get; private set; }

        public IList<ChoiceLevelItem> Choices { get; private set; }

        public ChoiceLevelItem SelectedChoice { get; set; }
    }

    /// <summary>A choice of a ChoiceLevel: its text and what it stands for.</summary>
    public class ChoiceLevelItem
    {
        public ChoiceLevelItem(string textKey, object value)
        {
            TextKey = textKey;
            Value = value;
        }

        public string TextKey { get; private set; }

        public object Value { get; private set; }
    }
}
