// Stand-in for the WindowsInput input simulator (not served): the key codes and simulator the code names; sends no input.
namespace WindowsInput.Events
{
}
namespace WindowsInput.Native
{
    public enum VirtualKeyCode { RIGHT, DOWN, BACK, UP, LEFT }
}
namespace WindowsInput
{
}
