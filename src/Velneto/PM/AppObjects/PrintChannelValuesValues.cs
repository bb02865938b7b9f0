namespace Velneto.PM.AppObjects
{
    public enum PrintChannelValues : int
    {
        Unsupport = -2,     // Unsupport of CIP4 color channel is -2
        Empty = -1          // Empty CIP4 color channel is -1
    }
}
