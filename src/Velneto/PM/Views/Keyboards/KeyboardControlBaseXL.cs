/*
 * Turns clicks on the on-screen keyboard's keys into a keystroke event plus a key-press event for
 * subclasses, and keeps the mode state those clicks depend on: the character set in charsCurrent
 * (0 standard, 2 extended, 4 alt as used below), the case in caseCurrent and the caps-lock flag
 * behind setCaps. Every mode change (shift, caps lock, extended or alt toggle) updates that state
 * first and then calls setAlphaKeysText, which rebuilds the glyphs on each key from charsets.
 * Shift is one-shot: after a character is typed, the case reverts to what caps lock implies.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Keyboards
{
	public class KeyboardControlBaseXL : KeyboardControlUIBaseXL
	{
        /// <summary>
        /// Win32 keybd_event from user32.dll, exposed as a public static extern for synthesizing a
        /// system key press.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, System.UIntPtr dwExtraInfo);

        /// <summary>
        /// Holds only the shared noShift flag: setShift flips it and setAlphaKeysText copies it
        /// onto every key.
        /// </summary>
        KeyButton shift = new KeyButton();
        /// <summary>
        /// Backing field for setCaps; setCapslockToUpper toggles it on each real case change rather
        /// than setting it from the requested value.
        /// </summary>
        bool capsLock = false;

		public KeyboardControlBaseXL() : base()
		{
      InitializeComponent();
        }

        /// <summary>
        /// Call after charsCurrent and caseCurrent are set: the toggle key shows the name of the
        /// set it would switch to, so the extended set (2) gets the standard label, and setCaps
        /// follows caseCurrent == 1 before the glyphs are rebuilt.
        /// </summary>
        protected void Initialize()
        {
            if (charsCurrent == 2)
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
            else
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;

            if (caseCurrent == 1)
                setCaps = true;
            else
                setCaps = false;

            setAlphaKeysText();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
			this.SuspendLayout();
			// 
			// keyLeftShift
			// 
			this.keyLeftShift.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.keyLeftShift.TextMargins = new System.Drawing.Rectangle(0, 0, 10, 10);          
			// 
			// keyRightShift
			// 
			this.keyRightShift.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.keyRightShift.TextMargins = new System.Drawing.Rectangle(10, 0, 0, 10);          
			// 
			// KeyboardControlBaseXL
			// 
			this.Name = "KeyboardControlBaseXL";
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Buttons for the 'A' through 'Z', '0' through '9' ,and symbol row (~, -, +, _) are processed here
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void keyButton_click(object sender, System.EventArgs e)
		{
			// Glyph is the character for the current set and case, filled by setAlphaKeysText; a
			// blank or space glyph marks a key with nothing to type, which only returns focus.
			string Out = ((KeyButton)sender).Glyph;
			
			if( Out.Equals(" ") || Out.Equals("") )
			{
				SetControlFocus();
				return;
			}
  			
			RaiseKeystroke( this, KeyboardControlEventType.Alpha, Out );   

			// Raise event for child class.
		RaiseKeyboardKeyPress(this, ((KeyButton)sender).MyKey, Out);
    
      // One-shot shift: a shifted key typed without caps lock drops back to lower case, and a
      // lower-case key typed with caps lock on (shift pressed under caps) returns to upper case.
      if( (caseCurrent == shiftedUpperCase) && !capsLock)
        {
            setShift();
        }
		if( (caseCurrent == basicLowerCase) && capsLock)
        {
            setShift();
        }
        
		}

		/// <summary>
		/// Used for processing clicks on alphanumeric buttons where some symbols are shown
		/// on the button with a Shift Mode setting different from the current mode.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void keyButtonShift_click(object sender, System.EventArgs e)
		{
			// Glyph3 is used when the shifted state matches caps lock (both on or both off) and
			// Glyph2 when they differ; for example, shifted upper case with caps lock off yields
			// Glyph2.
			string Out = "";
			
			if (caseCurrent == shiftedUpperCase  && setCaps)
			{
				Out = ((KeyButton)sender).Glyph3;
			}
			else if ((caseCurrent == shiftedUpperCase)  && !setCaps)
			{
					Out = ((KeyButton)sender).Glyph2;
			}
			else if	((caseCurrent != shiftedUpperCase) && !setCaps)
			{
				Out = ((KeyButton)sender).Glyph3;
			}
			else if ((caseCurrent != shiftedUpperCase) && setCaps)
			{
				Out = ((KeyButton)sender).Glyph2;
			}

			// A blank alternate glyph falls back to the main glyph; only when that is blank too is
			// the click ignored.
			if( Out.Equals(" ") || Out.Equals("") )
				{
					Out = ((KeyButton)sender).Glyph;
				}
			if( Out.Equals(" ") || Out.Equals("") )
			{
				SetControlFocus();
				return;
			}
		
			RaiseKeystroke( this, KeyboardControlEventType.Alpha, Out );

			// Raise event for child class.
			RaiseKeyboardKeyPress(this, ((KeyButton)sender).MyKey, Out);
    
      // Same one-shot shift reversal as in keyButton_click, keyed on setCaps.
      if( (caseCurrent == shiftedUpperCase) && (!setCaps))
        {
            setShift();
        }
			if( (caseCurrent == basicLowerCase) && setCaps)
        {
            setShift();
        }
   
		}


        protected override void keySpaceBar_click(object sender, System.EventArgs e)
		{
			string Out = " ";
			RaiseKeystroke( this, KeyboardControlEventType.Space, Out );

			// Raise event for child class.
			RaiseKeyboardKeyPress(this, Keys.Space, Out);
		}

		protected override void keyTab_click(object sender, System.EventArgs e)
		{
			// The keystroke event carries five spaces for a tab while the key-press event carries
			// a tab character, so listeners of each see different text.
			RaiseKeystroke( this, KeyboardControlEventType.Tab, "     " );

			// Raise event for child class.
	      RaiseKeyboardKeyPress(this, Keys.Tab, "\t" );
		}

		protected override void keyReturn_click(object sender, System.EventArgs e)
		{
			RaiseKeystroke( this, KeyboardControlEventType.Enter, System.Environment.NewLine );

			// Raise event for child class.
      RaiseKeyboardKeyPress(this, Keys.Enter, System.Environment.NewLine );
		}


		protected override void keyBackSpace_click(object sender, System.EventArgs e)
		{
			// The keystroke event gets no text; the key-press event carries a backspace character.
			RaiseKeystroke( this, KeyboardControlEventType.BackSpace, null );

			// Raise event for child class.
			RaiseKeyboardKeyPress(this, Keys.Back, "\b");
		}

		protected override void keyCapsLock_click(object sender, System.EventArgs e)
		{
			// Any case other than basicLowerCase counts as upper here, so the press switches to
			// lower.
			if (caseCurrent == basicLowerCase)
				setCapslockToUpper(true);  
      else
        setCapslockToUpper(false);

			RaiseKeyboardKeyPress(this, Keys.Capital, null);
		}

		protected override void keyLeftShift_click(object sender, System.EventArgs e)
		{
			setShift();
		}

		protected override void keyRightShift_click(object sender, System.EventArgs e)
		{
			setShift();
		}

		protected override void keyExtToggle_click(object sender, System.EventArgs e)
		{
			// Only the standard set (0) goes to extended; any other value, including the alt set
			// (4), calls setExtToggleToStd(true), which from 4 reaches its last branch and selects
			// the extended set.
			if (charsCurrent == 0)		// Toggle Established: Std to Ext
				setExtToggleToStd(false);
			else						// Toggle Established: Ext to Std
				setExtToggleToStd(true);
		}

		


		protected override void keyAltToggle_click(object sender, System.EventArgs e)
		{
			// Alt is set 4; leaving it restores charsDefault and resets the toggle key label to
			// mediaExtToggleButtonName.
			if (charsCurrent != 4)		// Switch to the Alt keyboard
				charsCurrent = 4;
			else						// Switch back from the Alt keyboard and restore the extended toggle glyph setting.
			{
				charsCurrent = charsDefault;
				keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
		    keyExtToggle.Update();
        keyExtToggle.Invalidate();
			}
			setAlphaKeysText();
			SetControlFocus();
		}

		public override void setCapslockToUpper( bool upper )
		{
      // Returns early when already in the requested case, so setCaps flips only on a real change;
      // a case value other than the two handled ones ends up in basicLowerCase.
      if( upper && caseCurrent == shiftedUpperCase)
        return;

      if( !upper && caseCurrent == basicLowerCase)
        return;

      if (upper && (caseCurrent == basicLowerCase) )
      {
        caseCurrent = shiftedUpperCase;
        setCaps = !setCaps;
	      keyCapsLock.DatabaseKey =  CapslockUpperButtonKey;

      }
      else
      {
        caseCurrent = basicLowerCase;
        setCaps = !setCaps;
 	      keyCapsLock.DatabaseKey =	 CapslockLowerButtonKey;
     }



			keyCapsLock.Invalidate();
			keyCapsLock.Update();
			setAlphaKeysText();
			SetControlFocus();
		}

		public bool setCaps
		{
			get{return capsLock;}
			set{capsLock = value;}
		}			

    public void setShift()
    {
      // noShift is toggled even when caseCurrent is neither basicLowerCase nor shiftedUpperCase,
      // in which case the case itself is left unchanged; the ShiftKey event is raised only after
      // the glyphs are rebuilt.
      shift.noShift = !shift.noShift;
      switch (caseCurrent)
      {
          case basicLowerCase:
              caseCurrent = shiftedUpperCase;
              break;
          case shiftedUpperCase:
              caseCurrent = basicLowerCase;
              break;
          default:
              break;
      }
      setAlphaKeysText();
      SetControlFocus();
			RaiseKeyboardKeyPress(this, Keys.ShiftKey, null);
    }

        /// <summary>
        /// Toggle button text updated between standard and extended
        /// values for each set of characters set as well as an updated
        /// values for each alphanumeric button.
        /// </summary>
        /// <param name="std"></param>
		private void setExtToggleToStd(bool std)
		{
			// The early returns make a press toward the set already shown a no-op; after a switch
			// the toggle label names the other set.
			if (	std && (charsCurrent == 0) )	// Look to Standard, but already looking at Standard
				return;
			if( !std && (charsCurrent == 2) )	// Look to Extended, but already looking at Extended
				return;

			if( std && (charsCurrent == 2))			// Looking at Ext, Switch to Std, Set buttons "<<-"
			{
				charsCurrent = 0;
				keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
			}
			else									// Looking at Std, Switch to Ext, Set buttons "->"
			{
				charsCurrent = 2;
				keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
			}
      		keyExtToggle.Update();
      		keyExtToggle.Invalidate();
			setAlphaKeysText();
			SetControlFocus();
		}
    
        
		/// <summary>
        /// Main text updated for each of the alphabet/numeric keys
        /// on a new toggle between standard and extended values 
        /// for the set of characters.
		/// </summary>
		protected virtual void setAlphaKeysText()
		{
			// Each of the 58 slots in keys may be null and is then skipped, and every charsets
			// string needs at least 58 characters. Glyph comes from charsets[charsCurrent +
			// caseCurrent], Glyph3 from charsets[charsCurrent + 6] and Glyph2 from
			// charsets[charsCurrent + 7], so with charsCurrent 2 the alternates come from entries
			// 8 and 9.
			for (int i = 0; i < 58; i++)
			{
				KeyButton  k = (KeyButton)(keys[i]);

				if( k != null )
				{
				k.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
				k.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
				k.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
        k.Case = caseCurrent;
        k.noShift = shift.noShift;
				} 
			}
		}
    
  }
}
