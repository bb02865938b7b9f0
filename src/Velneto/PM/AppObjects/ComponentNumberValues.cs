namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the list of available CIP4 Job Phases (aka Paper Stocks)
    /// </summary>
    public enum ComponentNumberValue : int
    {
        ComponentSingle = 0,            // Only component in job (single-component product)
        Component1,                     // First (of multiple) component of job (multiple-component product)
        Component2,                     // Second (of multiple) component of job (multiple-component product)
        Component3,                     // Third (of multiple) component of job (multiple-component product)
        Component4,                     // Fourth (of multiple) component of job (multiple-component product)
        Component5,                     // Fifth (of multiple) component of job (multiple-component product)
        Component6                      // Sixth (of multiple) component of job (multiple-component product)
    }
}
