namespace Velneto.DPS.Preview2 {
    // Preview controls definitions


    public delegate void OrderReadyHandler();

}
