/*
 * Extends a combo box so that a change to a different, non-empty selection is reported two ways:
 * an event carrying the new index, and a bindable command given the selected item. The last seen
 * index is kept between selection changes so repeats are not reported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Interaction logic for ImageSortSelector.xaml
    /// </summary>
    public partial class ImageSortSelector : ComboBox
    {
        public delegate void ImageSortComboBoxEventHandler(Object sender, ImageSortComboBoxArgs args);
        public event ImageSortComboBoxEventHandler ImageSortComboBoxChangedEvent;

        /// <summary>
        /// Defaults to 0, so a first selection of index 0 is not reported. It is updated on every
        /// selection change.
        /// </summary>
        private int _lastSelectedIndex;

        public class ImageSortComboBoxArgs : EventArgs
        {
            private int _index;

            public ImageSortComboBoxArgs(int index)
            {
                this.Index = index;
            }

            public int Index
            {
                set { this._index = value; }
                get { return this._index; }
            }
        }

        public ImageSortSelector()
        {
            InitializeComponent();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            ImageSortSelector s = e.Source as ImageSortSelector;
                    // Example: moving from 2 to -1 reports nothing, but the stored index becomes
                    // -1, so a later return to 2 is reported.
                    if (s.SelectedIndex != _lastSelectedIndex && s.SelectedIndex != -1)
                    {
                        ImageSortComboBoxArgs imageSortComboBoxArgs = new ImageSortComboBoxArgs(s.SelectedIndex);
                        
                        if (ImageSortComboBoxChangedEvent != null)
                        {
                            ImageSortComboBoxChangedEvent(this, imageSortComboBoxArgs);
                        }

                        // The command receives the selected item rather than the index, and it is
                        // skipped when CanExecute returns false.
                        if (ImageSortChangedCommand != null && ImageSortChangedCommand.CanExecute(s.SelectedItem))
                        {
                            ImageSortChangedCommand.Execute(s.SelectedItem);
                        }                        
                    }

                _lastSelectedIndex = this.SelectedIndex;

            // The base call comes last, so this control's event and command run before the
            // SelectionChanged handlers.
            base.OnSelectionChanged(e);
        }

        #region Dependency Properties
       
        /// <summary>
        /// Identifies the ImageSortChangedCommand bindable property.
        /// </summary>
        public static readonly DependencyProperty ImageSortChangedCommandProperty =
            DependencyProperty.Register("ImageSortChangedCommand", typeof(ICommand), typeof(ImageSortSelector),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Get or set the ImageSortChanged command.
        /// </summary>
        public ICommand ImageSortChangedCommand
        {
            get { return (ICommand)GetValue(ImageSortChangedCommandProperty); }
            set { SetValue(ImageSortChangedCommandProperty, value); }
        }

        #endregion
    }
}
