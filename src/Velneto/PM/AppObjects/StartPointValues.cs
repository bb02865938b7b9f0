namespace Velneto.PM.AppObjects
{
    public enum StartingPointType : int
    {
        BEGINNING = 0,
        END,
        // the spelling of the XL prints and enlargements screen (224)
        First = BEGINNING
    }
}
