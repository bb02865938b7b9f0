using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// A block builder that makes each line with the handler registered under the line's name (AddLineHandlers);
    /// a handler returns the line's nodes (text, barcode or image lines). "Blank" makes an empty line.
    /// </summary>
    public abstract class LineHandlerBlockBuilderBase : ReceiptBlockBuilderBase
    {
        /// <summary>Makes the nodes of the line <paramref name="lineName"/>.</summary>
        public delegate ArrayList LineHandlerDelegate(string lineName);

        protected Dictionary<string, LineHandlerDelegate> _lineHandlerDelegates = new Dictionary<string, LineHandlerDelegate>();

        protected LineHandlerBlockBuilderBase()
        {
            AddLineHandlers();
        }

        /// <summary>Registers the handlers of the lines this builder makes; a derived builder adds its own after the base's.</summary>
        protected virtual void AddLineHandlers()
        {
            _lineHandlerDelegates.Add("Blank", new LineHandlerDelegate(BlankLineHandler));
        }

        protected virtual ArrayList BlankLineHandler(string lineName)
        {
            ArrayList list = new ArrayList();
            list.Add(CreateTextNode(string.Empty));
            return list;
        }

        /// <summary>The nodes the line's handler makes; none for a line no handler knows.</summary>
        protected override IReceiptLineNode[] ProcessLine(string lineName, int currentPage, int numberOfPages, int currentCopy)
        {
            LineHandlerDelegate handler;
            if (!_lineHandlerDelegates.TryGetValue(lineName, out handler))
            {
                m_EventLogger.LogWarn("{0}: no handler for the receipt line \"{1}\"", GetType().Name, lineName);
                return new IReceiptLineNode[0];
            }
            ArrayList nodes = handler(lineName);
            return nodes == null ? new IReceiptLineNode[0] : (IReceiptLineNode[])nodes.ToArray(typeof(IReceiptLineNode));
        }

        protected override void GetCustomLineAttributes(string lineConfigLocation)
        {
        }

        /// <summary>A text line of <paramref name="text"/>, as the line's text attributes say.</summary>
        protected TextLineNode CreateTextNode(string text)
        {
            return new TextLineNode(_textLineAttributes, text);
        }

        /// <summary>The text lines of <paramref name="args"/> put into <paramref name="format"/> (one node per line of the result).</summary>
        protected TextLineNode[] CreateTextNodes(string format, params object[] args)
        {
            string[] lines = FormatLineText(format, args);
            TextLineNode[] nodes = new TextLineNode[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                nodes[i] = CreateTextNode(lines[i]);
            }
            return nodes;
        }

        /// <summary>An image line: the image file (ImageFile) and alternate text (AlternateText) of the line's definition.</summary>
        protected IReceiptLineNode CreateImageNode(string lineName)
        {
            string location = LineDefinitionLocation(lineName);
            return new ImageLineNode(Cfg.GetString(location, "ImageFile", null), Cfg.GetString(location, "AlternateText", string.Empty));
        }

        /// <summary>The barcode attributes another line definition of this block (<paramref name="lineName"/>) gives.</summary>
        protected BarcodeLineAttributes GetAlternateBarcodeAttributes(string lineName)
        {
            BarcodeLineAttributes current = _barcodeAttributes;
            TextLineAttributes currentText = _textLineAttributes;
            string currentFields = _fieldList;
            GetLineAttributes(LineDefinitionLocation(lineName));
            BarcodeLineAttributes alternate = _barcodeAttributes;
            _barcodeAttributes = current;
            _textLineAttributes = currentText;
            _fieldList = currentFields;
            return alternate;
        }

        private string LineDefinitionLocation(string lineName)
        {
            return _lineDefsLocation + "\\LineDefinitions\\" + lineName;
        }
    }
}
