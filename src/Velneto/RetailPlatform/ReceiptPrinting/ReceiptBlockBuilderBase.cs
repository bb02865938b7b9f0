using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// A receipt block builder: the receipt printer makes one for each block its layout names, gives it where the
    /// block's line definitions are (Init), then for each receipt the data the receipt is made from (BeginComposeReceipt);
    /// the receipt builder asks it for the lines of the block (ProcessBlock), page by page and copy by copy. Each line
    /// definition (LINEDEFS\LineDefinitions\LINE) says how its text or barcode looks; a derived builder makes the lines.
    /// </summary>
    public abstract class ReceiptBlockBuilderBase : IReceiptBlockBuilder
    {
        /// <summary>The data the receipt is made from (the cart, the order's id...), as the receipt's caller gave it.</summary>
        protected Hashtable _blockBuilderData = new Hashtable();
        /// <summary>The settings key under which the block's line definitions are.</summary>
        protected string _lineDefsLocation;
        /// <summary>The language the receipt is printed in.</summary>
        protected string _languageInUse;
        protected int _currentPage;
        protected int _numberOfPages;
        protected int _currentCopy;
        protected int _numberOfCopies = 1;

        /// <summary>How the text lines of the line being made look.</summary>
        protected TextLineAttributes _textLineAttributes = new TextLineAttributes();
        /// <summary>How the barcode lines of the line being made look.</summary>
        protected BarcodeLineAttributes _barcodeAttributes = new BarcodeLineAttributes();
        /// <summary>The field list of the line being made (FieldList: names separated by commas).</summary>
        protected string _fieldList;

        protected LoggingHelper m_EventLogger = new LoggingHelper("ReceiptBlockBuilder");

        /// <summary>Where the block's line definitions are.</summary>
        public virtual void Init(string lineDefsLocation)
        {
            _lineDefsLocation = lineDefsLocation;
        }

        /// <summary>A new receipt: its data, language (none: the primary language) and number of copies.</summary>
        public void BeginComposeReceipt(Hashtable blockBuilderData, string language, int numberOfCopies)
        {
            _blockBuilderData = blockBuilderData ?? new Hashtable();
            _languageInUse = language ?? Velneto.RetailPlatform.Media.Languages.Primary;
            _numberOfCopies = numberOfCopies;
            DoBeginComposeReceipt();
        }

        /// <summary>What a derived builder reads from the receipt's data before its lines are asked for.</summary>
        protected virtual void DoBeginComposeReceipt()
        {
        }

        /// <summary>The lines of the block for this page of this copy: each line's definition is read, then the line made.</summary>
        public IReceiptLineNode[] ProcessBlock(string[] lineNames, int currentPage, int totalNumberOfPagesInReceipt, int copyNumber)
        {
            _currentPage = currentPage;
            _numberOfPages = totalNumberOfPagesInReceipt;
            _currentCopy = copyNumber;
            List<IReceiptLineNode> lines = new List<IReceiptLineNode>();
            foreach (string lineName in lineNames)
            {
                string lineConfigLocation = _lineDefsLocation + "\\LineDefinitions\\" + lineName;
                GetLineAttributes(lineConfigLocation);
                GetCustomLineAttributes(lineConfigLocation);
                IReceiptLineNode[] made = ProcessLine(lineName, currentPage, totalNumberOfPagesInReceipt, copyNumber);
                if (made != null)
                {
                    lines.AddRange(made);
                }
            }
            return lines.ToArray();
        }

        /// <summary>The line's text and barcode attributes and field list (Format, FontSize, CharWidth, VerticalScaling,
        /// ReverseText, Orientation, BarcodeType, HumanReadable, FieldList); what a definition leaves out keeps its default.</summary>
        protected virtual void GetLineAttributes(string lineConfigLocation)
        {
            _textLineAttributes = new TextLineAttributes();
            _textLineAttributes._format = Cfg.GetString(lineConfigLocation, "Format", "{0}");
            _textLineAttributes._fontSize = (float)Cfg.GetDouble(lineConfigLocation, "FontSize", 0);
            _textLineAttributes._charWidth = (float)Cfg.GetDouble(lineConfigLocation, "CharWidth", 0);
            _textLineAttributes._verticalScaling = (float)Cfg.GetDouble(lineConfigLocation, "VerticalScaling", 0);
            _textLineAttributes._reverseText = ParseEnum(Cfg.GetString(lineConfigLocation, "ReverseText", null), TextTriState.FALSE);
            _textLineAttributes._orientation = ParseEnum(Cfg.GetString(lineConfigLocation, "Orientation", null), Orientation.PORTRAIT);

            _barcodeAttributes = new BarcodeLineAttributes();
            _barcodeAttributes._barCodeType = ParseEnum(Cfg.GetString(lineConfigLocation, "BarcodeType", null), BarCodeType.Undefined);
            _barcodeAttributes._displayHumanReadable = ParseEnum(Cfg.GetString(lineConfigLocation, "HumanReadable", null), BarCodeTriState.FALSE);

            _fieldList = Cfg.GetString(lineConfigLocation, "FieldList", null);
        }

        private static T ParseEnum<T>(string value, T defaultValue) where T : struct
        {
            T parsed;
            return value != null && Enum.TryParse(value, true, out parsed) ? parsed : defaultValue;
        }

        /// <summary>The lines made for the line <paramref name="lineName"/>.</summary>
        protected abstract IReceiptLineNode[] ProcessLine(string lineName, int currentPage, int numberOfPages, int currentCopy);

        /// <summary>Reads what a derived builder's lines define beyond the common attributes.</summary>
        protected abstract void GetCustomLineAttributes(string lineConfigLocation);

        /// <summary>
        /// <paramref name="args"/> put into <paramref name="format"/> (String.Format style; none: "{0}"), split into its lines.
        /// A width may end in L, R or C: the value is then padded to that width on the left, the right or both sides.
        /// </summary>
        protected string[] FormatLineText(string format, params object[] args)
        {
            object[] values = args ?? new object[0];
            format = Regex.Replace(string.IsNullOrEmpty(format) ? "{0}" : format, @"\{(\d+),(\d+)([LRC])\}", m =>
            {
                int index = int.Parse(m.Groups[1].Value);
                int width = int.Parse(m.Groups[2].Value);
                string value = index < values.Length ? Convert.ToString(values[index]) : string.Empty;
                switch (m.Groups[3].Value)
                {
                    case "L": value = value.PadRight(width); break;
                    case "R": value = value.PadLeft(width); break;
                    default: value = value.PadLeft((width + value.Length) / 2).PadRight(width); break;
                }
                return value.Replace("{", "{{").Replace("}", "}}");
            });
            string text = string.Format(format, values);
            return text.Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>The parts of <paramref name="value"/> between the separators, trimmed; null for a null value.</summary>
        public static string[] SafeSplitTrim(string value, char separator)
        {
            if (value == null)
            {
                return null;
            }
            string[] parts = value.Split(separator);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }
            return parts;
        }
    }
}
