using System.Drawing;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// One contact in the contact list of the XL contact selection screen (FormSelectContactXL): the classic list's
    /// contact item (ContactItem: picture, name, selected or not) at the width of the XL list.
    /// </summary>
    public class ContactItemXL : ContactItem
    {
        public ContactItemXL()
        {
            Size = new Size(1000, 80);
        }
    }
}
