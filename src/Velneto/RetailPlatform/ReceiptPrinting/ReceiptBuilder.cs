using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public class ReceiptBuilder
    {
        LoggingHelper _eventLogger;

        // Properties
        Hashtable _blockBuilders;
        string[] _blockNamesList;
        int _copies = -1;

        ReceiptNode _receiptNode;
        IPrintProcessor _printProcessor;
        IReceiptPrinterDevice _receiptPrinterDevice;
        float _maximumPageLength;

        ArrayList _topPageBlocks = new ArrayList();
        ArrayList _bottomPageBlocks = new ArrayList();
        ArrayList _bodyPageBlocks = new ArrayList();

        #region ctor and dtor
        public ReceiptBuilder(Hashtable blockBuilders, string[] blockNamesList,
             int copies, IPrintProcessor printProcessor, IReceiptPrinterDevice device)
        {
            _eventLogger = new LoggingHelper("ReceiptBuilder");

            _copies = copies;
            _blockBuilders = blockBuilders;
            _blockNamesList = blockNamesList;
            _printProcessor = printProcessor;
            _receiptPrinterDevice = device;

            _maximumPageLength = _receiptPrinterDevice.MaximumPageLength;

            _receiptNode = new ReceiptNode();
            for (int i = 0; i < _copies; i++)
            {
                _receiptNode.AddReceiptCopy(i);
            }

            DetermineBlockLocations();
        }

        #endregion ctor and dtor

        public ReceiptNode ComposeReceipt()
        {
            int i = -1;
            bool receiptDone = false;
            IReceiptLineNode[] bodyLineNodes, topLineNodes, bottomLineNodes;
            int blockStart = -1;
            bool pageDone = false;
            int pages = 0;

            foreach (ReceiptCopyNode copyNode in this._receiptNode)
            {
                i = -1;
                receiptDone = false;
                blockStart = -1;

                bodyLineNodes = ProcessReceiptBlocks(_bodyPageBlocks, blockStart, i,
                     copyNode.GetCopyNumber(), this._copies);
                pageDone = false;
                pages = 0;
                do
                {
                    int bodyLineStart = 0;
                    i++;
                    copyNode.DeletePages();
                    pages = 0;

                    for (int pageIndx = 0; pageIndx <= i; pageIndx++)
                    {
                        float pageLength = 0.0f;
                        pages++;

                        ReceiptPageNode pageNode = copyNode.AddPageNode(pageIndx);
                        topLineNodes = ProcessReceiptBlocks(_topPageBlocks, pageIndx, i,
                             copyNode.GetCopyNumber(), this._copies);
                        bottomLineNodes = ProcessReceiptBlocks(_bottomPageBlocks, pageIndx, i,
                             copyNode.GetCopyNumber(), this._copies);

                        pageNode.AddLineNodes(topLineNodes);

                        float topBlockHeight, bottomBlockHeight;
                        topBlockHeight = GetLineNodeHeightSum(topLineNodes);
                        bottomBlockHeight = GetLineNodeHeightSum(bottomLineNodes);

                        pageLength = topBlockHeight + bottomBlockHeight;

                        // we try to keep sqeuenced content on the same peice of paper.  Two blocks are sequenced if the first one 
                        // in the sequence has its AllowPageBreak flag set.  This for loop packs the page with line nodes from
                        // the body blocks.  This implementation of sequencing requires that any blocks that need to be on the same
                        // page are in the same body block.
                        pageDone = false;
                        do
                        {
                            if (bodyLineNodes.Length == 0)
                            {
                                bodyLineStart++;
                                break;
                            }
                            if (bodyLineStart >= bodyLineNodes.Length)
                            {
                                break;
                            }
                            float bodyPageLength;
                            // calculate the active printable page height 
                            // determined by the
                            // page height minus the physical margins
                            bodyPageLength = _maximumPageLength
                                 - (_receiptPrinterDevice.TopMargin + _receiptPrinterDevice.BottomMargin);

                            int startLineNode = bodyLineStart;
                            int lineNodeIndex = startLineNode;

                            // we want to make sure related lines aren't split up between pages
                            float sequenceHeight = bodyLineNodes[lineNodeIndex].Height;
                            while (!bodyLineNodes[lineNodeIndex++].AllowPageBreak && lineNodeIndex < bodyLineNodes.Length)
                            {
                                // only way to get here is if this line node does not have allow page break true and is not last line in body blocks
                                sequenceHeight += bodyLineNodes[lineNodeIndex].Height;
                            }
                            // if we get here it is because either the AllowPageBreak flag is set for the current 
                            // line node, or this is the last line node.

                            // if the sum of the body lines that shouldn't be split up, plus the header height and footer height is greater than a page height
                            if (sequenceHeight + topBlockHeight + bottomBlockHeight > bodyPageLength)
                            {
                                // set the flag that allows a page break on all nodes that shouldn't be separated
                                for (int lineNodeIndx = startLineNode; lineNodeIndx < lineNodeIndex; lineNodeIndx++)
                                {
                                    bodyLineNodes[lineNodeIndx].AllowPageBreak = true;
                                }

                                // cause the code below to only pack one line node per page.
                                lineNodeIndex = startLineNode + 1;
                                sequenceHeight = bodyLineNodes[startLineNode].Height;
                            }
                            // by now the line nodes are all set to have AllowPageBreak set, so add as many line nodes as
                            // possible to this page until either we are out of nodes, or we break out of the loop because
                            // the current sequenced body height is greater than our remaining page height.
                            if (pageLength + sequenceHeight > bodyPageLength && _maximumPageLength > 0
                                 && pageLength > topBlockHeight + bottomBlockHeight)
                            {
                                pageDone = true;
                            }
                            else
                            {
                                for (int x = startLineNode; x < lineNodeIndex; x++)
                                {
                                    pageNode.AddLineNode(bodyLineNodes[x]);
                                    pageLength += bodyLineNodes[x].Height;
                                    bodyLineStart++;
                                }
                            }

                        } while (!pageDone && bodyLineStart < bodyLineNodes.Length);
                        pageNode.AddLineNodes(bottomLineNodes);
                    }
                    receiptDone = !pageDone;
                }
                while (!receiptDone);

                this._receiptNode.Pages = pages;
            }
            return this._receiptNode;
        }

        private void DetermineBlockLocations()
        {
            _topPageBlocks.Clear();
            _bottomPageBlocks.Clear();
            _bodyPageBlocks.Clear();

            foreach (string blockName in _blockNamesList)
            {
                BlockBuilderInfo blockInfo = (BlockBuilderInfo)_blockBuilders[blockName];

                string lineDefPath = blockInfo._lineDefsLocation + "\\LineDefinitions\\"
                     + blockInfo._lineNames[0] + "\\";

                string lineType = Config.Cfg.GetString(lineDefPath, "LineType");
                if (lineType != null)
                {
                    LineType thisLineType = (LineType)Enum.Parse(typeof(LineType), lineType, false);
                    switch (thisLineType)
                    {
                        case LineType.Header:
                        case LineType.PageHeader:
                            _topPageBlocks.Add(blockName);
                            break;
                        case LineType.Body:
                            _bodyPageBlocks.Add(blockName);
                            break;
                        case LineType.PageFooter:
                        case LineType.Footer:
                            _bottomPageBlocks.Add(blockName);
                            break;
                    }
                }
                else
                {
                    _eventLogger.LogWarn("RECEIPT BLOCK WILL BE SKIPPED, Could not retrieve line layout for block: {0}, location: {1}, line: {2}",
                                                blockName, blockInfo._lineNames[0], blockInfo._lineDefsLocation);
                }
            }
        }

        // Customized for layout hack so that a body block can be specified to a page other than 0
        private IReceiptLineNode[] ProcessReceiptBlocks(ArrayList blockNames, int currentPage,
            int totalNumberOfPagesInReceipt, int copyNumber, int numberOfCopies)
        {
            ArrayList allLines = new ArrayList();
            BlockBuilderInfo blockInfo;

            foreach (string blockName in blockNames)
            {
                blockInfo = (BlockBuilderInfo)_blockBuilders[blockName];

                IReceiptBlockBuilder blockBuilder = blockInfo._blockBuilder;
                IReceiptLineNode[] lines = null;

                lines = blockBuilder.ProcessBlock(blockInfo._lineNames, currentPage, totalNumberOfPagesInReceipt, copyNumber);

                // clean up any text lines by replacing carriage returns and new lines with spaces
                foreach (IReceiptLineNode lineNode in lines)
                {
                    if (lineNode is TextLineNode)
                    {
                        TextLineNode strNode = (TextLineNode)lineNode;
                        while ((0 < strNode._text.Length) &&
                            ((0 <= strNode._text.IndexOf("\r\n")) ||
                            (0 <= strNode._text.IndexOf('\r')) ||
                            (0 <= strNode._text.IndexOf('\n'))))
                        {
                            strNode._text = strNode._text.Replace("\r\n", " ");
                            strNode._text = strNode._text.Replace('\r', ' ');
                            strNode._text = strNode._text.Replace('\n', ' ');
                        }
                    }
                }
                allLines.AddRange(lines);
            }

            IReceiptLineNode[] lineNodes = (IReceiptLineNode[])allLines.ToArray(typeof(IReceiptLineNode));

            // call the print proccessor for each line node type to determine the height of the line
            MeasureLineNodes(lineNodes);

            return lineNodes;
        }

        private void MeasureLineNodes(IReceiptLineNode[] lineNodes)
        {
            if (lineNodes == null)
            {
                return;
            }

            float height;

            foreach (IReceiptLineNode lineNode in lineNodes)
            {
                height = this._printProcessor.MeasureLine(lineNode);
                lineNode.Height = height;
            }
        }

        private float GetLineNodeHeightSum(IReceiptLineNode[] lineNodes)
        {
            float height = 0.0f;
            if (lineNodes == null)
            {
                return height;
            }

            foreach (IReceiptLineNode lineNode in lineNodes)
            {
                height += lineNode.Height;
            }

            return height;
        }
    }
}
