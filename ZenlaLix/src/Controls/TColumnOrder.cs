namespace ZenlaLix.Controls
{
    /// <summary>How a data list column sorts its texts.</summary>
    public enum TColumnOrder
    {
        alphanumeric,
        numeric,
        date
    }

    /// <summary>How a data list column shows a date value.</summary>
    public enum TDateFormat
    {
        noDate
    }
}
