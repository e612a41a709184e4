/*
 * Holds the entries of a favourites bar and the data for a click on one of them. Each entry is a
 * plain record of a bitmap, a caption and an integer position. TFavoriteItems.Add builds an entry
 * from its three arguments, appends it to the underlying ArrayList, shows its button on the bar
 * and returns it. The typed indexer casts stored objects back to TFavoriteItem on read. The click
 * data carries only a position.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaLix.Controls;

namespace ZenlaLix.Favorites
{
    //====================================================================================
	public class TFavoriteItem
	{
		private Bitmap m_bitmap;
		private string m_strText;
		private int m_iIndex;

		/// <summary>
		/// A new item starts with no bitmap, an empty caption and index 0 until its properties are
		/// set.
		/// </summary>
		public TFavoriteItem()
		{
			m_bitmap = null;
			m_strText = string.Empty;
			m_iIndex = 0;
		}
		
		//=================================================================================
		// public properties
		//=================================================================================
		public Bitmap Bitmap
		{
			get { return m_bitmap; }
			set { m_bitmap = value; }
		}
		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; }
		}

		/// <summary>
		/// Index is a stored value, separate from the item's slot in TFavoriteItems. Add copies it
		/// from its argument without checking for duplicates or gaps.
		/// </summary>
		public int Index
		{
			get { return m_iIndex; }
			set { m_iIndex = value; }
		}
	}

	//====================================================================================
	public class TFavoriteItems : ArrayList
	{
        private TFavorites m_favorites;

        public TFavoriteItems(TFavorites favorites)
        {
            m_favorites = favorites;
        }

		//=================================================================================
		// public methods
		//=================================================================================
		public TFavoriteItem Add(
			Bitmap bitmap,
			string strText,
			int    iIndex)
		{
			TFavoriteItem favoriteItem = new TFavoriteItem();
			favoriteItem.Bitmap = bitmap;
			favoriteItem.Text = strText;
			favoriteItem.Index = iIndex;
            
            // base.Add appends, so list order is insertion order and not Index order.
            base.Add(favoriteItem);
            m_favorites.AddButton(favoriteItem);
            return favoriteItem;
		}

		//=================================================================================
		// public properties
		//=================================================================================
		public TFavoriteItem this[int nIndex]
		{
			// Reading throws InvalidCastException if a non-TFavoriteItem was stored through the
			// base ArrayList methods, and ArgumentOutOfRangeException if nIndex is outside 0 to
			// Count - 1.
			get { return (TFavoriteItem)(base[nIndex]); }
		}
	}

	//====================================================================================
	public class TFavoritesClickedEventArgs : EventArgs
    {
        private int m_iIndex;

        /// <summary>
        /// With the parameterless constructor the position stays 0 until Index is set.
        /// </summary>
        public TFavoritesClickedEventArgs()
        {
            m_iIndex = 0;
        }

		public TFavoritesClickedEventArgs(int iIndex)
        {
            m_iIndex = iIndex;
        }
        
        public int Index
        {
            get { return m_iIndex; }
            set { m_iIndex = value; }
        }
    }
}
