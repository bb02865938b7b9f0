using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3,
                                    IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget,
                                    IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList

    {
        #region [ Class LayerChangedEvent ]

        private class LayerChangedEvent
        {
            /// <summary>
            /// The 0-based index of the layer that was being edited when the edit came in.
            /// </summary>
            /// <remarks><para>
            /// The background/template layer is layer index 0, then every editable layer.
            /// </para></remarks>
            public int layerIndex;

            /// <summary>
            /// If the editable layer in question is a textbox, then this is its ResourceId
            /// for display.
            /// </summary>
            public string tag;

            /// <summary>
            /// A description of what was changed - position, angle, or size,
            /// </summary>
            public ImaCompositionEditor.LayerChangeMode whatChanged;

            public double val1, val2;

            public LayerChangedEvent(int layerIndex, object tag,
                                    ImaCompositionEditor.LayerChangeMode whatChanged,
                                    double val1, double val2)
            {
                this.layerIndex = layerIndex;
                this.tag = (tag == null) ? null : tag.ToString();
                this.whatChanged = whatChanged;
                this.val1 = val1;
                this.val2 = val2;
            }
        }
        #endregion

        #region [ Helpers ]

        private delegate void HelperDelegate(bool working);

        #endregion

        #region [ Rendering Delegates ]

        private static Object _renderLock = new Object();

        #endregion // [ Rendering Delegates ]
    }
}
