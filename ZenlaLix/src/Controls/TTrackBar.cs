using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ZenlaLix.Controls
{
    /// <summary>Parts of a track bar that its owner draws.</summary>
    [Flags]
    public enum TrackBarOwnerDrawParts
    {
        None = 0,
        Ticks = 1,
        Thumb = 2,
        Channel = 4
    }

    /// <summary>State of a drawn track bar part.</summary>
    public enum TrackBarItemState
    {
        Normal = 1,
        Hot = 2,
        Active = 3,
        Disabled = 5
    }

    /// <summary>
    /// Track bar whose owner-drawn parts are chosen in the designer with TrackDrawModeEditor.
    /// </summary>
    public class TTrackBar : TrackBar
    {
        [Editor(typeof(TrackDrawModeEditor), typeof(UITypeEditor))]
        [DefaultValue(TrackBarOwnerDrawParts.None)]
        public TrackBarOwnerDrawParts OwnerDrawParts { get; set; }
    }
}
