/*
 * Supports owner drawing of a TTrackBar. The event args carry the Graphics, bounds and state for
 * drawing a part. The design-time editor shows a checked drop-down seeded from the control's
 * OwnerDrawParts flags and ORs the checked names back into a flags value.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Values are fixed at construction and exposed read-only.
    /// </summary>
    public class TrackBarDrawItemEventArgs : EventArgs
    {
        Rectangle m_Bounds;
        Graphics m_Graphics;
        TrackBarItemState m_State;

        public TrackBarDrawItemEventArgs(Graphics graphics, Rectangle bounds, TrackBarItemState state)
        {
            m_Graphics = graphics;
            m_Bounds = bounds;
            m_State = state;
        }
        public Rectangle Bounds
        {
            get { return m_Bounds; }
        }
        public Graphics Graphics
        {
            get { return m_Graphics; }
        }
        public TrackBarItemState State
        {
            get { return m_State; }
        }
    }

    public class TrackDrawModeEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            TrackBarOwnerDrawParts enumValue = TrackBarOwnerDrawParts.None;
            if ((!(value is TrackBarOwnerDrawParts)) || (provider == null))
            {
                return value;
            }
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no drop-down can be shown, so the value is returned
            // unchanged.
            if (service == null)
            {
                return value;
            }
            CheckedListBox control = new CheckedListBox();
            control.BorderStyle = BorderStyle.None;
            control.CheckOnClick = true;
            // Items start checked when their flag is already set; context.Instance must be a
            // TTrackBar or the cast throws.
            control.Items.Add("Ticks", (((TTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Ticks) == TrackBarOwnerDrawParts.Ticks);
            control.Items.Add("Thumb", (((TTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Thumb) == TrackBarOwnerDrawParts.Thumb);
            control.Items.Add("Channel", (((TTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Channel) == TrackBarOwnerDrawParts.Channel);
            // Blocks until the drop-down closes, so the checked items are read afterwards.
            service.DropDownControl(control);
            foreach (object checkedItem in control.CheckedItems)
            {
                // Item text must name an enum member for Enum.Parse; checking Ticks and Channel
                // yields Ticks | Channel, and checking none yields None.
                enumValue |= (TrackBarOwnerDrawParts)Enum.Parse(typeof(TrackBarOwnerDrawParts), checkedItem.ToString());
            }
            control.Dispose();
            service.CloseDropDown();
            return enumValue;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
