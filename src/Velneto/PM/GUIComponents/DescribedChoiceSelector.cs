using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A titled list of choices of which one is chosen (the canvas wrap styles of the canvas crop screens): the
    /// controller gives the choices (DescribedChoices, each with its Id) and reads and sets the chosen one's Id
    /// (SelectedChoiceId); the title is the skin's text of TitleTextKey.
    /// </summary>
    public class DescribedChoiceSelector : UserControl
    {
        public static readonly DependencyProperty DescribedChoicesProperty = DependencyProperty.Register("DescribedChoices", typeof(List<object>), typeof(DescribedChoiceSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedChoiceIdProperty = DependencyProperty.Register("SelectedChoiceId", typeof(string), typeof(DescribedChoiceSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly RpTextBlock _title = new RpTextBlock();

        public DescribedChoiceSelector()
        {
            ListBox choices = new ListBox();
            choices.SelectionMode = SelectionMode.Single;
            choices.SelectedValuePath = "Id";
            choices.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DescribedChoices") { Source = this });
            choices.SetBinding(Selector.SelectedValueProperty, new Binding("SelectedChoiceId") { Source = this, Mode = BindingMode.TwoWay });

            StackPanel panel = new StackPanel();
            panel.Children.Add(_title);
            panel.Children.Add(choices);
            Content = panel;
        }

        public List<object> DescribedChoices
        {
            get { return (List<object>)GetValue(DescribedChoicesProperty); }
            set { SetValue(DescribedChoicesProperty, value); }
        }

        public string SelectedChoiceId
        {
            get { return (string)GetValue(SelectedChoiceIdProperty); }
            set { SetValue(SelectedChoiceIdProperty, value); }
        }

        public string TitleTextKey
        {
            get { return _title.RpTextTag; }
            set { _title.RpTextTag = value; }
        }
    }
}
