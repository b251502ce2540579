/*
 * Shows one bank drop-down per source, with items None then Bank 1 to GUIBank.BankCount, so a
 * combo's index is its bank number. BankingState carries these numbers between the combos and
 * GUIOptionsBankTracking: SetBankInfo fills the combos from options, SaveBankInfoState writes them
 * back, and BankTrakingConflicts checks the combos for shared banks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using telvato.BaseOptions;

namespace SelvaRa
{
	/// <summary>
	/// Bank tracking of a keypad: the bank each source selects on it (0 = none). Two sources on
	/// one bank are a conflict.
	/// </summary>
	public class XTBankTrack : UserControl
	{
		/// <summary>
		/// The bank of each source, apart from the control.
		/// </summary>
		public class BankingState
		{
			public static readonly uint FirstSource = 1;
			public static readonly uint LastSource = 8;

			/// <summary>
			/// Sized LastSource + 1 so a source number indexes it directly; slot 0 is unused.
			/// </summary>
			private uint[] m_banks = new uint[LastSource + 1];

			public uint GetBanking(uint source)
			{
				// Sources past the array read as 0, no bank.
				return (source < m_banks.Length) ? m_banks[source] : 0;
			}

			public void SetBanking(uint source, uint bank)
			{
				if (source < m_banks.Length) m_banks[source] = bank;
			}
		}

		private Label[] m_labels;
		/// <summary>
		/// Both arrays are indexed by source minus FirstSource, so Source 1 is element 0.
		/// </summary>
		private ComboBox[] m_banks;
		private bool m_changeConflictingSourcesColor;

		public XTBankTrack()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Whether a conflict check also marks the conflicting sources in red.
		/// </summary>
		public bool ChangeConflictingSourcesColor
		{
			get { return m_changeConflictingSourcesColor; }
			set { m_changeConflictingSourcesColor = value; }
		}

		public BankingState GetBankingInfo()
		{
			BankingState state = new BankingState();
			for (uint source = BankingState.FirstSource; source <= BankingState.LastSource; source++)
			{
				// SelectedIndex -1 (nothing selected) is stored as 0.
				state.SetBanking(source, (uint)Math.Max(0, GetCombo(source).SelectedIndex));
			}
			return state;
		}

		/// <summary>
		/// A null state shows every source without a bank.
		/// </summary>
		public void SetBankingInfo(BankingState state)
		{
			for (uint source = BankingState.FirstSource; source <= BankingState.LastSource; source++)
			{
				uint bank = (state != null) ? state.GetBanking(source) : 0;
				ComboBox cmb = GetCombo(source);
				// A bank beyond the list falls back to None (index 0).
				cmb.SelectedIndex = (bank < cmb.Items.Count) ? (int)bank : 0;
				// Clears any red left by an earlier conflict check.
				cmb.BackColor = SystemColors.Window;
			}
		}

		public void SetBankInfo(GUIOptionsBankTracking options)
		{
			BankingState state = new BankingState();
			if (options != null)
			{
				for (uint source = BankingState.FirstSource; source <= BankingState.LastSource; source++)
				{
					GUIBank bank = options.GetBankBySource(source);
					// The bank is stored under its own SourceLevel, not the loop's source.
					if (bank != null) state.SetBanking(bank.SourceLevel, bank.Bank);
				}
			}
			SetBankingInfo(state);
		}

		public void SaveBankInfoState(GUIOptionsBankTracking options)
		{
			if (options != null)
			{
				BankingState state = GetBankingInfo();
				for (uint source = BankingState.FirstSource; source <= BankingState.LastSource; source++)
				{
					// One entry is added for every source, including those with bank 0.
					options.AddBankTracking(new GUIBank(source, state.GetBanking(source)));
				}
			}
		}

		/// <summary>
		/// True when two sources share a bank; the user is told which.
		/// </summary>
		public bool BankTrakingConflicts()
		{
			string conflicts = string.Empty;
			for (uint source = BankingState.FirstSource; source <= BankingState.LastSource; source++)
			{
				ComboBox cmb = GetCombo(source);
				bool conflict = false;
				for (uint other = BankingState.FirstSource; other <= BankingState.LastSource; other++)
				{
					// Index 0 is None, so sources without a bank never conflict. Example: Sources
					// 2 and 5 both on Bank 3 are each flagged, and the message lists Source 2,
					// Source 5.
					if (other != source && cmb.SelectedIndex > 0 && GetCombo(other).SelectedIndex == cmb.SelectedIndex)
					{
						conflict = true;
					}
				}
				if (conflict)
				{
					conflicts += (conflicts.Length > 0 ? ", " : string.Empty) + m_labels[source - BankingState.FirstSource].Text;
				}
				if (m_changeConflictingSourcesColor)
				{
					// With the flag off, colours are left as they were.
					cmb.BackColor = conflict ? Color.Red : SystemColors.Window;
				}
			}
			if (conflicts.Length > 0)
			{
				MessageBox.Show("These sources use the same bank: " + conflicts + ".", "Bank Tracking", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return conflicts.Length > 0;
		}

		private ComboBox GetCombo(uint source)
		{
			return m_banks[source - BankingState.FirstSource];
		}

		private void InitializeComponent()
		{
			int count = (int)(BankingState.LastSource - BankingState.FirstSource + 1);
			int rows = (count + 1) / 2;
			m_labels = new Label[count];
			m_banks = new ComboBox[count];
			this.SuspendLayout();
			for (int i = 0; i < count; i++)
			{
				int left = (i / rows) * 152;
				int top = (i % rows) * 30 + 6;
				Label lbl = new Label();
				lbl.AutoSize = true;
				lbl.Location = new Point(left + 3, top + 4);
				lbl.Text = "Source " + (BankingState.FirstSource + i);
				ComboBox cmb = new ComboBox();
				cmb.DropDownStyle = ComboBoxStyle.DropDownList;
				cmb.Location = new Point(left + 62, top);
				cmb.Size = new Size(80, 21);
				cmb.TabIndex = i;
				cmb.Items.Add("None");
				for (uint bank = 1; bank <= GUIBank.BankCount; bank++)
				{
					cmb.Items.Add("Bank " + bank);
				}
				cmb.SelectedIndex = 0;
				m_labels[i] = lbl;
				m_banks[i] = cmb;
				this.Controls.Add(lbl);
				this.Controls.Add(cmb);
			}
			this.Name = "XTBankTrack";
			this.Size = new Size(304, 136);
			this.ResumeLayout(false);
		}
	}
}
