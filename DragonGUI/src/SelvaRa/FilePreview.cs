using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using telvato;
using telvato.ManagedEnums;

namespace SelvaRa
{
	/// <summary>
	/// The page templates (*.ddp) of a folder, to pick one from. Clicking a template selects it and
	/// raises TemplateItemMouseClick.
	/// </summary>
	public class FilePreview : UserControl
	{
		private const string TemplatePattern = "*.ddp";

		private ListView lvFiles;
		private CDEGlobalEngine m_clientEngine;
		private List<BaseUnitType> m_supportedBaseUnits = new List<BaseUnitType>();
		private string m_workingDirectory = string.Empty;

		public event EventHandler TemplateItemMouseClick;

		public FilePreview()
		{
			InitializeComponent();
		}

		public CDEGlobalEngine ClientEngine
		{
			get { return m_clientEngine; }
			set { m_clientEngine = value; }
		}

		/// <summary>
		/// The units whose templates suit the open project; the owner fills it.
		/// </summary>
		public List<BaseUnitType> SupportedBaseUnits
		{
			get { return m_supportedBaseUnits; }
		}

		/// <summary>
		/// Setting the folder lists its templates; a missing folder lists none.
		/// </summary>
		public string WorkingDirectory
		{
			get { return m_workingDirectory; }
			set
			{
				m_workingDirectory = (value != null) ? value : string.Empty;
				lvFiles.BeginUpdate();
				lvFiles.Items.Clear();
				if (Directory.Exists(m_workingDirectory))
				{
					string[] files = Directory.GetFiles(m_workingDirectory, TemplatePattern);
					Array.Sort(files, StringComparer.OrdinalIgnoreCase);
					foreach (string file in files)
					{
						ListViewItem item = lvFiles.Items.Add(Path.GetFileNameWithoutExtension(file));
						item.Tag = file;
					}
				}
				lvFiles.EndUpdate();
			}
		}

		/// <summary>
		/// The full path of the chosen template, or null while none is chosen.
		/// </summary>
		public string SelectedFile
		{
			get
			{
				string file = null;
				if (lvFiles.SelectedItems.Count > 0) file = lvFiles.SelectedItems[0].Tag as string;
				return file;
			}
		}

		private void lvFiles_MouseClick(object sender, MouseEventArgs e)
		{
			if (TemplateItemMouseClick != null) TemplateItemMouseClick(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.lvFiles = new ListView();
			this.SuspendLayout();
			// 
			// lvFiles
			// 
			this.lvFiles.Dock = DockStyle.Fill;
			this.lvFiles.HideSelection = false;
			this.lvFiles.MultiSelect = false;
			this.lvFiles.Name = "lvFiles";
			this.lvFiles.TabIndex = 0;
			this.lvFiles.View = View.List;
			this.lvFiles.MouseClick += new MouseEventHandler(this.lvFiles_MouseClick);
			// 
			// FilePreview
			// 
			this.Controls.Add(this.lvFiles);
			this.Name = "FilePreview";
			this.Size = new System.Drawing.Size(472, 257);
			this.ResumeLayout(false);
		}
	}
}
