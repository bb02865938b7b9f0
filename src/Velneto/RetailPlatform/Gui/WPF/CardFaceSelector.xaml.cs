/*
 * A user control with three templated radio buttons, Front, Inside and Back, each holding a 3D
 * folded-card previewer named "Previewer". When a button loads, its previewer is pointed at the
 * view named by the button; when a button is checked, LookingAtChanged reports that previewer's
 * view. The write-only indexer sends a surface image to the previewers that show that surface, and
 * LookingAt converts between the checked button and a CardView.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interaction logic for CardFaceSelector.xaml
    /// </summary>
    public partial class CardFaceSelector : UserControl 
    {
        public CardFaceSelector()
        {
            InitializeComponent();
        }

        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)(sender);
            FoldedCardPreviewer3D fcp = (FoldedCardPreviewer3D)rb.Template.FindName("Previewer", rb);
            if (fcp != null)
            {
                // The button's Name must spell a CardView member exactly, so "Inside" parses to
                // CardView.Inside; any other name makes Enum.Parse throw.
                fcp.LookingAt = (CardView)Enum.Parse(typeof(CardView), rb.Name);
            }
        }

        private void Button_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)(sender);
            FoldedCardPreviewer3D fcp = (FoldedCardPreviewer3D)rb.Template.FindName("Previewer", rb);
            if (fcp != null)
            {
                // The event carries the previewer's view, not one derived from the button, so it
                // depends on Button_Loaded having set that view first.
                RaiseLookingAtChanged(fcp.LookingAt);
            }
        }

        public delegate void LookingAtChangedHandler(CardView newView);
        public event LookingAtChangedHandler LookingAtChanged;
        private void RaiseLookingAtChanged(CardView newView)
        {
            // With no subscribers the event is null and nothing is raised.
            if (LookingAtChanged != null)
            {
                LookingAtChanged(newView);
            }
        }

        public ImageSource this[int index]
        {
            set
            {
                // FindName only sees template parts once the template is applied. Inside and Back
                // are applied here only when Front's call returns true, meaning Front's visual
                // tree was newly built.
                if (Front.ApplyTemplate())
                {
                    Inside.ApplyTemplate();
                    Back.ApplyTemplate();
                }
                FoldedCardPreviewer3D frontPV = (FoldedCardPreviewer3D)Front.Template.FindName("Previewer", Front);
                FoldedCardPreviewer3D insidePV = (FoldedCardPreviewer3D)Inside.Template.FindName("Previewer", Inside);
                FoldedCardPreviewer3D backPV = (FoldedCardPreviewer3D)Back.Template.FindName("Previewer", Back);
                if (frontPV != null)
                {
                    // Each previewer takes only the surfaces it shows: Front takes FOLD1_FRONT and
                    // FOLD2, Inside adds FOLD1_BACK to those, and Back takes FOLD1_FRONT and
                    // FOLD3. Any other index is ignored by all three.
                    if (index == (int)SurfaceType.FOLD1_FRONT || index == (int)SurfaceType.FOLD2)
                    {
                        frontPV[index] = value;
                        frontPV.LookingAt = frontPV.LookingAt;
                    }
                }
                if (insidePV != null)
                {
                    if ((index == (int)SurfaceType.FOLD1_FRONT) || (index == (int)SurfaceType.FOLD1_BACK) || (index == (int)SurfaceType.FOLD2))
                    {
                        insidePV[index] = value;
                        insidePV.LookingAt = insidePV.LookingAt;
                    }
                }
                if (backPV != null)
                {
                    if (index == (int)SurfaceType.FOLD1_FRONT || index == (int)SurfaceType.FOLD3)
                    {
                        backPV[index] = value;
                        backPV.LookingAt = backPV.LookingAt;
                    }
                }
            }
        }

        public CardView LookingAt
        {
            get
            {
                // Back is also returned when no button is checked, not only when Back is.
                if (Front.IsChecked == true)
                {
                    return CardView.Front;
                }
                else if (Inside.IsChecked == true)
                {
                    return CardView.Inside;
                }
                else
                {
                    return CardView.Back;
                }
            }
            set
            {
                switch (value)
                {
                    case CardView.Front:
                        Front.IsChecked = true;
                        break;
                    case CardView.Inside:
                        Inside.IsChecked = true;
                        break;
                    case CardView.Back:
                        Back.IsChecked = true;
                        break;
                    default:
                        // set nothing
                        break;
                }
            }
        }

    }
}
