/*
 * Keyed list of scored titles that GTNodeHelper turns into score strings and searches for the
 * highest score.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.NGLU
{
    public class GTNode
    {
        public string Key { get; set; }

        public TNodes T { get; set; }

        public class TNodes
        {
            public List<TNode> Nodes { get; set; }
        }

        public class TNode
        {
            public string Title { get; set; }

            public float Score { get; set; }
        }
    }
}
