/*
 * Builds an on-screen Greek keyboard by loading eight character tables into the base keyboard
 * control, with the AltGr button hidden and both extra buttons shown. Every table is set before
 * Initialize is called at the end of the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for GreekKeyboardControl.
	/// </summary>
	public class GreekKeyboardControl : Velneto.PM.Views.Keyboards.KeyboardControlBase
	{
		#region Default Constructors 
		public GreekKeyboardControl()
		{
			InitializeComponent();
			AltGrVisible = false;
			ExtraButtonVisible = true;
			ExtraSecondButtonVisible = true;


			setStdLower( 
				"               qwertyuiop    asdfghjkl    zxcvbnm          " );
			setStdUpper( 
				"               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          " );
			// The extended tables hold the Greek characters that sit at the same positions as the
			// Latin letters in the standard tables above.
			setExtLower( 
				"               ήςερτυθιοπ    ασδφγηξκλ    ζχψωβνμ          " );
			setExtUpper( 
				"               Ί€ΕΡΤΥΘΙΟΠ    ΑΣΔΦΓΗΞΚΛ    ΖΧΨΩΒΝΜ          " );

			setShiftLower( 
				" 1234567890-=            []\\          ;'         ,./    αΐ " );
			setShiftUpper( 
				" !@#$%^&*()_+            {}|          :\"         <>?    ~  " );

			setShiftExtLower( 
				" 1234567890-=            άέό          ίϊ         ύϋΰ    μ  " );
			setShiftExtUpper( 
				" !@#$%^&*()_+            ΪΎΫ          ΏΉ         ΆΈΌ    ώ  " );
			Initialize();
		}
		#endregion

		private void InitializeComponent() 
		{
			this.SuspendLayout();
			// 
			// GreekKeyboardControl
			// 
			this.Name = "GreekKeyboardControl";
			this.Size = new System.Drawing.Size(1024, 355);
			this.ResumeLayout(false);
		}
	}
}
