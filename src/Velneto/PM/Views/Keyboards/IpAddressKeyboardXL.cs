using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// IpAddressKeyboardXL
	/// derived from NumericKeyboardXL
	/// </summary>
	public class IpAddressKeyboardXL : NumericKeyboardXL
	{
        private String myText;
       
        private IMediaSupport _mm = MediaSupport.Instance;

       public IpAddressKeyboardXL()
			: base()
		{
            myText = "xxx.xxx.xxx.xxx";
		}

       public IpAddressKeyboardXL(String text)
           : base()
       {
           myText = AddLeadingZeros(text);
       }

        public override String InitText()
        {
            return myText;
        }

		public override String InitTitle()		
		{
			return  "IPKeyboard.GetIPAddress" ;
		}

        public override String ChangeText(String originText, KEY_ID key)
        {
            char[] textChars = originText.ToCharArray();
            if (key == KEY_ID.KEY_BACK)
            {
                int i = originText.IndexOf('x');
                if (i == -1)
                {
                    i = 14;
                    textChars[i] = 'x';
                }
                else if (i != 0)
                {
                    i--;
                    if (textChars[i] == '.')
                        i--;

                    textChars[i] = 'x';
                }
                return new String(textChars);
            }

            int j = originText.IndexOf('x');
            if (j == -1)
                return originText;
            switch (key)
            {
                case KEY_ID.KEY_0:
                    textChars[j] = '0';
                    break;
                case KEY_ID.KEY_1:
                    textChars[j] = '1';
                    break;
                case KEY_ID.KEY_2:
                    textChars[j] = '2';
                    break;
                case KEY_ID.KEY_3:
                    textChars[j] = '3';
                    break;
                case KEY_ID.KEY_4:
                    textChars[j] = '4';
                    break;
                case KEY_ID.KEY_5:
                    textChars[j] = '5';
                    break;
                case KEY_ID.KEY_6:
                    textChars[j] = '6';
                    break;
                case KEY_ID.KEY_7:
                    textChars[j] = '7';
                    break;
                case KEY_ID.KEY_8:
                    textChars[j] = '8';
                    break;
                case KEY_ID.KEY_9:
                    textChars[j] = '9';
                    break;
                default:
                    return originText;
            }

            return new String(textChars);
        }

        public override bool FinalValidate(String text)
        {
            bool validAddress = true;

            if (text.IndexOf("x") != -1)
                validAddress = false;
            else
            {
                //method: read each of the four number sets and make sure
                //none of them is greater than 255.
                //NOTE: Does not check for subnet errors, only checks for number ranges
                char[] partialNumber = new char[4];

                for (int i = 0; i < 4; i++)
                {
                    text.CopyTo(i * 4, partialNumber, 0, 3);
                    if ((int)Convert.ChangeType(new String(partialNumber), typeof(int)) > 255)
                    {
                        validAddress = false;
                        break;
                    }
                }
            }

            if (!validAddress)
            {
                KioskMessageWindowXL invalidMsg = new KioskMessageWindowXL();
                invalidMsg.LabelDatabaseKeys = "Common.OK";
                invalidMsg.ButtonDatabaseKeys = "Dialog.Button.OK";
                invalidMsg.MessageDatabaseKey = "IpAddressKeyboard.InvalidAddress";
                invalidMsg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                invalidMsg.ShowDialog();
            }
            else
                SetPlainText(RemoveLeadingZeros(text));

            return validAddress;
        }

        // in order to simplify the parsing of this address to RemoveLeadingZeros and FinalValidate
        // we first add any necessary zeros to the address so that it is a valid format.
        private String AddLeadingZeros(String InetAddress)
        {
            int buffersize = 15;
            char[] localIP = new char[buffersize];

            int[] decimalLocations = { 3,7,11 }; //Location of the decimal in the character array
            bool decimalcheck = true; // we check for the decimal place
            int borderCount = 0;
            String decimalPoint = ".";
            String zero = "0";
            String empty = "E";
            // fill the buffer with our address. If we have empty spaces set them to E to start off so the zero padding works properly
            for (int index = 0; index < buffersize; index++)
            {
                if ( index < InetAddress.Length )
                    localIP[index] = InetAddress[index];
                else
                    localIP[index] = empty[0];
            }
            // Now we pad the buffer with zeros where needed
            for (int index = 0; index < buffersize; index++)
            {
                // Set up the border variables
                if (localIP[index] == decimalPoint[0]) // if we are on a decimal check it against the decimalLocations array
                {
                    for (int decimalIndex = 0; decimalIndex < decimalLocations.Length; decimalIndex++)
                    {
                        if (index == (decimalLocations[decimalIndex]))
                        {
                            decimalcheck = true;
                            borderCount = 0;
                            break;
                        }
                        else
                            decimalcheck = false;
                    }
                }
                else if (localIP[index] == empty[0]) //if it is empty have it not count
                    decimalcheck = false;
                else // we don't count the empty spaces
                    borderCount++;

                // now add the zeros if needed
                if (decimalcheck == false)
                {
                    int zeroLocation = index - (borderCount);
                    for (int zeroIndex = buffersize - 1; zeroIndex > -1; zeroIndex--)
                    {
                        if (zeroIndex == zeroLocation)
                        {
                            localIP[zeroIndex] = zero[0];
                            break;
                        }
                        else
                        {
                            localIP[zeroIndex] = localIP[zeroIndex - 1];
                        }
                    }
                    // Update the variables for another go round
                    index = 0;
                    borderCount = 0;
                    decimalcheck = true;
                }
                
            }
            return new string(localIP);
        }

        private String RemoveLeadingZeros(String InetAddress)
        {
            //for sake of performance, it is assumed the address was validated first for the correct format
            //number format is of 2 items, nnn.nnn.nnn.nnn and 203.000.113.055, so there is 12 numbers and 3 decimal points.
            //because the max number with leading zeros is 15 characters, we'll set the buffer size at 15
            int buffersize = 15;
            char[] localIP = new char[buffersize];

            int[] decimalLocations = {3,7,11}; //Location of the decimal in the character array
            int decimalIndex = -1; //start off at -1.
            int decimalCheck = 0; //check when the last decimal was hit to get the number offset
            bool removeZeroCheck = true; //to see if we need to move the character
            int zeroCheck = 0; // to see how many zeros we encoutered before our read index
            bool zeroTracking = false; // used to start tracking zeros
            int zeroTrack = 0; // used to get the total number of trailing zeros located

            String decimalPoint = ".";
            String zero = "0";
            String empty = "E";

            localIP = InetAddress.ToCharArray();

            //now loop through using our 3 rules:
            //rule 1: if we encounter a zero:
            //  -make sure we are not at the beginning of a number (handled already)
            //  -make sure we are not the only number in the number (000, first zeroCheck == 0)
            //  -make sure it is not the last character of the number
            //  (012, first zero, zeroCheck == 1)
            //  (021, second zero, zero[0] != 0)
            for (int index = 0; index < buffersize; index++)
            {
                if (localIP[index] == zero[0])
                {
                    if (zeroCheck == 0 && localIP[decimalCheck + 0] == zero[0] && localIP[decimalCheck + 1] == zero[0] && localIP[decimalCheck + 2] == zero[0])
                    {
						zeroTracking = true;
                        removeZeroCheck = false;
                    }
                    else if(zeroCheck == 1 && localIP[decimalCheck + 0] != zero[0])
                    {
                        removeZeroCheck = true;
                    }
                    else if(zeroCheck == 2 && localIP[decimalCheck + 0] != zero[0])
                    {
                        removeZeroCheck = true;
                    }
                    else if(zeroTrack == 2)
                    {
                        removeZeroCheck = true;
                    }
                    else
                    {
                        removeZeroCheck = false;
                    }
                }
                else if (localIP[index] == decimalPoint[0]) //rule 2 - if we encouter a decimal reset
                {
                    zeroCheck = 0;
                    zeroTracking = false;
                    zeroTrack = 0;
                    decimalIndex++;
					decimalCheck = decimalLocations[decimalIndex] + 1;
                }
                else //add 1 to our zeroCheckBuffer if we're in the range of a number 
                {
                    zeroCheck++;
                }

                // now move the character down as needed to remove the invalid zeros
                if (removeZeroCheck == false)
                {
                    int zeroLocation = index - zeroCheck;
                    for (int zeroIndex = buffersize - 1; zeroIndex > -1; zeroIndex--)
                    {
                        if (zeroIndex == zeroLocation)
                        {
                            for (int i = zeroIndex; i > 0; i--)
                                localIP[i] = localIP[i - 1];

                            localIP[0] = empty[0];
                            removeZeroCheck = true;
                        }
                    }
                    if (zeroTracking)
                        zeroTrack++;
                }
            }
            //Finally: Remove the empty set
            char[] placeHolder = new char[buffersize];
            int placeIndex = 0;
            for (int index = 0; index < buffersize; index++)
            {
                if (localIP[index] != empty[0])
                {
                    placeHolder[placeIndex] = localIP[index];
                    placeIndex++;
                }
            }
            return new String(placeHolder, 0, placeIndex);
        }
    }
}
