using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using telvato.marshal;

namespace SelvaRa
{
	/// <summary>
	/// The list of a unit's RS232 commands, each of which carries a macro. Choosing one announces
	/// it to listeners; its menu copies and pastes the chosen command's macro.
	/// </summary>
	public class XTRs232Commands : UserControl
	{
		public delegate void SelectedItemEvent(GUIRs232 item);

		public event GUICommon.ItemsClickDelegate ItemsClickEvent;
		public event SelectedItemEvent OnCopyMacro;
		public event SelectedItemEvent OnPasteMacro;

		private System.ComponentModel.IContainer components = null;
		private TreeView tvRs232;
		private ContextMenuStrip cmRs232;
		private ToolStripMenuItem miCopyMacro;
		private ToolStripMenuItem miPasteMacro;

		public XTRs232Commands() { InitializeComponent(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Null while no command is chosen.
		/// </summary>
		public GUIRs232 SelectedRS232
		{
			get
			{
				GUIRs232 item = null;
				TreeNode node = tvRs232.SelectedNode;
				if (node != null) item = node.Tag as GUIRs232;
				return item;
			}
		}

		/// <summary>
		/// Whether the menu offers Paste; the owner sets it on mouse down, before the menu opens.
		/// </summary>
		public bool CanPaste
		{
			get { return miPasteMacro.Enabled; }
			set { miPasteMacro.Enabled = value; }
		}

		/// <summary>
		/// Fills the list with the engine's RS232 commands, in their order.
		/// </summary>
		public void SetRS232Objects(IEnumerable rs232Objects)
		{
			tvRs232.BeginUpdate();
			tvRs232.Nodes.Clear();
			if (rs232Objects != null)
			{
				foreach (object obj in rs232Objects)
				{
					GUIRs232 item = obj as GUIRs232;
					if (item != null)
					{
						TreeNode node = tvRs232.Nodes.Add(item.ToString());
						node.Tag = item;
					}
				}
			}
			tvRs232.EndUpdate();
		}

		private void tvRs232_MouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse button selects the node under the pointer, so the menu acts on it.
			TreeNode node = tvRs232.GetNodeAt(e.X, e.Y);
			if (node != null) tvRs232.SelectedNode = node;
			base.OnMouseDown(e);
		}

		private void tvRs232_AfterSelect(object sender, TreeViewEventArgs e) { UpdateSelectedItem(); }

		private void tvRs232_GotFocus(object sender, EventArgs e) { UpdateSelectedItem(); }

		private void UpdateSelectedItem()
		{
			if (ItemsClickEvent != null && SelectedRS232 != null)
			{
				List<GUIBase> items = new List<GUIBase>();
				items.Add(SelectedRS232);
				ItemsClickEvent(this, new GUICommon.ItemClickEventArgs(items, typeof(GUIRs232), null));
			}
		}

		private void cmRs232_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// No menu without a chosen command, or while nobody handles copy and paste.
			e.Cancel = SelectedRS232 == null || (OnCopyMacro == null && OnPasteMacro == null);
		}

		private void miCopyMacro_Click(object sender, EventArgs e)
		{
			if (OnCopyMacro != null && SelectedRS232 != null) OnCopyMacro(SelectedRS232);
		}

		private void miPasteMacro_Click(object sender, EventArgs e)
		{
			if (OnPasteMacro != null && SelectedRS232 != null) OnPasteMacro(SelectedRS232);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tvRs232 = new TreeView();
			this.cmRs232 = new ContextMenuStrip(this.components);
			this.miCopyMacro = new ToolStripMenuItem();
			this.miPasteMacro = new ToolStripMenuItem();
			this.cmRs232.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvRs232
			// 
			this.tvRs232.ContextMenuStrip = this.cmRs232;
			this.tvRs232.Dock = DockStyle.Fill;
			this.tvRs232.FullRowSelect = true;
			this.tvRs232.HideSelection = false;
			this.tvRs232.Name = "tvRs232";
			this.tvRs232.ShowLines = false;
			this.tvRs232.ShowRootLines = false;
			this.tvRs232.TabIndex = 0;
			this.tvRs232.AfterSelect += new TreeViewEventHandler(this.tvRs232_AfterSelect);
			this.tvRs232.GotFocus += new EventHandler(this.tvRs232_GotFocus);
			this.tvRs232.MouseDown += new MouseEventHandler(this.tvRs232_MouseDown);
			// 
			// cmRs232
			// 
			this.cmRs232.Items.AddRange(new ToolStripItem[] { this.miCopyMacro, this.miPasteMacro });
			this.cmRs232.Name = "cmRs232";
			this.cmRs232.Opening += new System.ComponentModel.CancelEventHandler(this.cmRs232_Opening);
			// 
			// miCopyMacro
			// 
			this.miCopyMacro.Name = "miCopyMacro";
			this.miCopyMacro.Text = "Copy Macro";
			this.miCopyMacro.Click += new EventHandler(this.miCopyMacro_Click);
			// 
			// miPasteMacro
			// 
			this.miPasteMacro.Enabled = false;
			this.miPasteMacro.Name = "miPasteMacro";
			this.miPasteMacro.Text = "Paste Macro";
			this.miPasteMacro.Click += new EventHandler(this.miPasteMacro_Click);
			// 
			// XTRs232Commands
			// 
			this.Controls.Add(this.tvRs232);
			this.Name = "XTRs232Commands";
			this.Size = new System.Drawing.Size(360, 352);
			this.cmRs232.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
