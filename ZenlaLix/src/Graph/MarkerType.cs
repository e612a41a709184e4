namespace ZenlaLix.Graph
{
    /// <summary>Marker drawn at each point of a curve.</summary>
    public enum MarkerType
    {
        None
    }

    /// <summary>GDI pen styles (CreatePen).</summary>
    public enum PenStyles
    {
        PS_SOLID = 0,
        PS_DASH = 1,
        PS_DOT = 2,
        PS_DASHDOT = 3,
        PS_DASHDOTDOT = 4,
        PS_NULL = 5
    }
}
