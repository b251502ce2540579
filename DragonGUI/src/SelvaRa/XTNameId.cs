using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelvaRa
{
	/// <summary>
	/// Carries the ID shown before and after a change of XTNameId.CurrentID.
	/// </summary>
	public class IDChangedArgs : EventArgs
	{
		private uint m_oldID;
		private uint m_newID;

		public IDChangedArgs(uint oldID, uint newID)
		{
			m_oldID = oldID;
			m_newID = newID;
		}

		public uint OldID
		{
			get { return m_oldID; }
		}

		public uint NewID
		{
			get { return m_newID; }
		}
	}

	/// <summary>
	/// An ID picker with the name that belongs to the ID. Every change of the ID, from the spin
	/// box or from code, raises IDChangedEvent with the old and the new ID, so the owner can keep
	/// the name of the old ID and show the name of the new one.
	/// </summary>
	public class XTNameId : UserControl
	{
		public delegate void Delegate_IDChanged(object sender, IDChangedArgs e);
		public event Delegate_IDChanged IDChangedEvent;

		private Label lblID;
		private NumericUpDown numID;
		private Label lblName;
		private TextBox txtName;
		private uint m_currentID;

		public XTNameId()
		{
			InitializeComponent();
		}

		#region properties
		public uint CurrentID
		{
			get { return m_currentID; }
			set
			{
				if (value != m_currentID)
				{
					uint oldID = m_currentID;
					m_currentID = value;
					UpdateSpinBox();
					if (IDChangedEvent != null)
					{
						IDChangedEvent(this, new IDChangedArgs(oldID, value));
					}
				}
			}
		}

		/// <summary>
		/// The limits take effect at once on the spin box; CurrentID itself is not moved.
		/// </summary>
		public uint MinID
		{
			get { return (uint)numID.Minimum; }
			set { numID.Minimum = value; UpdateSpinBox(); }
		}

		public uint MaxID
		{
			get { return (uint)numID.Maximum; }
			set { numID.Maximum = value; UpdateSpinBox(); }
		}

		public string CurrentIDName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		public string IDLabel
		{
			get { return lblID.Text; }
			set { lblID.Text = value; }
		}

		/// <summary>
		/// Only the name is locked; the ID can still be chosen.
		/// </summary>
		public bool ReadOnly
		{
			get { return txtName.ReadOnly; }
			set { txtName.ReadOnly = value; }
		}
		#endregion properties

		private bool m_updating;

		private void UpdateSpinBox()
		{
			if (m_currentID >= numID.Minimum && m_currentID <= numID.Maximum)
			{
				m_updating = true;
				numID.Value = m_currentID;
				m_updating = false;
			}
		}

		private void numID_ValueChanged(object sender, EventArgs e)
		{
			if (!m_updating)
			{
				CurrentID = (uint)numID.Value;
			}
		}

		private void InitializeComponent()
		{
			this.lblID = new Label();
			this.numID = new NumericUpDown();
			this.lblName = new Label();
			this.txtName = new TextBox();
			((ISupportInitialize)(this.numID)).BeginInit();
			this.SuspendLayout();
			// 
			// lblID
			// 
			this.lblID.AutoSize = true;
			this.lblID.Location = new System.Drawing.Point(3, 9);
			this.lblID.Name = "lblID";
			this.lblID.Text = "ID:";
			// 
			// numID
			// 
			this.numID.Location = new System.Drawing.Point(85, 5);
			this.numID.Maximum = uint.MaxValue;
			this.numID.Name = "numID";
			this.numID.Size = new System.Drawing.Size(70, 20);
			this.numID.TabIndex = 0;
			this.numID.ValueChanged += new EventHandler(this.numID_ValueChanged);
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(3, 39);
			this.lblName.Name = "lblName";
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(85, 35);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(140, 20);
			this.txtName.TabIndex = 1;
			// 
			// XTNameId
			// 
			this.Controls.Add(this.lblID);
			this.Controls.Add(this.numID);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Name = "XTNameId";
			this.Size = new System.Drawing.Size(238, 68);
			((ISupportInitialize)(this.numID)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
