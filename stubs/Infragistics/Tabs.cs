// Stand-in for the Infragistics tab controls (not served here): a tab strip over a Windows Forms
// TabControl. A tab is selected by a click or by setting SelectedTab; either way
// OnSelectedTabChanged runs with the new tab.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle
    {
        SingleRowAutoSize,
        MultiRowAutoSize
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle
    {
        Standard,
        Office2007
    }

    /// <summary>The page of one tab; it holds the tab's controls.</summary>
    public class UltraTabPageControl : TabPage
    {
        internal UltraTab Tab { get; set; }
    }

    public class UltraTab
    {
        private Appearance m_appearance;

        public UltraTab()
        {
            TabPage = new UltraTabPageControl();
            TabPage.Tab = this;
        }

        public string Key
        {
            get { return TabPage.Name; }
            set { TabPage.Name = value; }
        }

        public string Text
        {
            get { return TabPage.Text; }
            set { TabPage.Text = value; }
        }

        public string ToolTipText
        {
            get { return TabPage.ToolTipText; }
            set { TabPage.ToolTipText = value; }
        }

        public Appearance Appearance
        {
            get { return m_appearance ?? (m_appearance = new Appearance()); }
            set { m_appearance = value; }
        }

        public UltraTabPageControl TabPage { get; }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab)
        {
            Tab = tab;
        }

        public UltraTab Tab { get; }
    }

    /// <summary>The tabs of a strip, in order, found by key.</summary>
    public class Tabs
    {
        private readonly UltraTabStripControl m_owner;
        private readonly List<UltraTab> m_tabs = new List<UltraTab>();

        internal Tabs(UltraTabStripControl owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_tabs.Count; }
        }

        public UltraTab this[string key]
        {
            get { return m_tabs.Find(t => t.Key == key); }
        }

        public UltraTab Add(string key, string text)
        {
            UltraTab tab = new UltraTab();
            tab.Key = key;
            tab.Text = text;
            return Add(tab);
        }

        public UltraTab Add(UltraTab tab)
        {
            m_tabs.Add(tab);
            Image image = tab.Appearance.Image;
            if (image != null)
            {
                if (m_owner.ImageList == null)
                    m_owner.ImageList = new ImageList();
                m_owner.ImageList.Images.Add(image);
                tab.TabPage.ImageIndex = m_owner.ImageList.Images.Count - 1;
            }
            m_owner.TabPages.Add(tab.TabPage);
            return tab;
        }
    }

    /// <summary>A strip of tabs; the selection change reaches OnSelectedTabChanged.</summary>
    public class UltraTabStripControl : TabControl
    {
        public UltraTabStripControl()
        {
            Tabs = new Tabs(this);
            ShowToolTips = true;
        }

        public Tabs Tabs { get; }

        /// <summary>
        /// ViewStyle and InterTabSpacing are only stored in this stub and change nothing on screen,
        /// whereas Infragistics applies them to how the tabs are drawn.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }

        public UltraWinTabs.TabLayoutStyle TabLayoutStyle
        {
            get { return Multiline ? UltraWinTabs.TabLayoutStyle.MultiRowAutoSize : UltraWinTabs.TabLayoutStyle.SingleRowAutoSize; }
            set { Multiline = value == UltraWinTabs.TabLayoutStyle.MultiRowAutoSize; }
        }

        public DefaultableInteger InterTabSpacing { get; set; }

        public new UltraTab SelectedTab
        {
            get { return (base.SelectedTab as UltraTabPageControl)?.Tab; }
            set { base.SelectedTab = value?.TabPage; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            UltraTab tab = SelectedTab;
            if (tab != null)
                OnSelectedTabChanged(new SelectedTabChangedEventArgs(tab));
        }

        /// <summary>
        /// This stub leaves the body empty and has no SelectedTabChanged event, so only overrides
        /// see the change. In Infragistics, this method raises that event.
        /// </summary>
        protected virtual void OnSelectedTabChanged(SelectedTabChangedEventArgs e)
        {
        }
    }

    /// <summary>A tab control: a tab strip whose tabs carry pages.</summary>
    public class UltraTabControl : UltraTabStripControl
    {
    }
}
