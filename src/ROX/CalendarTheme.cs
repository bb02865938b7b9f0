using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) CalendarTheme.
    /// </summary>
    [Serializable]
    public class CalendarTheme : LabeledObject<CalendarTheme>
    {
    }
}
