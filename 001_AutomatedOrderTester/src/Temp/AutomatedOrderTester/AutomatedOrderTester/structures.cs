
namespace AutomatedOrderTester
{
}
