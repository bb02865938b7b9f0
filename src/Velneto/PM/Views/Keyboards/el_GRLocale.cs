/*
 * Supplies the Greek keyboard layout by replacing some of the base locale's per-state character
 * tables and reporting which extra keys are drawn. States not assigned in SetKeyChars keep
 * whatever the base class filled in.
 */
namespace Velneto.PM.Views.Keyboards
{
    //For this Locale, IsAltGr is always false implicitly. extra Right is covered by IsExt property.
    public class el_GRLocale : Locale
    {
        protected override void SetKeyChars() //override
        {
            // This runs first so the assignments below overwrite the base entries for these six
            // states instead of being overwritten by them.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftBottom] = " 1234567890-=            []\\          ;'         ,./    αΐ ";
            _keyChars[KeyStates.ShiftTop]    = " !@#$%^&*()_+            {}|          :\"         <>?    ~  ";

            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=            άέό          ίϊ         ύϋΰ    μ  ";
            _keyChars[KeyStates.ExtShiftTop] = " !@#$%^&*()_+            ΪΎΫ          ΏΉ         ΆΈΌ    ώ  ";

            _keyChars[KeyStates.ExtCapsAffectedLower] = "               ήςερτυθιοπ    ασδφγηξκλ    ζχψωβνμ          ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = "               Ί€ΕΡΤΥΘΙΟΠ    ΑΣΔΦΓΗΞΚΛ    ΖΧΨΩΒΝΜ          ";
        }

        public override string CultureCode
        {
            get { return "el-GR"; }
        }
        public override bool IsAltGrShown
        {
            get { return false; }
        }
        public override bool IsExtraLeftShown 
        {
            get { return true; }
        }
        public override bool IsExtraRightShown 
        {
            // The extra right key is drawn only while IsExt is false.
            get { return !IsExt; }
        }
    }
}
