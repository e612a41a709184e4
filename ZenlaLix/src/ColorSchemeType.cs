namespace ZenlaLix
{
    /// <summary>
    /// Colour schemes that ColorScheme knows; 0 is the system's own colours.
    /// </summary>
    public enum ColorSchemeType
    {
        SystemColor = 0,
        Office2003Blue = 1,
        Office2003Olive = 2,
        Office2003Silver = 3,
        Office2007Black = 4,
        Office2007Blue = 5,
        Office2007Silver = 6,
        Office2007User = 7,
        /// <summary>The default scheme that settings fall back to.</summary>
        Standard = SystemColor
    }
}
