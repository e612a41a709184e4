/*
 * Names location search modes and the start and stop conditions, each numbered implicitly from
 * zero upward.
 */
namespace ElnoRex
{
    public enum SearchLocationType : int
    {
        SaveAsLocation,
        SelectLocation
    }


    public enum StartCondition : int
    {
        Time,
        Manual,
        Trigger
    }

    public enum StopCondition : int
    {
        Time,
        Counts,
        MemoryFull,
        Trigger,
        Cycles
    }
}
