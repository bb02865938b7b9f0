using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
   /// <summary>
   /// Summary description for IpAddressKeyboard.
   /// </summary>
   public class IpAddressKeyboard : NumericKeyboard
   {
      private string myText;
      private IMediaSupport _mm = MediaSupport.Instance;

      public IpAddressKeyboard()
      {
         myText = "xxx.xxx.xxx.xxx";
      }
      public IpAddressKeyboard(string text)
      {
         myText = AddLeadingZeros(text);
      }
      public override string InitText()
      {
         return myText;
      }
      public override string InitTitle()
      {
         return "IPKeyboard.GetIPAddress";
      }
      public override string ChangeText(string originText, KEY_ID key)
      {
         char[] textbuff;
         string newText;

         textbuff = originText.ToCharArray();

         if(key == KEY_ID.KEY_BACK)
         {
            int index;
            index = originText.IndexOf('x');    
            if(index == -1)
            {
               // All chars are filled , remove last one			 
               index = 14;
               textbuff[index] = 'x';
            }
            else if(index != 0)
            {
               // remove previous char and do not remove dot
               index--;
               if(textbuff[index] == '.') index--;
               textbuff[index] = 'x';    
            }
         }
         else
         {
            int index;
            index = originText.IndexOf('x');    
            if(index != -1)
            {
                  switch(key)
                  {
                     case KEY_ID.KEY_0:
                        textbuff[index] = '0';
                        break;
                     case KEY_ID.KEY_1:
                        textbuff[index] = '1';
                        break;
                     case KEY_ID.KEY_2:
                        textbuff[index] = '2';
                        break;
                     case KEY_ID.KEY_3:
                        textbuff[index] = '3';
                        break;
                     case KEY_ID.KEY_4:
                        textbuff[index] = '4';
                        break;
                     case KEY_ID.KEY_5:
                        textbuff[index] = '5';
                        break;
                     case KEY_ID.KEY_6:
                        textbuff[index] = '6';
                        break;
                     case KEY_ID.KEY_7:
                        textbuff[index] = '7';
                        break;
                     case KEY_ID.KEY_8:
                        textbuff[index] = '8';
                        break;
                     case KEY_ID.KEY_9:
                        textbuff[index] = '9';
                        break;
                  }
            }
         }
			
         newText = new string(textbuff);
         return newText;		 
      }

      public override bool FinalValidate(string text)
      {
         bool validate = true;
         char[] numbers = new char[4];
         int k;
         string s;
         int result;
         Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox kiosk;

		 //check any character prior validation
		 if (text.IndexOf("x") != -1)
		 {
            validate = false;
		 }
		 else
		 {

            for(k = 0; k < 4; k++)
            {
               text.CopyTo(k * 4 , numbers , 0 , 3);
               s = new string(numbers);
               result = (int)Convert.ChangeType(s , typeof(int));
               if(result > 255 )
               {
                  validate = false;
                  break;
               }
            }
		 	}
	 	if(!validate)
         {
            kiosk = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            kiosk.LabelDatabaseKeys = "Common.OK";
            kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
            kiosk.MessageDatabaseKey = "IpAddressKeyboard.InvalidAddress";
            kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kiosk.ShowDialog();
            return false;
         }

         //get rid of leading zeros
         this.SetPlainText(RemoveLeadingZeros(text));

         return true;
      }

      private string AddLeadingZeros(string InetAddress)
      {
         const int InetAddressLength = 15;
         char[] newInetAddress = new char[InetAddressLength];
         int[] Dots = { 3,7,11 };
         bool NeedsZero = true;
         int NumDigits = 0;
         string Delimiter = ".";
         string Zero = "0";
         string Empty = "E"; // marks an empty char in the char array


         int i;

         // fill char array with values from InetAddress
         for(i = 0; i < InetAddressLength; i++)
         {
            if(i < InetAddress.Length) newInetAddress[i] = InetAddress[i];
            else newInetAddress[i] = Empty[0];            
         }

         // do zero insertion logic
         for(i = 0; i < InetAddressLength; i++)
         {

            // if Delimiter
            if(newInetAddress[i] == Delimiter[0])
               // and it is a delimiter that has 3 digits preceding it
               for(int j = 0; j < Dots.Length; j++)
                  if(i == Dots[j])
                  {
                     NeedsZero = true;
                     NumDigits = 0;
                     break; // out of for loop
                  }
                  else
                  {
                     NeedsZero = false;
                  }
            // or we have an empty char in our char array
            else if(newInetAddress[i] == Empty[0])
            {
               NeedsZero = false;
            }
            else
            {
               NumDigits++;
            }
	

            if(!NeedsZero)
            {
               int InsertPoint = i - NumDigits;
               for(int j = (InetAddressLength - 1); j > -1; j--)
               {
                  if(j == InsertPoint)
                  {
                     newInetAddress[j] = Zero[0];
                     break;
                  }
                  else
                  {
                     newInetAddress[j] = newInetAddress[j - 1];
                  }
                  
               }
               //need to reset variable
               i = 0;
               NumDigits = 0;
               NeedsZero = true;
            }
         }

         // import char array back into a string
         string outInetAddress = new string(newInetAddress);
         return outInetAddress;
      }



      private string RemoveLeadingZeros(string InetAddress)
      {
         const int InetAddressLength = 15;
         char[] newInetAddress = new char[InetAddressLength] ;
         int[] Dots ={3, 7, 11};
         int OctetCount = -1;
         int DotCount = 0 ;
         bool LeadingZero = true ;
         int NumDigits = 0 ;
         bool Done = false ;
         int NumLeadingZeros = 0 ;
         string Delimiter = "." ;
         string Zero = "0";
         string InvalidAddress = "E";

         newInetAddress = InetAddress.ToCharArray();
         
         for(int i = 0 ; i < InetAddressLength ; i++)
         {
            // if we get a zero
            if( newInetAddress[i] == Zero[0] )
            {
               //this is checking to see if we have all three zeros
               // in the begining of an octect
               if(NumDigits == 0
                    && newInetAddress[DotCount] == Zero[0]
                    && newInetAddress[1 + DotCount] == Zero[0]
                    && newInetAddress[2 + DotCount] == Zero[0])
               {
                  Done = true;
                  LeadingZero = false ;
               }
               //check the number of digits in the octate to se
               // if we should leave the first zero
               else if(NumDigits == 1 && newInetAddress[DotCount] != Zero[0])
               {
                  LeadingZero = true;
               }
               else if(NumDigits == 2 && newInetAddress[DotCount] != Zero[0])
               {
                  LeadingZero = true;
               }
               else if (NumLeadingZeros == 2)
               {
                  LeadingZero = true;
               }
               else
               {
                  LeadingZero = false;
               }
            }
            // need to reset counters after hitting a dot
            else if(newInetAddress[i] == Delimiter[0])
            {
               NumDigits = 0 ;
               Done = false ;
               NumLeadingZeros = 0 ;
               ++OctetCount;
               DotCount = Dots[OctetCount] + 1 ;
            }
            else
            {
               ++NumDigits ;
            }
 
            // process leading zero removal
            if(!LeadingZero)
            {

               int RemovePoint = i - NumDigits ;
               for(int j = (InetAddressLength - 1 ); j > -1; j-- )
               {
                  if(j == RemovePoint)
                  {
                     for(int k = j; k > 0; k--)
                     {
                        //shift the octet value after the last zero over
                        // until we hit the remove point
                        newInetAddress[k] = newInetAddress[k - 1] ;
                     }
                     //which should have an empty character as the first
                     newInetAddress[0] = InvalidAddress[0];
                     //so we don't need to repeat this loop
                     j = -1;
                     LeadingZero = true ;
                  }
               }
               //count the zeros removed from an all-zero octet
               // so that the last one is kept
               if(Done)
               {
                  ++NumLeadingZeros;
               }
            }
	
         }
         //shrink the result back into a smaller array
         char[] outInetAddress = new char[InetAddressLength];
         int index = 0;
         for(int i = 0; i < InetAddressLength; i++)
         {
            if(newInetAddress[i] != InvalidAddress[0])
            {
               outInetAddress[index] = newInetAddress[i];
               ++index;
            }
         }
         //build the string from the char array
         string InetString = new string(outInetAddress, 0, index);
         return InetString;
         
      }
   }
}
