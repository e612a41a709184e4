/*
 * A tab strip with a leading "All" tab keyed "*" followed by one tab per character of a localized
 * string, used to pick a starting letter. Each selection change stores the chosen tab's key and
 * raises ItemClicked with that key as its text, so subscribers get "*" or a single character.
 */
using Infragistics.Win.UltraWinTabControl;
using System;
using System.Resources;
using Obbera.Base;

namespace ZenlaLix.Controls
{
	/// <summary>
	/// Delegate for ItemClicked events of TAlphaControls
	/// </summary>
	public delegate void TAlphaControlClickedEventHandler(
		object sender,
		TAlphaControlClickedEventArgs e);

	/// <summary>
  /// Event data for the ItemClicked event of TAlphaControl.
  /// </summary>
  public class TAlphaControlClickedEventArgs : EventArgs
  {
    #region Constructors

    public TAlphaControlClickedEventArgs()
    {
      text = string.Empty;
    }

    public TAlphaControlClickedEventArgs(String selectedText)
    {
      text = selectedText;
    }

    #endregion
    #region Properties

    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        text = value;
      }
    }
    private string text;
    #endregion
  }

  /// <summary>
  /// Tab strip offering one tab per search character.
  /// </summary>
  public class TAlphaControl : Infragistics.Win.UltraWinTabControl.UltraTabStripControl
  {
    #region Constructors
    public TAlphaControl()
    {
      ViewStyle = ViewStyle.Office2007;
      TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowAutoSize;
      // A negative inter-tab spacing lets neighbouring tabs overlap.
      InterTabSpacing = new Infragistics.Win.DefaultableInteger(-10); 

      // "*" is the key of the All tab, so a new control reports All as selected.
      m_selectedTab = "*";
      
      // create the tabs
      ResourceManager rm = new ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);
      string help = Localize.GetText(rm, "Alpha.Help");
      string tabNames = Localize.GetText(rm, "AllSearchChars");
      string allTabText = Localize.GetText(rm, "All");

      UltraTab tab = this.Tabs.Add("*", allTabText);
      tab.ToolTipText = help;

      // Each character of the localized string becomes one tab, used as both its key and its
      // caption.
      for (int i=0;i<tabNames.Length;i++)
      {
        string key = tabNames.Substring(i,1);
        tab = this.Tabs.Add(key, key);
        tab.ToolTipText = help;
      }

      this.Height = 23;
    }
    #endregion   

    #region Public properties
    public string SelectedTab
    {
      get 
      {
        return m_selectedTab;
      }
      set 
      {
        m_selectedTab = value;
        // The key is stored first, then the matching tab is selected through the base strip by
        // that key.
        base.SelectedTab = this.Tabs[value];
      }
    }
    #endregion

    public event TAlphaControlClickedEventHandler ItemClicked;

    #region Event handling
    /// <summary>
    /// Event handling for tab changes.
    /// </summary>
    protected override void OnSelectedTabChanged(SelectedTabChangedEventArgs e)
    {
      base.OnSelectedTabChanged(e);

      // The selected tab's key becomes the reported value before ItemClicked is raised.
      m_selectedTab = e.Tab.Key;
      if(ItemClicked != null)
      {
        ItemClicked(this, new TAlphaControlClickedEventArgs(m_selectedTab));			
      }

    }
    #endregion
    #region Private data

    private string m_selectedTab;
    #endregion
  }
}
