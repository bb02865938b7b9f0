namespace Velneto.DPS.Preview2 {
    public delegate void OrderDeletedHander();   //When we delete the order
}
