namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enum for the distinct type of joins supported
    /// </summary>
    [Guid("312777DF-167E-4b86-BDE3-D3971A7AD507")]
    public enum JoinType
    {
        INNER,
        LEFT_OUTER,
        RIGHT_OUTER,
        FULL_OUTER,
        InnerJoin = INNER,          // the product support manager's (112) spellings
        OuterJoin = LEFT_OUTER
    }
}
