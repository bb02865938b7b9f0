/*
 * Base controller for content-based screens. Its Previous and Action commands call HandlePrevious
 * and HandleAction, and each can run only while the matching virtual Enabled property is true. The
 * defaults show and enable everything, label the action "FormSelectStyle.Review", and take the
 * header from PreselectedProductHelper using State.
 */
using Velneto.MITETEC.Helpers;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class ContentBasedControllerBase : BralarenFormController
    {
        public ContentBasedControllerBase(Navigator navigator)
            : base(navigator)
        {
            // The commands are created in the constructor, so subclass overrides of the Enabled
            // properties apply from the start.
            PreviousCommand = new DelegateCommand(o => HandlePrevious(), o => PreviousEnabled);
            ActionCommand = new DelegateCommand(o => HandleAction(), o => ActionEnabled);
        }

        public DelegateCommand PreviousCommand { get; set; }
        public DelegateCommand ActionCommand { get; set; }


        #region Overridables
        public virtual bool ActionChevronVisible { get { return true; } }
        public virtual bool ActionVisible { get { return true; } }
        public virtual bool PreviousVisible { get { return true; } }
        public virtual bool HeaderVisible { get { return true; } }
        public virtual bool ActionEnabled { get { return true; } }
        public virtual bool PreviousEnabled { get { return true; } }
        public virtual string ActionTextKey { get { return "FormSelectStyle.Review"; } }
        public virtual string PreviousTextKey { get { return "Common.Previous"; } }
        public virtual string HeaderText { get { return PreselectedProductHelper.GetProductInfo(State); } }
        #endregion
    }
}
