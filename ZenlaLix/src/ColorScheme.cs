/*
 * Holds one shared set of colors and a paint ratio for drawing separators, borders, text,
 * three-state button gradients, caption bands and menus. Setting ColorSchemeType fills every color
 * property from a fixed table for that scheme and then raises ColorsChanged, so subscribers can
 * redraw from a complete set. Within each scheme some values are copied from ones assigned just
 * before (caption colors from button or border colors), so assignment order inside a case matters.
 * Setting an individual color property only stores the value and raises no event, and the next
 * ColorSchemeType assignment overwrites it. ScaleFactor is kept alongside but is not touched by
 * any scheme switch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;

namespace ZenlaLix
{
    /// <summary>
    /// ColorScheme für ObberaLINK
    /// </summary>
    public class ColorScheme
    {
        /// <summary>
        /// Backing delegate for ColorsChanged; it stays null until the first handler is added, and
        /// the ColorSchemeType setter checks for that before raising.
        /// </summary>
        EventHandler m_eventHandler;
        /// <summary>
        /// The single shared instance, created when the type is first used; the constructor is
        /// private, so this is the only instance that can be reached.
        /// </summary>
        static ColorScheme m_colorScheme = new ColorScheme();
        /// <summary>
        /// Separator, border and general text colors, set together in every case of the
        /// ColorSchemeType setter.
        /// </summary>
        Color m_colorSeparatorDark;
        Color m_colorSeparatorLight;
        Color m_colorBorderColor;
        Color m_colorTextColor;

        /// <summary>
        /// Four gradient stops per button state (normal, mouse over, selected), ordered begin,
        /// middle begin, middle end, end; in the SystemColor and Office2003 schemes both middle
        /// stops get the same color.
        /// </summary>
        Color m_colorButtonNormalBegin;
        Color m_colorButtonNormalMiddleBegin;
        Color m_colorButtonNormalMiddleEnd;
        Color m_colorButtonNormalEnd;
        Color m_colorButtonMouseOverBegin;
        Color m_colorButtonMouseOverMiddleBegin;
        Color m_colorButtonMouseOverMiddleEnd;
        Color m_colorButtonMouseOverEnd;
        Color m_colorButtonSelectedBegin;
        Color m_colorButtonSelectedMiddleBegin;
        Color m_colorButtonSelectedMiddleEnd;
        Color m_colorButtonSelectedEnd;

        /// <summary>
        /// Caption and caption description gradients plus caption text color; depending on the
        /// scheme these are either own values or copies of button or border colors.
        /// </summary>
        Color m_colorCaptionBegin;
        Color m_colorCaptionEnd;
        Color m_colorCaptionDescEnd;
        Color m_colorCaptionDescBegin;
        Color m_colorCaptionTextColor;
        Color m_colorMenuBackColor;

        /// <summary>
        /// Button color mixing ratio: 0.5 for the SystemColor and Office2003 schemes and 0.4 for
        /// the Office2007 schemes.
        /// </summary>
        float m_fPaintRatio;
        /// <summary>
        /// Last scheme assigned through ColorSchemeType; it is stored even when the switch has no
        /// case for the value.
        /// </summary>
        ColorSchemeType m_colorSchemeType;

        /// <summary>
        /// Raised only at the end of the ColorSchemeType setter, after all colors of the new scheme
        /// are in place, and not when a single color property is set directly.
        /// </summary>
        public event EventHandler ColorsChanged
        {
            add
            {
                EventHandler previousHandler;
                // Snapshot of the current handler list; the loop below retries from a fresh
                // snapshot whenever another thread replaced the list in between.
                EventHandler eventHandler = m_eventHandler;
                do
                {
                    previousHandler = eventHandler;
                    // Delegates are immutable, so Combine builds a new list and the snapshot
                    // itself is never changed.
                    EventHandler updatedHandler = (EventHandler) Delegate.Combine(previousHandler, value);
                    // The new list is stored only if the field still holds the snapshot;
                    // CompareExchange returns what was there, so a mismatch means a concurrent add
                    // or remove won and the combine is redone on that value.
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_eventHandler, updatedHandler, previousHandler);
                }
                while (eventHandler != previousHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler eventHandler = m_eventHandler;
                do
                {
                    previousHandler = eventHandler;
                    // Remove returns the list unchanged when the handler is not subscribed, so
                    // removing an unknown handler swaps in the same list and ends the loop.
                    EventHandler updatedHandler = (EventHandler) Delegate.Remove(previousHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_eventHandler, updatedHandler, previousHandler);
                }
                while (eventHandler != previousHandler);
            }
        }

        /// <summary>
        /// Skalierungsfaktor der Schriften (z.B. 150%)
        /// </summary>
        public float ScaleFactor { get; set; }


        /// <summary>
        /// Private so that Instance is the only way in.
        /// </summary>
        private ColorScheme()
        {
            // Runs the full SystemColor branch of the setter, so every color has a value from the
            // start; the event is not raised here because no handler can be subscribed yet.
            ColorSchemeType = ColorSchemeType.SystemColor;
            // 1.0 stands for 100 percent; a value of 1.5 would mean 150 percent.
            ScaleFactor = 1.0f;
        }

        /// <summary>
        /// Every caller gets the same object, so a scheme change or a direct color change is seen
        /// by all users of the class.
        /// </summary>
        public static ColorScheme Instance
        {
            get { return m_colorScheme; }
        }

        /// <summary>
        /// Farbschema des Applikation (z.B. Office2007...)
        /// </summary>
        public ColorSchemeType ColorSchemeType
        {
            get { return m_colorSchemeType; }
            set
            {
                // Stored before the switch, so ColorSchemeType already returns the new value while
                // the colors are being assigned and inside ColorsChanged handlers.
                m_colorSchemeType = value;

                // There is no default branch; a value without a case keeps all previous colors,
                // but the event below is still raised.
                switch (value)
                {
                    // Takes its colors from ProfessionalColors, which follow the current system
                    // color settings instead of fixed RGB values.
                    case ColorSchemeType.SystemColor:
                        SeparatorDark           = ProfessionalColors.SeparatorDark;
                        SeparatorLight          = ProfessionalColors.SeparatorLight;
                        BorderColor             = ProfessionalColors.ButtonSelectedHighlightBorder;
                        TextColor               = System.Drawing.Color.Black;
                        ButtonNormalBegin       = ProfessionalColors.ToolStripGradientBegin;
                        ButtonNormalMiddleBegin = ProfessionalColors.ToolStripGradientMiddle;
                        ButtonNormalMiddleEnd   = ProfessionalColors.ToolStripGradientMiddle;
                        ButtonNormalEnd         = ProfessionalColors.ToolStripGradientEnd;
                        ButtonMouseOverBegin    = ProfessionalColors.ButtonSelectedGradientBegin;
                        ButtonMouseOverMiddleBegin = ProfessionalColors.ButtonSelectedGradientMiddle;
                        ButtonMouseOverMiddleEnd = ProfessionalColors.ButtonSelectedGradientMiddle;
                        ButtonMouseOverEnd          = ProfessionalColors.ButtonSelectedGradientEnd;
                        ButtonSelectedBegin = ProfessionalColors.ButtonPressedGradientBegin;
                        ButtonSelectedMiddleBegin = ProfessionalColors.ButtonPressedGradientMiddle;
                        ButtonSelectedMiddleEnd = ProfessionalColors.ButtonPressedGradientMiddle;
                        ButtonSelectedEnd   = ProfessionalColors.ButtonPressedGradientEnd;
                        // These read back the button properties assigned just above, so the button
                        // lines must come first; the caption gradient then matches the normal
                        // button gradient.
                        CaptionBegin        = ButtonNormalBegin;
                        CaptionEnd          = ButtonNormalEnd;
                        CaptionDescBegin    = ButtonNormalBegin;
                        CaptionDescEnd      = ButtonNormalEnd;
                      
                        // Copies the border color assigned at the top of this case; it is a copy,
                        // so a later change to BorderColor does not reach CaptionTextColor.
                        CaptionTextColor    = this.BorderColor;
                        PaintRatio          = 0.5f;
                        MenuBackColor = ProfessionalColors.ToolStripDropDownBackground;
                        break;

                    // Fixed blue tones; the mouse-over and selected gradients are the same warm
                    // tones used in the Olive and Silver cases.
                    case ColorSchemeType.Office2003Blue:
                        SeparatorDark       = Color.FromArgb(21,28,171);
                        SeparatorLight      = Color.FromArgb(129,168,226);
                        BorderColor         = Color.FromArgb(21,28,171);
                        TextColor           = SystemColors.ControlText;
                        ButtonNormalBegin   = Color.FromArgb(201, 223, 251);
                        ButtonNormalMiddleBegin = Color.FromArgb(165, 196, 239);
                        ButtonNormalMiddleEnd = Color.FromArgb(165, 196, 239);
                        ButtonNormalEnd     = Color.FromArgb(129, 168, 226);
                        ButtonMouseOverBegin = Color.FromArgb(255, 253, 216);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverEnd  = Color.FromArgb(248, 194, 95);
                        ButtonSelectedBegin = Color.FromArgb(251, 228, 144);
                        ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
                        ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
                        ButtonSelectedEnd   = Color.FromArgb(240, 153, 25);

                        CaptionBegin        = ButtonNormalBegin;
                        CaptionEnd          = ButtonNormalEnd;
                        CaptionDescBegin    = ButtonNormalBegin;
                        CaptionDescEnd      = ButtonNormalEnd;
                      
                        CaptionTextColor    = this.BorderColor;
                        PaintRatio          = 0.5f;
                        MenuBackColor       = ProfessionalColors.ToolStripDropDownBackground;
                        break;

                    // Unlike the Blue case, the caption gradient ends in the border color and
                    // caption text is black.
                    case ColorSchemeType.Office2003Olive:
                        SeparatorDark           = Color.FromArgb(182,196,144);
                        SeparatorLight          = Color.FromArgb(233,239,205);
                        BorderColor             = Color.FromArgb(134,161,105);
                        TextColor               = SystemColors.ControlText;
                        ButtonNormalBegin       = Color.FromArgb(233, 239, 205);
                        ButtonNormalMiddleBegin = Color.FromArgb(208, 218, 176);
                        ButtonNormalMiddleEnd   = Color.FromArgb(208, 218, 176);
                        ButtonNormalEnd         = Color.FromArgb(182, 196, 144);
                        ButtonMouseOverBegin = Color.FromArgb(255, 253, 216);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverEnd      = Color.FromArgb(248, 194, 95);
                        ButtonSelectedBegin     = Color.FromArgb(251, 228, 144);
                        ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
                        ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
                        ButtonSelectedEnd       = Color.FromArgb(240, 153, 25);

                        CaptionBegin            = ButtonNormalBegin;
                        // Copies the BorderColor set above, so here the caption gradient runs from
                        // (233,239,205) to (134,161,105).
                        CaptionEnd              = BorderColor;
                        CaptionDescBegin        = ButtonNormalBegin;
                        CaptionDescEnd          = ButtonNormalEnd;
                       
                        CaptionTextColor        = Color.Black;
                        PaintRatio              = 0.5f;
                        MenuBackColor           = ProfessionalColors.ToolStripDropDownBackground;
                        break;

                    // Same structure as Olive: caption gradient ends in BorderColor, here
                    // (100,97,135), with black caption text.
                    case ColorSchemeType.Office2003Silver:
                        SeparatorDark           = Color.FromArgb(150,148,178);
                        SeparatorLight          = Color.FromArgb(223, 224, 234);
                        BorderColor             = Color.FromArgb(100,97,135);
                        TextColor               = SystemColors.ControlText;
                        ButtonNormalBegin       = Color.FromArgb(223, 224, 234);
                        ButtonNormalMiddleBegin = Color.FromArgb(190, 190, 209);
                        ButtonNormalMiddleEnd   = Color.FromArgb(190, 190, 209);
                        ButtonNormalEnd         = Color.FromArgb(150, 148, 178);
                        ButtonMouseOverBegin    = Color.FromArgb(255, 253, 216);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
                        ButtonMouseOverEnd      = Color.FromArgb(248, 194, 95);
                        ButtonSelectedBegin     = Color.FromArgb(251, 228, 144);
                        ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
                        ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
                        ButtonSelectedEnd       = Color.FromArgb(240, 153, 25);

                        CaptionBegin            = ButtonNormalBegin;
                        CaptionEnd              = BorderColor;
                        CaptionDescBegin        = ButtonNormalBegin;
                        CaptionDescEnd          = ButtonNormalEnd;
                       
                        CaptionTextColor        = Color.Black;
                        PaintRatio              = 0.5f;
                        MenuBackColor           = ProfessionalColors.ToolStripDropDownBackground;
                        break;

                    // In the Office2007 cases the two middle stops differ, giving four distinct
                    // colors per button gradient, and the caption colors are set explicitly
                    // instead of being copied from the buttons.
                    case ColorSchemeType.Office2007Black:
                        SeparatorDark       = Color.FromArgb(199,203,209);
                        SeparatorLight      = Color.FromArgb(219,222,226);
                        BorderColor         = Color.FromArgb(76,83,92);
                        // Mit der Schriftfarbe Color.FromArgb(76,83,92) wurden 
                        // sämtliche Beschriftungen auf den Schaltflächen unleserlich.
                        // Mit den beiden nachfolgenden Zeilen wurde die Lesbarkeit wieder 
                        // hergestellt.
                        TextColor = BorderColor;
                        TextColor = Color.FromArgb(0,0,0);

                        ButtonNormalBegin   = Color.FromArgb(248, 248, 249);
                        ButtonNormalMiddleBegin = Color.FromArgb(223, 226, 228);
                        ButtonNormalMiddleEnd = Color.FromArgb(199, 203, 209);
                        ButtonNormalEnd     = Color.FromArgb(219, 222, 226);
                        ButtonMouseOverBegin    = Color.FromArgb(255, 254, 228);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(255, 232, 167);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(255, 215, 103);
                        ButtonMouseOverEnd  = Color.FromArgb(255, 230, 158);
                        ButtonSelectedBegin = Color.FromArgb(255, 217, 170);
                        ButtonSelectedMiddleBegin = Color.FromArgb(255, 187, 110);
                        ButtonSelectedMiddleEnd = Color.FromArgb(255, 171, 63);
                        ButtonSelectedEnd   = Color.FromArgb(254, 225, 122);

                        // Office2007 cases use 0.4 instead of the 0.5 of the other schemes.
                        PaintRatio          = 0.4f;
                        MenuBackColor       = Color.FromArgb(239, 244, 249);

                        CaptionBegin        = Color.FromArgb(240, 241, 242);
                        CaptionEnd          = Color.FromArgb(189, 193, 200);
                        // Reads the caption values just assigned, so the description band uses the
                        // same gradient as the caption.
                        CaptionDescBegin    = CaptionBegin;
                        CaptionDescEnd      = CaptionEnd;
                       
                        CaptionTextColor    = Color.Black;
                        break;

                    // The text and caption text color here are the same value, (21,66,139).
                    case ColorSchemeType.Office2007Blue:
                        SeparatorDark       = Color.FromArgb(192,219,255);
                        SeparatorLight      = Color.FromArgb(227,239,255);
                        BorderColor         = Color.FromArgb(101,147,207);
                        TextColor           = Color.FromArgb(21,66,139);
                        
                        ButtonNormalBegin   = Color.FromArgb(227, 239, 255);
                        ButtonNormalMiddleBegin = Color.FromArgb(196, 221, 255);
                        ButtonNormalMiddleEnd = Color.FromArgb(173, 209, 255);
                        ButtonNormalEnd     = Color.FromArgb(192, 219, 255);
                        ButtonMouseOverBegin    = Color.FromArgb(255, 254, 228);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(255, 232, 167);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(255, 215, 103);
                        ButtonMouseOverEnd  = Color.FromArgb(255, 230, 158);
                        ButtonSelectedBegin = Color.FromArgb(255, 217, 170);
                        ButtonSelectedMiddleBegin = Color.FromArgb(255, 187, 110);
                        ButtonSelectedMiddleEnd = Color.FromArgb(255, 171, 63);
                        ButtonSelectedEnd   = Color.FromArgb(254, 225, 122);

                        PaintRatio          = 0.4f;
                        MenuBackColor       = Color.FromArgb(235, 243, 255);

                        CaptionBegin        = Color.FromArgb(227, 239, 255);
                        CaptionEnd          = Color.FromArgb(173, 209, 255);
                        // These copy button values, not the caption values: CaptionDescBegin
                        // becomes (227,239,255), equal to CaptionBegin, but CaptionDescEnd becomes
                        // (192,219,255) while CaptionEnd is (173,209,255).
                        CaptionDescBegin    = ButtonNormalBegin;
                        CaptionDescEnd      = ButtonNormalEnd;
                       
                        CaptionTextColor    = Color.FromArgb(21,66,139);
                        break;

                    // Own separator, border and button tones; caption text uses the same blue as
                    // the Office2007Blue case.
                    case ColorSchemeType.Office2007Silver:
                        SeparatorDark       = Color.FromArgb(119,118,151);
                        SeparatorLight      = Color.FromArgb(168,167,191);
                        BorderColor         = Color.FromArgb(111,112,116);
                        TextColor           = Color.FromArgb(76,83,92);
                        ButtonNormalBegin   = Color.FromArgb(235, 238, 250);
                        ButtonNormalMiddleBegin = Color.FromArgb(214, 218, 228);
                        ButtonNormalMiddleEnd = Color.FromArgb(197, 199, 204);
                        ButtonNormalEnd     = Color.FromArgb(212, 216, 226);
                        ButtonMouseOverBegin = Color.FromArgb(255, 254, 228);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(255, 232, 167);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(255, 215, 103);
                        ButtonMouseOverEnd  = Color.FromArgb(255, 230, 158);
                        ButtonSelectedBegin = Color.FromArgb(255, 217, 170);
                        ButtonSelectedMiddleBegin = Color.FromArgb(255, 187, 110);
                        ButtonSelectedMiddleEnd = Color.FromArgb(255, 171, 63);
                        ButtonSelectedEnd   = Color.FromArgb(254, 225, 122);

                        PaintRatio          = 0.4f;
                        MenuBackColor       = Color.FromArgb(239, 244, 249);

                        CaptionBegin        = Color.FromArgb(246, 247, 248);
                        CaptionEnd          = Color.FromArgb(218, 223, 230);
                        CaptionDescBegin    = CaptionBegin;
                        CaptionDescEnd      = CaptionEnd;
                      
                        CaptionTextColor    = Color.FromArgb(21,66,139);
                        break;

                    // In this setter it gets exactly the same values as Office2007Silver.
                    case ColorSchemeType.Office2007User: 
                        SeparatorDark       = Color.FromArgb(119,118,151);
                        SeparatorLight      = Color.FromArgb(168,167,191);
                        BorderColor         = Color.FromArgb(111,112,116);
                        TextColor           = Color.FromArgb(76,83,92);
                        ButtonNormalBegin   = Color.FromArgb(235, 238, 250);
                        ButtonNormalMiddleBegin = Color.FromArgb(214, 218, 228);
                        ButtonNormalMiddleEnd = Color.FromArgb(197, 199, 204);
                        ButtonNormalEnd     = Color.FromArgb(212, 216, 226);
                        ButtonMouseOverBegin = Color.FromArgb(255, 254, 228);
                        ButtonMouseOverMiddleBegin = Color.FromArgb(255, 232, 167);
                        ButtonMouseOverMiddleEnd = Color.FromArgb(255, 215, 103);
                        ButtonMouseOverEnd  = Color.FromArgb(255, 230, 158);
                        ButtonSelectedBegin = Color.FromArgb(255, 217, 170);
                        ButtonSelectedMiddleBegin = Color.FromArgb(255, 187, 110);
                        ButtonSelectedMiddleEnd = Color.FromArgb(255, 171, 63);
                        ButtonSelectedEnd   = Color.FromArgb(254, 225, 122);

                        PaintRatio          = 0.4f;
                        MenuBackColor       = Color.FromArgb(239, 244, 249);

                        CaptionBegin        = Color.FromArgb(246, 247, 248);
                        CaptionEnd          = Color.FromArgb(218, 223, 230);
                        CaptionDescBegin    = CaptionBegin;
                        CaptionDescEnd      = CaptionEnd;
                      
                        CaptionTextColor    = Color.FromArgb(21,66,139);
                        break;

                }
                // Raised only after the switch has finished, so handlers read a complete scheme;
                // assigning the same scheme again also raises it.
                if (m_eventHandler != null)
                {
                    // The sender is the shared instance and the arguments carry no data; handlers
                    // must read the properties they need.
                    m_eventHandler(this, new EventArgs());
                }

            }
        }

        /// <summary>
        /// dunkler Trennstrichton
        /// </summary>
        public Color SeparatorDark
        {
            get { return m_colorSeparatorDark; }
            // Stores the value without raising ColorsChanged; the next ColorSchemeType assignment
            // overwrites it.
            set { m_colorSeparatorDark = value; }
        }

        /// <summary>
        /// heller Trennstrichton
        /// </summary>
        public Color SeparatorLight
        {
            get { return m_colorSeparatorLight; }
            set { m_colorSeparatorLight = value; }
        }

        /// <summary>
        /// Rahmenfarbe
        /// </summary>
        public Color BorderColor
        {
            get
            {
                // Several cases copy this value into CaptionTextColor or CaptionEnd at scheme
                // time.
                return m_colorBorderColor;
            }
            // Setting it later changes only this property; caption colors that were copied from it
            // keep their old value.
            set { m_colorBorderColor = value; }
        }

        /// <summary>
        /// Textfarbe
        /// </summary>
        public Color TextColor
        {
            get { return m_colorTextColor; }
            set { m_colorTextColor = value; }
        }


        /// <summary>
        /// normal enabled begin
        /// </summary>
        public Color ButtonNormalBegin
        {
            get { return m_colorButtonNormalBegin; }
            // Caption and description colors copied from this at scheme time are not updated when
            // it is set later.
            set { m_colorButtonNormalBegin = value; }
        }

        /// <summary>
        /// Second gradient stop of the normal state; equal to the third stop in the SystemColor and
        /// Office2003 schemes.
        /// </summary>
        public Color ButtonNormalMiddleBegin
        {
            get { return m_colorButtonNormalMiddleBegin; }
            set { m_colorButtonNormalMiddleBegin = value; }
        }

        public Color ButtonNormalMiddleEnd
        {
            get { return m_colorButtonNormalMiddleEnd; }
            set { m_colorButtonNormalMiddleEnd = value; }
        }

        public Color ButtonNormalEnd
        {
            get { return m_colorButtonNormalEnd; }
            set { m_colorButtonNormalEnd = value; }
        }


        /// <summary>
        /// MouseOver enabled begin
        /// </summary>
        public Color ButtonMouseOverBegin
        {
            // First stop of the mouse-over gradient; in the shown Office schemes it is the same
            // across colors of one Office generation.
            get { return m_colorButtonMouseOverBegin; }
            set { m_colorButtonMouseOverBegin = value; }
        }

        public Color ButtonMouseOverMiddleBegin
        {
            get { return m_colorButtonMouseOverMiddleBegin; }
            set { m_colorButtonMouseOverMiddleBegin = value; }
        }
        public Color ButtonMouseOverMiddleEnd
        {
            get { return m_colorButtonMouseOverMiddleEnd; }
            set { m_colorButtonMouseOverMiddleEnd = value; }
        }

        public Color ButtonMouseOverEnd
        {
            get { return m_colorButtonMouseOverEnd; }
            set { m_colorButtonMouseOverEnd = value; }
        }

        /// <summary>
        /// pressed/selected begin
        /// </summary>
        public Color ButtonSelectedBegin
        {
            // First stop of the pressed or selected gradient.
            get { return m_colorButtonSelectedBegin; }
            set { m_colorButtonSelectedBegin = value; }
        }

        public Color ButtonSelectedMiddleBegin
        {
            get { return m_colorButtonSelectedMiddleBegin; }
            set { m_colorButtonSelectedMiddleBegin = value; }
        }
        public Color ButtonSelectedMiddleEnd
        {
            get { return m_colorButtonSelectedMiddleEnd; }
            set { m_colorButtonSelectedMiddleEnd = value; }
        }
        public Color ButtonSelectedEnd
        {
            get { return m_colorButtonSelectedEnd; }
            set { m_colorButtonSelectedEnd = value; }
        }

        /// <summary>
        /// Anfang des CaptionColorGradienten
        /// </summary>
        public Color CaptionBegin
        {
            // In the SystemColor and Office2003 schemes this is a copy of ButtonNormalBegin; in
            // the Office2007 schemes it has its own value.
            get { return m_colorCaptionBegin; }
            set { m_colorCaptionBegin = value; }
        }

        /// <summary>
        /// Ende des CaptionColorGradienten
        /// </summary>
        public Color CaptionEnd
        {
            // Olive and Silver copy BorderColor here, the other Office2003 and SystemColor cases
            // copy ButtonNormalEnd.
            get { return m_colorCaptionEnd; }
            set { m_colorCaptionEnd = value; }
        }


        /// <summary>
        /// Description band gradient under the caption; it copies either the button normal gradient
        /// or the caption gradient, depending on the scheme.
        /// </summary>
        public Color CaptionDescBegin
        {
            get { return m_colorCaptionDescBegin; }
            set { m_colorCaptionDescBegin = value; }
        }
        public Color CaptionDescEnd
        {
            get { return m_colorCaptionDescEnd; }
            set { m_colorCaptionDescEnd = value; }
        }
        /// <summary>
        /// Textfarbe im Captionbereich
        /// </summary>
        public Color CaptionTextColor
        {
            // Matches BorderColor in the SystemColor and Office2003Blue cases, black in Olive,
            // Silver and Office2007Black, and (21,66,139) in the other Office2007 cases.
            get { return m_colorCaptionTextColor; }
            set { m_colorCaptionTextColor = value; }
        }

        /// <summary>
        /// Hintergrundfarbe für Menus
        /// </summary>
        public Color MenuBackColor
        {
            // Office2003 and SystemColor schemes take the ToolStrip drop-down background;
            // Office2007 schemes use fixed light tones.
            get { return m_colorMenuBackColor; }
            set { m_colorMenuBackColor = value; }
        }


        /// <summary>
        /// Mischungsverhältniss der Farben für den Button (0.0 - 1.0)
        /// </summary>
        public float PaintRatio
        {
            get { return m_fPaintRatio; }
            // The value is stored unchanged; the range in the summary is not checked here.
            set { m_fPaintRatio = value; }
        }


    }
}
