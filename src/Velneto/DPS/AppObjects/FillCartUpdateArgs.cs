/*
 * Carries a product total and a created-product count as event data; both public fields stay -1
 * when the parameterless constructor is used.
 */
using System;

namespace Velneto.DPS.AppObjects
{
    public class FillCartUpdateArgs : EventArgs
    {
        public int _totalProducts = -1;
        public int _productsCreated = -1;

        public FillCartUpdateArgs()
        {
        }

        public FillCartUpdateArgs(int totalProducts, int productsCreated)
        {
            _totalProducts = totalProducts;
            _productsCreated = productsCreated;
        }
    }
}
