/*
 * Declares an empty controller class whose only constructor does nothing.
 */
namespace Velneto.DPS.SimplePassports
{
    class FormSimplePassportBaseController
    {
        public FormSimplePassportBaseController()
        {

        }
    }
}
