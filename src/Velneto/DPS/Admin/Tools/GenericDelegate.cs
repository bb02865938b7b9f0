namespace Velneto.DPS.Admin.Tools
{
    // Define a generic delegate type
    // This one takes an input of one generic type and returns
    // a result of another generic type.
    internal delegate T2 GenericDelegate<T1, T2>(T1 param);

    // This one sends multiple input parameters of different types as ref params and returns another type
    internal delegate T3 GenericDelegate<T1, T2, T3>(ref T1 param1, ref T2 param2);
}
