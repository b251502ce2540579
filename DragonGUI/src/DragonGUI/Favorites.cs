/*
 * Builds and maintains a Favorites drop-down menu with an "Add to Favorites..." entry, one default
 * link, and one entry per label/URL pair in the engine's Favorites table. Clicking a link entry
 * opens its URL. The add entry shows a dialog whose label and URL go to the engine, and the menu
 * is rebuilt on success. ClientEngine and FavoriteMenuItem must be set before Initialize is
 * called.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using telvato;

namespace DragonGUI
{
	public class Favorites
	{
		#region State Variables
		// Item names
		const string ADD_FAV_WEB = "mnuAddFavItem";
		/// <summary>
		/// Prefix for link item names. HandleFavoriteItems only launches items whose Name starts
		/// with it, and AddLink uses the full name to detect duplicates.
		/// </summary>
		const string MENU_FAV_WEB = "mnuFavItem";
		// State variable
		private CDEGlobalEngine m_engine = null;
		ToolStripMenuItem m_favoriteMenuItem = null;
		#endregion Stat Variables

		// Construction
		public CDEGlobalEngine ClientEngine
		{
			set {m_engine = value;}
		}

		public Favorites()
		{
		}

		public ToolStripMenuItem FavoriteMenuItem
		{
			get { return m_favoriteMenuItem;}
			set { m_favoriteMenuItem = value;}
		}

		public void Initialize()
		{
			PopulateAllLinks();
		}
		
		
		
		private void ShowDialog()
		{
			FrmFavoritesAdd dlg = new FrmFavoritesAdd();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Create a shortcut file for the user:
				CreateShortcut(dlg.Label, dlg.URL);
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			dlg.Dispose();
		}

		bool HandleFavoriteItems(ToolStripItem item)
		{
			bool processed = false;
			if (item.Name.StartsWith(MENU_FAV_WEB) == true)
			{
				// Only link items carry the prefix, and their Tag holds the URL stored by AddLink,
				// which Process.Start opens with the system's default handler.
				Process.Start((string)item.Tag);
				processed = true;
			}
			return processed;
		}
		void PopulateUserLinks()
		{
			Hashtable links = m_engine.Favorites;
			string label;
			string url;
			foreach (object key in links.Keys)
			{
				label = key.ToString();
				url = links[label] as string;
				// The name is the prefix plus the label, so each label yields at most one menu
				// entry.
				this.AddLink(MENU_FAV_WEB + label, label, url, this.FavoriteMenuItem);
			}
		}
		
		void AddLink(string name, string text, string url, ToolStripMenuItem parent)
		{
			// If an item with this name already exists, the link is skipped rather than added
			// twice.
			if (!parent.DropDownItems.ContainsKey(name))
			{
				ToolStripMenuItem item = new ToolStripMenuItem(name);
				item.Text = text;
				item.Tag = url;
				item.Name = name;
				item.Click += new EventHandler(item_Click);
				parent.DropDownItems.Add(item);
			}
		}

		private void item_Click(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			HandleFavoriteItems(item);
		}
		void PopulateAllLinks()
		{
			PopulateDefaultLinks();
			PopulateUserLinks();
			return;
		}
		void PopulateDefaultLinks()
		{
			if (FavoriteMenuItem != null)
			{
				// Clearing first lets PopulateAllLinks run again after a shortcut is created
				// without leaving stale or duplicate entries.
				FavoriteMenuItem.DropDownItems.Clear();
				ToolStripItem addMenuItem = FavoriteMenuItem.DropDownItems.Add("Add to Favorites...");
				addMenuItem.Click += new EventHandler(this.addFavorite_Click);

				AddLink(MENU_FAV_WEB+"Telvato", "Telvato Home Page", "http://www.telvato.example", FavoriteMenuItem);
			}
		}

		private void addFavorite_Click(object sender, EventArgs e)
		{
			this.ShowDialog();
		}
		
		void CreateShortcut(string label, string url)
		{
			bool success = m_engine.CreateShortcut(label, url);
			if (success == false)
			{
				MessageBox.Show("Could not create shortcut.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
			}
			else
			{
                // The whole menu is rebuilt so that the Favorites table, read again in
                // PopulateUserLinks, is shown.
                PopulateAllLinks();
			}
		}
	}
}
