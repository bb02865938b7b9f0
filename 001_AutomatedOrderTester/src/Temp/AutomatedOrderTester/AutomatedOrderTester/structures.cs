using Velneto.RetailPlatform.ShoppingCartLoader;

namespace AutomatedOrderTester
{
}
