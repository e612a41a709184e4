// Stand-in for the Infragistics Windows Forms suite (not served here): the value types, the
// button, the toolbars manager and the colour table that ZenlaLix calls, over plain Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum UIElementButtonStyle
    {
        Default,
        VisualStudio2005Button
    }

    /// <summary>An integer that may be left at its default.</summary>
    public struct DefaultableInteger
    {
        public DefaultableInteger(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }

    /// <summary>Look of an element: image and background gradient; Changed tells the owner.</summary>
    public class Appearance
    {
        private Image m_image;
        private Color m_backColor = Color.Empty;
        private Color m_backColor2 = Color.Empty;

        public event EventHandler Changed;

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; OnChanged(); }
        }

        public Color BackColor2
        {
            get { return m_backColor2; }
            set { m_backColor2 = value; OnChanged(); }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The Office 2007 colours.</summary>
    public class Office2007ColorTable
    {
        public static Office2007ColorTable Colors { get; } = new Office2007ColorTable();

        public Color ButtonBorderColor
        {
            get { return Color.FromArgb(101, 147, 207); }
        }
    }
}

namespace Infragistics.Win.Misc
{
    /// <summary>A button whose background is its Appearance's BackColor.</summary>
    public class UltraButton : Button
    {
        public UltraButton()
        {
            Appearance = new Appearance();
            Appearance.Changed += delegate { BackColor = Appearance.BackColor; };
        }

        public Appearance Appearance { get; }

        public DefaultableBoolean UseHotTracking { get; set; }

        public UIElementButtonStyle ButtonStyle { get; set; }
    }
}

namespace Infragistics.Win.UltraWinToolbars
{
    public enum FormDisplayStyle
    {
        Standard,
        RoundedSizable,
        Office2007
    }

    /// <summary>
    /// Toolbars manager: it only skins the frame of the form it is docked in, which plain Windows
    /// Forms draws itself, so it keeps its settings and does nothing else.
    /// </summary>
    public class UltraToolbarsManager : Component
    {
        public bool Office2007UICompatibility { get; set; }

        public FormDisplayStyle FormDisplayStyle { get; set; }

        public ContainerControl DockWithinContainer { get; set; }
    }
}
