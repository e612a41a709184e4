using System;
using System.Windows.Forms;

namespace ZenlaLix.Favorites
{
    public delegate void TFavoritesClickedEventHandler(object sender, TFavoritesClickedEventArgs e);

    /// <summary>
    /// Favourites bar: one button with bitmap and text per item of Items; a click raises Clicked
    /// with the item's Index.
    /// </summary>
    public class TFavorites : ToolStrip
    {
        private TFavoriteItems m_items;

        public TFavorites()
        {
            m_items = new TFavoriteItems(this);
            GripStyle = ToolStripGripStyle.Hidden;
            Font = UIDefaults.DialogFont;
            ImageScalingSize = new System.Drawing.Size(32, 32);
        }

        public event TFavoritesClickedEventHandler Clicked;

        public new TFavoriteItems Items
        {
            get { return m_items; }
        }

        /// <summary>Shows the button of an item that Items has just taken.</summary>
        internal void AddButton(TFavoriteItem item)
        {
            ToolStripButton button = new ToolStripButton(item.Text, item.Bitmap);
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            button.Click += delegate { OnClicked(new TFavoritesClickedEventArgs(item.Index)); };
            base.Items.Add(button);
        }

        protected virtual void OnClicked(TFavoritesClickedEventArgs e)
        {
            if (Clicked != null)
                Clicked(this, e);
        }
    }
}
