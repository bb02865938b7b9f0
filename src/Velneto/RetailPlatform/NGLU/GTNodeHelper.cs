/*
 * Stateless helpers: the two key getters split a key on ';' and take part 0 or 1, GetScoredList
 * flattens a node list into one string, and GetTopScoringLayout picks the node with the highest
 * score.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RetailPlatform.NGLU
{
    public class GTNodeHelper
    {
        public string GetCanvas(string key)
        {
            string canvas = "";

            if (!string.IsNullOrEmpty(key))
            {
                string[] keyterms = key.Split(new char[] { ';' });
                // Only keys with exactly two parts yield a value, so "a;b;c" or "a" give an empty
                // string.
                if (2 == keyterms.Length)
                {
                    canvas = keyterms[0];
                }
            }

            return canvas;            
        }

        public string GetAspectEncoding(string key)
        {
            string aspectEncoding = "";

            if (!string.IsNullOrEmpty(key))
            {
                string[] keyterms = key.Split(new char[] { ';' });
                // Same two-part rule as GetCanvas; for "x;y" this returns "y".
                if (2 == keyterms.Length)
                {
                    aspectEncoding = keyterms[1];
                }
            }

            return aspectEncoding;
        }

        public string GetScoredList(GTNode templateNode)
        {
            string templates = "";

            if (null != templateNode && 0 < templateNode.T.Nodes.Count)
            {
                foreach (GTNode.TNode node in templateNode.T.Nodes)
                {
                    // Nodes {A,0.5} and {B,2} build "A:0.5;B:2;" before the trailing separator is
                    // removed.
                    templates += node.Title + ":" + node.Score + ";";
                }

                if (0 == templates[templates.Count() - 1].CompareTo(';'))
                {
                    templates = templates.Remove(templates.Count() - 1);
                }
            }

            return templates;
        }

        public GTNode.TNode GetTopScoringLayout(List<GTNode.TNode> templateNodes)
        {
            GTNode.TNode topNode = null;

            if ((null != templateNodes) && (0 < templateNodes.Count))
            {
                // Starting at zero with a strict comparison means only positive scores qualify,
                // ties keep the earliest node, and null is returned if no score exceeds zero.
                float topScore = 0.0f;
                foreach (GTNode.TNode node in templateNodes)
                {
                    if (topScore < node.Score)
                    {
                        topScore = node.Score;
                        topNode = node;
                    }
                }
            }
            return topNode;
        }
    }
}
