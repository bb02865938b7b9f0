namespace Velneto.DPS.LabelPrinter
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.Collections;
   using Velneto.RetailPlatform.Device;
   using Velneto.RetailPlatform.ReceiptPrinting;
   using Velneto.RetailPlatform.Logging;

   public class DPS900LabelPrintProcessor : IPrintProcessor
   {
      // Widths and heights for the label printer barcodes are
      // in 203 dpi
      static private int C3OF9_NARROW_WIDTH = 1; // (2 pts) (V1/C3OF9_NARROW_WIDTH)
      static private int C128_NARROW_WIDTH = 1; // (2 pts) (V1/C128_NARROW_WIDTH)
      static private int C128_WIDE_WIDTH = 2; // (2 pts) (V1/C128_NARROW_WIDTH)
      static private int EAN13_NARROW_WIDTH = 3; //(3 pts) (V1/EAN13_NARROW_WIDTH)
      static private int UPCA_NARROW_WIDTH = 3; //(3 pts) (V1/UPCA_NARROW_WIDTH)
      static private int C128_BAR_HEIGHT = 80;    // (2 pts)  (V1/2)
      static private int C128_BAR_HEIGHT_MAGIN = 40; // (1 pt)  Adjustments on the space for the label printer
      static private int UPCA_BAR_HEIGHT = 80;     // (2 pts)  (V1/2)
      static private int UPCA_BAR_HEIGHT_MAGIN = 40; // (1 pt) Adjustments on the space for the label printer
      static private int EAN13_BAR_HEIGHT = 80;   // (2 pts)  (V1/2)
      static private int EAN13_BAR_HEIGHT_MAGIN = 40; // (1 pt) Adjustments on the space for the label printer
      static private int C3OF9BAR_HEIGHT = 80;    // (2 pts)  (V1/2 )
      static private int C3OF9BAR_HEIGHT_MAGIN = 40; // (1 pt) Adjustments on the space for the label printer
      static private int TOP_MARGIN = 15; //(3 pts)  (V1/2) only 2 lines for touch points
      static private int LEFT_MARGIN = 20; //(8 pts) (V1 13)

      static private int LEFT_BAR_MARGIN = 30; //(12 pts) (V1 13/ADJUST OF 1PT)
      static private int TOP_EDGE_ROTATED = 800;
      static private int MAX_WIDTH_LANDSCAPE = 48; // 48 <= digits in rotates (landscape) mode

      static private int C128_LEFT_BAR_MARGIN = 10; //(8 pts)   V1 8
      private string m_Language = "";
      private int m_Encoding = 850;  // Needed for non-ansi character codes (code page 0 = US 850=Euro)
      Velneto.RetailPlatform.Logging.LoggingHelper _log = new LoggingHelper("ZebraLp2824PrintProcessor");

      //*************************************** IPrintProcessor methods start ********************************

      /// <summary>
      /// Constructor.
      /// </summary>
      public DPS900LabelPrintProcessor()
      {
      }

      /// <summary>Initializes the print processor language</summary>
      ///   <param name="language">Language of the print logo.</param>
      /// <param name="device">Device that will use the print processor.</param>
      /// <returns>true if successful, exception if not.</returns>
      public bool Init(string language, IReceiptPrinterDevice device)
      {
         m_Language = language;
         return true;
      }

      /// <summary>Parses the XML page passed and returns a byte stream to be printed by the printer.</summary>
      /// <param name="page">ReceiptPageNode containing all the line information.</param>
      /// <returns>object that is a string ArrayList of PDL codes for Zebra label printer.</returns>
      public object ProcessPage(ReceiptPageNode page)
      {
         ArrayList PdlCommands = new ArrayList();
         int vPos = TOP_MARGIN;
         string PdlStr = "";

         try
         {
            PdlCommands.Add("N");   // New PDL run

            // set the correct printer font for the language
            SetPrinterFont(ref PdlCommands, m_Language);

            foreach (IReceiptLineNode line in page._lineNodes)
            {
               PdlStr = "";
               parseLine(line, ref PdlStr, ref vPos);
               PdlCommands.Add(PdlStr);
            }

            PdlCommands.Add("P1");    // 1 label per cut
         }
         catch (Exception ex)
         {
            _log.LogErr("Exception occurred while printing a label. {0}", ex.ToString());
            PdlCommands.Clear();
         }

         return PdlCommands;
      }

      /// <summary>Gets headroom required to print a specific line.</summary>
      /// <param name="lineNode">a ReceiptLineNode.</param>
      /// <returns>headroom required to print a specific line.</returns>
      public float MeasureLine(IReceiptLineNode lineNode)
      {
         return (float)getLineHeight(lineNode);
      }
      //*************************************** IPrintProcessor methods end **********************************


      //*************************************** local methods start ******************************************

      /// <summary>Parses line and fills in pdl buffer.</summary>
      /// <param name="line">ReceiptLineNode node.</param>
      /// <param name="rawPdl">string buffer containing the pdl line.</param>
      /// <param name="vPos">current vertical position for the print line.</param>
      ///   <returns>true if successful</returns>
      private bool parseLine(IReceiptLineNode line, ref string rawPdl, ref int vPos)
      {
         bool retVal = true;
         TextLineNode text = null;
         Code128LineNode code128 = null;
         int fontSize = 2;
         int hPos = LEFT_MARGIN;
         int tabSiz = 40;
         string fontName = "LP2824Internal";
         int charspacing = 1;
         int charHeight = 1;
         string reverse = "no";
         Orientation orientation = Orientation.PORTRAIT;

         try
         {
            // What type line are we looking at
            if (line is TextLineNode)
            {
               //************ Text Nodes *********************
               text = (TextLineNode)line;
               fontSize = Convert.ToInt32(text._textLineAttributes._fontSize);

               if (text._textLineAttributes._reverseText == TextTriState.TRUE)
               {
                  reverse = "yes";
               }

               orientation = text._textLineAttributes._orientation;
               charHeight = (int)text._textLineAttributes._verticalScaling;
               charspacing = (int)text._textLineAttributes._charWidth;

               if (charspacing <= 0)
               {
                  charspacing = 1;
               }

               PDLWritetext(hPos, vPos, text._text, tabSiz, fontName, fontSize, charspacing, charHeight, reverse, orientation, ref rawPdl);
            }
            //************ EANs *********************
            else if (line is Ean13LineNode)
            {
               Ean13LineNode eanBar = (Ean13LineNode)line;
               PDLWriteBarEAN13(LEFT_BAR_MARGIN, vPos, eanBar._data, EAN13_NARROW_WIDTH, 0, EAN13_BAR_HEIGHT, "yes", ref rawPdl);
            }
            //************ UPCAs *********************
            else if (line is UpcALineNode)
            {
               UpcALineNode upc = (UpcALineNode)line;
               PDLWriteBarUPCA(LEFT_BAR_MARGIN, vPos, upc._data, UPCA_NARROW_WIDTH, 0, UPCA_BAR_HEIGHT, "yes", ref rawPdl);
            }
            //************ 3 of 9 s *********************
            else if (line is Code3of9LineNode)
            {
               Code3of9LineNode bar = (Code3of9LineNode)line;
               PDLWriteBar3of9(LEFT_BAR_MARGIN, vPos, bar._data, C3OF9_NARROW_WIDTH, 0, C3OF9BAR_HEIGHT, "yes", ref rawPdl);
            }
            //************ Code 128 *********************
            else if (line is Code128LineNode)
            {
               string humanReadable = "no";
               code128 = (Code128LineNode)line;

               if (code128._barcodeAttributes._displayHumanReadable == BarCodeTriState.TRUE)
               {
                  humanReadable = "yes";
               }

               string number = code128._data.PadLeft(TOP_MARGIN, '0');

               if (number.Length == TOP_MARGIN)
               {
                  PDLWriteBar128B16(C128_LEFT_BAR_MARGIN, vPos, number, C128_NARROW_WIDTH, C128_WIDE_WIDTH, C128_BAR_HEIGHT,
                                    humanReadable, ref rawPdl);
               }
               else
               {
                  System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid barcode length " + code128._data.Length, System.Diagnostics.EventLogEntryType.Error);
               }

            }
            else
            {
               retVal = false;
            }
         }
         catch (Exception ex)
         {
            _log.LogErr("Exception occurred while parsing a line of a label. {0}", ex.ToString());
            retVal = false;
         }

         vPos += getLineHeight(line);

         return retVal;
      }

      /// <summary>Gets height required to print a specific line on the glyph matrix buffer.</summary>
      /// <remarks>Extracted from Sidewinder version. Needed for backwards compatibility for apps unaware
      /// that data printed on the receipt may be output to the glyph matrix as bytes.</remarks>
      /// <param name="lineNode">a ReceiptLineNode.</param>
      /// <returns>height required to print a specific line.</returns>
      int getLineHeight(IReceiptLineNode lineNode)
      {
         int retVal = 0; // Row height in dots
         int fontSize = 0;
         TextLineNode text = null;
         int vScaling = 1;

         try
         {
            // Text lines
            if (lineNode is TextLineNode)
            {
               text = (TextLineNode)lineNode;

               try
               {
                  fontSize = Convert.ToInt32(text._textLineAttributes._fontSize);
                  vScaling = (int)text._textLineAttributes._verticalScaling; // Font height mult 0 - 7
               }
               catch  // Some line def files may not have the enum definition, default the size
               {
                  System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid fontSize conversion, there may be a missing definition in the line def file. ", System.Diagnostics.EventLogEntryType.Warning);
                  fontSize = 5; // Make the default to the smallest here, it could have been the big one.
               }

               switch (fontSize)
               {
               case 1:
                  retVal = TOP_MARGIN * vScaling;         //15 * vScaling
                  break;
               case 2:
                  retVal = 24 * vScaling;
                  break;
               case 3:
                  retVal = 28 * vScaling; // need these vals since the new vertical scaling changes everything
                  break;
               case 4:
                  int def = 33;

                  if (text._textLineAttributes._orientation == Orientation.LANDSCAPE)
                  {
                     def = 25;
                  }

                  retVal = def * vScaling;
                  break;
               default:
                  retVal = 55 * vScaling;
                  break;
               }
            }
            //Added for barcodes to print on receipt
            else if (lineNode is Code3of9LineNode)
            {
               // 3 of 9 barcode 
               retVal = C3OF9BAR_HEIGHT + C3OF9BAR_HEIGHT_MAGIN; //120
            }
            else if (lineNode is Ean13LineNode)
            {
               // EAN barcode code
               retVal = EAN13_BAR_HEIGHT + EAN13_BAR_HEIGHT_MAGIN; //120
            }
            else if (lineNode is UpcALineNode)
            {
               // UPC 'A' barcode
               retVal = UPCA_BAR_HEIGHT + UPCA_BAR_HEIGHT_MAGIN; //120
            }
            else if (lineNode is Code128LineNode)
            {
               // extended 128 barcode
               retVal = C128_BAR_HEIGHT + C128_BAR_HEIGHT_MAGIN;  //120
            }
         }
         catch (Exception ex)
         {
            _log.LogErr("Exception occurred while getting the height of a label line. {0}", ex.ToString());
            retVal = 0;
         }

         return retVal;
      }
	   
	   #region "pdl methods"

      //**************************************** methods to create PDL ****************************

      public bool PDLWritetext(int hPos, int vPos, string text, int maxWidth, string fontName, int fontSize, int charSpacing, int charHeight, string reverse, Orientation orientation, ref string ostream)
      {
         bool retVal = true;
         int theOrientation = 0; // portrait mode

         try
         {
            if (orientation == Orientation.LANDSCAPE)
            {
               theOrientation = 3;
               int tempVar = hPos;
               hPos = vPos;
               vPos = TOP_EDGE_ROTATED - tempVar;

               tempVar = charSpacing; // in V1 these seem to be the same thing
               charSpacing = charHeight;
               charHeight = tempVar;
               maxWidth = MAX_WIDTH_LANDSCAPE;
            }

            if (fontName != "LP2824Internal")
            {
               System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid font name [" + fontName + "] or size specifier for the Zebra LP2824 printer PDL." +
                                                      "Should be 'LP2824Internal' only. Defaulting text:" + text, System.Diagnostics.EventLogEntryType.Warning);
            }

            if (fontSize < 0 || fontSize > 6)
            {
               System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid font size [" + fontSize +
                                                      "] Defaulting to internal font size 1:", System.Diagnostics.EventLogEntryType.Warning);
               fontSize = 1;
            }

            ostream += "A" + hPos + "," + vPos + "," + theOrientation + ",";   // pos and orientation
            ostream += fontSize + "," + charSpacing + "," + charHeight + ",";  // fontsize "1" - "6" (internal font), character horizontal
            // multiplier "1" - "4", character vertical multiplier "1" - "4"

            if (reverse.ToLower() == "no")  // Note Zebra reverse effect only off/on (black text/white)
            {
               ostream += "N,";                 // text reverse (black); no = "N", yes = "R"
            }
            else
            {
               ostream += "R,";
            }

            if (text.Length > maxWidth)     // a crash will happen with a critical error on the DPS 900 printer
            {                                // see item 32 comments in PR for details
               text = text.Remove(maxWidth, text.Length - (maxWidth));
            }

            ostream += "\"";
            
            // We are required to print in cp850, however we also need greek in cp1253
            System.Text.Encoding destEnc = System.Text.Encoding.GetEncoding(m_Encoding);	// Use 1253 for greek as needed, default 850
            System.Text.Encoding srcEnc = System.Text.Encoding.Unicode;
            byte[] srcBytes = srcEnc.GetBytes(text);
            byte[] destBytes = System.Text.Encoding.Convert(srcEnc, destEnc, srcBytes);
            
            // Translate the question marks to LEFT_MARGIN
            
            for (int i = 0; i < destBytes.Length; i++)
            {
               if (destBytes[i] == '?')
               {
                  destBytes[i] = (byte)LEFT_MARGIN;
               }
            }
            
            // Write out the bytes as chars
            
            foreach (Byte thebyte in destBytes)
            {
               ostream += (char)thebyte;
            }
            
            ostream += "\"";    // field data (3 parms)
         }
         catch (Exception ex)
         {
            _log.LogErr("Exception occurred while processing a line of PDL. {0}", ex.ToString());
            retVal = false;
         }

         return retVal;
      }

      public bool PDLWriteBar128B16(int hPos, int vPos, string number, int narrowBar, int wideBar, int barHeight, string humanReadable, ref string ostream)
      {
         bool retVal = true;
         string fldDelim = ",";
         string numberModified;
         int barOrient = 0; // left to right

         numberModified = number.PadLeft(TOP_MARGIN, '0');
         numberModified += GetCheckDigit_128_UPCA(numberModified); // 16 chars

         if (numberModified.Length == 16)
         {
            ostream += "B" + hPos + fldDelim + vPos + fldDelim + barOrient + fldDelim;    // position and orientation, start at hpos,vpos
            ostream += "1B,";   // code, 1 = 128 w/ flag md chars, hu = ""; 3 = C3of9; EAN13 = E30
            ostream += narrowBar + fldDelim + wideBar + fldDelim + barHeight + fldDelim;   // specifies narrow and wide bar width
            // (matches body bytes), human readable
            // yes = "B", no="N"
            if (humanReadable.ToLower() == "no")
            {
               ostream += "N,";
            }
            else
            {
               ostream += "B,";
            }

            ostream += "\"" + numberModified + "\"";    // field data (16 chars)
         }
         else
         {
            System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid number of characters for LM 128C code: " + number.Length, System.Diagnostics.EventLogEntryType.Error);
            retVal = false;
         }

         return retVal;
      }

      /// <summary>Calculates the check digit per the Zebra Guidelines</summary>
      private char GetCheckDigit_128_UPCA(string upc)
      {
         int evenSum = 0;
         int oddSum = 0;
         int total = 0;

         for (int i = 1; i <= upc.Length; i++)
         {
            if (i % 2 != 0)
            {
               evenSum += int.Parse(upc.Substring(i - 1, 1));
            }
            else
            {
               oddSum += int.Parse(upc.Substring(i - 1, 1));
            }
         }

         total = (evenSum * 3) + oddSum;

         int remainder = total % 10;
         if (remainder == 0) { remainder = 10; }
         return (10 - (remainder)).ToString()[0];
      }

      /// <summary>Calculates the check digit per the Zebra Guidelines</summary>
      private char GetCheckDigit_EAN13(string upc)
      {
         int evenSum = 0;
         int oddSum = 0;
         int total = 0;

         for (int i = 1; i <= upc.Length; i++)
         {
            if (i % 2 != 0)
            {
               evenSum += int.Parse(upc.Substring(i - 1, 1));
            }
            else
            {
               oddSum += int.Parse(upc.Substring(i - 1, 1));
            }
         }

         total = (oddSum * 3) + evenSum;

         int remainder = total % 10;
         if (remainder == 0) { remainder = 10; }
         return (10 - (remainder)).ToString()[0];
      }

      public bool PDLWriteBar3of9(int hPos, int vPos, string number, int narrowBar, int wideBar, int barHeight, string humanReadable, ref string ostream)
      {
         bool retVal = true;
         string fldDelim = ",";
         string numberModified;
         int barOrient = 0; // left to right

         if (number.Length < 10)
         {
            numberModified = number.PadLeft(10, '0');
         }
         else
         {
            numberModified = number;
         }

         if (numberModified.Length == 10)
         {
            ostream += "B" + hPos + fldDelim + vPos + fldDelim + barOrient + fldDelim;   // position and orientation, start at hpos,vpos
            ostream += "3,";       // code, 1 = 128 w/ flag md chars, hu = ""; 3 = C3of9; EAN13 = E30
            ostream += "2,";     // specifies narrow and wide bar width (matches body bytes)
            ostream += "4,";
            ostream += barHeight + fldDelim;                      // sets new bar height
            if (humanReadable.ToLower() == "no")                  // human readable; yes = "B", no="N" 
            {
               ostream += "N,";
            }
            else
            {
               ostream += "B,";
            }

            ostream += "\"" + numberModified + "\"";    // field data (10 chars total)
         }
         else
         {
            System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid number of characters for 3of9 code: " + number.Length, System.Diagnostics.EventLogEntryType.Error);
            retVal = false;
         }

         return retVal;
      }

      public bool PDLWriteBarEAN13(int hPos, int vPos, string number, int narrowBar, int wideBar, int barHeight, string humanReadable, ref string ostream)
      {
         bool retVal = true;
         string fldDelim = ",";
         int barOrient = 0; // left to right

         number = number.PadLeft(12, '0');

         if (number.Length == 12) // Guidelines for making EAN barodes say to calc the checksum digit
         {
            number += GetCheckDigit_EAN13(number);

            ostream += "B" + hPos + fldDelim + vPos + fldDelim + barOrient + fldDelim;   // position and orientation, start at hpos,vpos
            ostream += "E30,";       // code, 1 = 128 w/ flag md chars, hu = ""; 3 = C3of9; EAN13 = E30
            ostream += narrowBar + fldDelim + wideBar + fldDelim + barHeight + fldDelim;   // specifies narrow and wide bar width (matches body bytes)
            if (humanReadable.ToLower() == "no")                  // human readable; yes = "B", no="N" 
            {
               ostream += "N,";
            }
            else
            {
               ostream += "B,";
            }

            ostream += "\"" + number + "\"";    // field data
         }
         else
         {
            System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid number of (should be 12) chars for EAN-13 is " + number.Length, System.Diagnostics.EventLogEntryType.Error);
            retVal = false;
         }

         return retVal;
      }

      public bool PDLWriteBarUPCA(int hPos, int vPos, string number, int narrowBar, int wideBar, int barHeight, string humanReadable, ref string ostream)
      {
         bool retVal = true;
         string fldDelim = ",";
         int barOrient = 0; // left to right

         number = number.PadLeft(11, '0');

         if (number.Length == 11)
         {
            number += GetCheckDigit_128_UPCA(number);

            ostream += "B" + hPos + fldDelim + vPos + fldDelim + barOrient + fldDelim;   // position and orientation, start at hpos,vpos
            ostream += "UA0,";         // code, 1 = 128 w/ flag md chars, hu = ""; 3 = C3of9; UPC-A = UA0
            ostream += narrowBar + fldDelim + wideBar + fldDelim + barHeight + fldDelim;   // specifies narrow and wide bar width (matches body bytes)
            if (humanReadable.ToLower() == "no")                  // human readable; yes = "B", no="N" 
            {
               ostream += "N,";
            }
            else
            {
               ostream += "B,";
            }

            ostream += "\"" + number + "\"";    // field data
         }
         else
         {
            System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Invalid number of (should be 11) chars for UPCA is " + number.Length, System.Diagnostics.EventLogEntryType.Error);
            retVal = false;
         }

         return retVal;
      }
      #endregion

      /// <summary>Adds the printer PDL command for the language and sets the code page encoding.</summary>
      /// <param name="language">Language string, more appropriate if enum
      /// can be communicated as language.</param>
      private void SetPrinterFont(ref ArrayList PdlCommands, string language)
      {
         string PdlCmd = "";
         m_Encoding = 1252;   // set a default in case the language doesn't match the parameters below

         switch (language)
         {
         case "English - US":
            PdlCmd = "I8,A,001";
            break;
         case "English - UK":
            PdlCmd = "I8,A,001";
            break;
         case "Español":
            PdlCmd = "I8,A,001";
            break;
         case "Deutsch":
            PdlCmd = "I8,A,001";
            break;
         case "Português":
            PdlCmd = "I8,3,001";    // Escape code portuguese
            m_Encoding = 860;
            break;
         case "Français":
            PdlCmd = "I8,A,001";
            break;
         case "Italiano":
            PdlCmd = "I8,A,001";
            break;
         case "Nederlands":
            PdlCmd = "I8,A,001";
            break;
         case "Korean":
            PdlCmd = "I8,A,001";
            break;
         case "Chinese - Simplified":
            PdlCmd = "I8,A,001";
            break;
         case "Greek":
            PdlCmd = "I8,D,001";
            m_Encoding = 1253;
            break;
         case "Danish":
            PdlCmd = "I8,A,001";
            break;
         case "Finnish":
            PdlCmd = "I8,A,001";
            break;
         case "Norwegian":
            PdlCmd = "I8,A,001";
            break;
         case "Swedish":
            PdlCmd = "I8,A,001";
            break;
         case "Japanese":
            PdlCmd = "I8,A,001";
            break;
         case "Português - Brazilian":
            PdlCmd = "I8,3,001";  // Escape code from above Portuguese
            m_Encoding = 860;
            break;
         case "Turkish":
            PdlCmd = "I8,E,001";
            m_Encoding = 1254;
            break;
         case "Russian":
            PdlCmd = "I8,C,001";
            m_Encoding = 1251;
            break;
         case "Polish":
            PdlCmd = "I8,B,001";
            m_Encoding = 1250;
            break;
         case "Thai":
            PdlCmd = "I8,A,001";
            break;
         case "Czech":
            PdlCmd = "I8,A,001";
            break;
         case "Chinese - Traditional":
            PdlCmd = "I8,A,001";
            break;
         case "Arabic":
            PdlCmd = "I8,A,001";
            break;
         case "Hungarian":
            PdlCmd = "I8,A,001";
            break;
         case "Malay":
            PdlCmd = "I8,A,001";
            break;
         default:
            PdlCmd = "I8,A,001";
            break;
         }

         PdlCommands.Add(PdlCmd);

         System.Diagnostics.EventLog.WriteEntry("ZebraLp2824PrintProcessor", "Language: "
            + language + " and PDL for language: " + PdlCmd + " code page = " + m_Encoding,
            System.Diagnostics.EventLogEntryType.Information);
      }

      // ************ locals end ***********

   }
}
