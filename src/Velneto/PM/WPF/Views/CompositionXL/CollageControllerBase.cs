/*
 * Base controller for collage screens. It wires the Previous and Action commands to HandlePrevious
 * and HandleAction, each gated by the matching Enabled property. It also exposes overridable
 * visibility, enabled and text-key properties, which by default show and enable everything. The
 * header text is resolved from the product id held in State.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Linq;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class CollageControllerBase : BralarenFormController
    {
        public CollageControllerBase(Navigator navigator)
            : base(navigator)
        {
            // Both commands query virtual properties, so a subclass that overrides PreviousEnabled
            // or ActionEnabled controls whether the button can execute.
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
        public virtual string ActionTextKey { get { return "Common.Next"; } }
        public virtual string PreviousTextKey { get { return "Common.Previous"; } }

        public virtual string HeaderText
        {
            get
            {
                string productId = null;

                // Keys are checked in priority order and the first present key wins. A present key
                // with an empty value returns an empty header instead of falling through to the
                // next key.
                if (State.Contains("CURRENTPRODUCTID"))
                    productId = State["CURRENTPRODUCTID"].ToString();
                else if (State.Contains("PreselectedProduct"))
                    productId = State["PreselectedProduct"].ToString();
                else if (State.Contains("default-product"))
                    productId = State["default-product"].ToString();
                
                if (string.IsNullOrEmpty(productId))
                    return string.Empty;

                // The product id is mapped to its metric or English key, and that key is then
                // looked up as display text.
                string metricKey = MediaSupport.Instance.GetMetricOrEnglishKey(productId);
                return MediaSupport.Instance.GetTextString(metricKey);
            }
        }
        #endregion
    }
}
