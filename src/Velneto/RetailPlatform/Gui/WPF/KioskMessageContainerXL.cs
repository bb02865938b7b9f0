using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The WPF body of the XL dialogs (FormDialogXL, FormDialogTallXL): a message (MessageDatabaseKey or MessageText)
    /// over a row of buttons made by Initialize from ButtonDatabaseKeys and LabelDatabaseKeys (comma lists; the first
    /// button is the primary one when HasPrimaryButton). A pressed button sets ButtonPressed (its ButtonIndexValues
    /// entry, else its position) and runs its model's Command.
    /// </summary>
    public class KioskMessageContainerXL : UserControl
    {
        private readonly TextBlock _message = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(40) };
        private readonly StackPanel _buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
        private string _messageDatabaseKey;

        public KioskMessageContainerXL()
        {
            Buttons = new ObservableCollection<DialogButtonModel>();
            ButtonPressed = -1;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(_buttonPanel, Dock.Bottom);
            panel.Children.Add(_buttonPanel);
            panel.Children.Add(_message);
            Content = panel;
        }

        /// <summary>The message's key; setting it shows its text.</summary>
        public string MessageDatabaseKey
        {
            get { return _messageDatabaseKey; }
            set
            {
                _messageDatabaseKey = value;
                _message.Text = MediaSupport.Instance.GetTextString(value);
            }
        }

        public string MessageText
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public string ButtonDatabaseKeys { get; set; }
        public string LabelDatabaseKeys { get; set; }
        /// <summary>The value each button gives ButtonPressed, by position; null: its position.</summary>
        public List<int> ButtonIndexValues { get; set; }
        public bool HasPrimaryButton { get; set; }
        /// <summary>The value of the last pressed button, -1 before one is pressed.</summary>
        public int ButtonPressed { get; private set; }
        public ObservableCollection<DialogButtonModel> Buttons { get; private set; }

        /// <summary>Makes the buttons from the keys.</summary>
        public void Initialize()
        {
            Buttons.Clear();
            _buttonPanel.Children.Clear();
            ButtonPressed = -1;
            string[] buttonKeys = Split(ButtonDatabaseKeys);
            string[] labelKeys = Split(LabelDatabaseKeys);
            int count = Math.Max(buttonKeys.Length, labelKeys.Length);
            for (int i = 0; i < count; i++)
            {
                int index = ButtonIndexValues != null && i < ButtonIndexValues.Count ? ButtonIndexValues[i] : i;
                DialogButtonModel model = new DialogButtonModel(index,
                    i < buttonKeys.Length ? buttonKeys[i] : null,
                    i < labelKeys.Length ? labelKeys[i] : null,
                    HasPrimaryButton && i == 0);
                Buttons.Add(model);

                Button button = new Button { Content = model.Label, Margin = new Thickness(10), Tag = model };
                button.Click += ButtonClicked;
                _buttonPanel.Children.Add(button);
            }
        }

        private void ButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogButtonModel model = (DialogButtonModel)((Button)sender).Tag;
            ButtonPressed = model.Index;
            if (model.Command != null && model.Command.CanExecute(model))
                model.Command.Execute(model);
        }

        private static string[] Split(string list)
        {
            if (String.IsNullOrEmpty(list))
                return new string[0];
            return list.Split(',');
        }
    }
}
