/*
 * Creates a tab with a localized caption and an optional resource image, appends it to the tab
 * control, and returns the page control that holds the tab's contents.
 */
namespace ZenlaLix.Controls
{
    using System.Resources;
    using Infragistics.Win.UltraWinTabControl;
    using Obbera.Base;
    using Infragistics.Win;
    using System.Drawing;

    public class UTTabPage
    {
        public static UltraTabPageControl AddPage(ResourceManager rm, UltraTabControl tabControl, string strText, string strBitmap)
        {
            UltraTab tab = new UltraTab();
            tab.Text = Localize.GetText(rm, strText);
            // An empty bitmap name skips the image; a null name would throw here.
            if (strBitmap.Length > 0)
            {
                Bitmap bitmap = (Bitmap)rm.GetObject(strBitmap);
                // The top-left pixel's colour is treated as the background and made transparent.
                bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
                Appearance appearance = new Appearance();
                appearance.Image = bitmap;
                tab.Appearance = appearance;
            }
            tabControl.Tabs.Add(tab);
            // Only the first tab added gets selected, so later additions keep the current
            // selection.
            if (tabControl.Tabs.Count == 1)
            {
                tabControl.SelectedTab = tab;
            }
            return tab.TabPage;
        }
    }
}
