using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A screen of the XL main menu that the TransitionManager stacks over the one before it: revealing it adds it to
    /// a panel and plays the animations it and its parent add to one storyboard; dismissing it plays its dismiss
    /// animations and removes it. Subclasses add their animations and react when a transition completes.
    /// Its own properties that its XAML binds to (ElementName) tell their changes (RaisePropertyChanged).
    /// </summary>
    public class TransitioningUserControl : UserControl, INotifyPropertyChanged
    {
        private TransitioningUserControl _parentControl;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The name parents know this screen by in their Parent... methods.</summary>
        public string Identifier { get; set; }

        /// <summary>The manager whose stack holds this screen (null once dismissed).</summary>
        public TransitionManager TransitionManager { get; set; }

        /// <summary>The view name analytics logs when this screen comes to the top.</summary>
        public virtual string AnalyticsViewText
        {
            get { return GetType().Name; }
        }

        public void RevealWithTransitionAsync(Panel intoContainer, TransitioningUserControl oldControl, EventHandler completed)
        {
            _parentControl = oldControl;
            ChildAddToParent(intoContainer);
            Storyboard storyboard = new Storyboard();
            ChildAddRevealAnimations(storyboard, intoContainer);
            if (oldControl != null)
                oldControl.ParentAddChildRevealAnimations(storyboard, Identifier);
            storyboard.Completed += delegate(object sender, EventArgs args)
            {
                ChildRevealComplete();
                if (completed != null)
                    completed(this, args);
            };
            storyboard.Begin(this);
        }

        public void RevealWithoutTransition(Panel intoContainer, TransitioningUserControl oldControl)
        {
            _parentControl = oldControl;
            ChildAddToParent(intoContainer);
            ChildSetupNoTransitionReveal(intoContainer);
            if (oldControl != null)
                oldControl.ParentSetupChildNoTransitionReveal(Identifier);
            ChildRevealComplete();
        }

        public void DismissWithTransitionAsync(double speedRatio, EventHandler completed)
        {
            Storyboard storyboard = new Storyboard();
            ChildAddDismissAnimations(storyboard);
            if (_parentControl != null)
                _parentControl.ParentAddChildDismissAnimations(storyboard, Identifier);
            storyboard.SpeedRatio = speedRatio;
            storyboard.Completed += delegate(object sender, EventArgs args)
            {
                ChildDismissComplete();
                if (completed != null)
                    completed(this, args);
            };
            storyboard.Begin(this);
        }

        /// <summary>Puts this screen into the panel (at the top).</summary>
        public virtual void ChildAddToParent(Panel intoContainer)
        {
            if (intoContainer != null && !intoContainer.Children.Contains(this))
                intoContainer.Children.Add(this);
        }

        public virtual void ChildAddRevealAnimations(Storyboard sb, Panel intoContainer)
        {
        }

        public virtual void ChildAddDismissAnimations(Storyboard sb)
        {
        }

        /// <summary>Sets this screen straight to how its reveal animations would leave it.</summary>
        public virtual void ChildSetupNoTransitionReveal(Panel intoContainer)
        {
        }

        public virtual void ChildRevealComplete()
        {
        }

        /// <summary>Takes this screen out of its panel.</summary>
        public virtual void ChildDismissComplete()
        {
            Panel panel = Parent as Panel;
            if (panel != null)
                panel.Children.Remove(this);
        }

        /// <summary>Adds what this screen does while the child of that identifier is revealed over it.</summary>
        public virtual void ParentAddChildRevealAnimations(Storyboard sb, string childIdentifier)
        {
        }

        public virtual void ParentAddChildDismissAnimations(Storyboard sb, string childIdentifier)
        {
        }

        public virtual void ParentSetupChildNoTransitionReveal(string childIdentifier)
        {
        }
    }
}
