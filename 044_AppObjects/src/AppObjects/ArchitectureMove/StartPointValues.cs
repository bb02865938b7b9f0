namespace Velneto.PM.AppObjects
{
    public enum StartingPointType : int
    {
        BEGINNING = 0,
        END
    }
}
