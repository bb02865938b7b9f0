using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// This interface exists to allow the instantiator of the product item, 
    /// naturally the ProductInstance object, to update the Sources and Edits contained therein.  This occurs when the
    /// session lazy creates the Sources from the server and can be much more fine-grained than the product or the source
    /// 
    /// This interface exists so that the user may update the input sources and edits that the ipr image has access to for future manipulation
    /// of its workflows and such.
    /// Note: This is an INTERNAL ONLY interface
    /// </summary>
    internal interface IUpdateItemInternals
    {
        void UpdateSourceConnections(IInputSource inputSource);
        void UpdateImageDataSupplier(ProductEdits productEditsObj);
    }
}
