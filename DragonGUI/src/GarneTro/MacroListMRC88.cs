/*
 * A macro list control that adds three routing entries to the base class's context menu for the
 * selected macro command: IR in zone, source output and RS232 output port. The designer code
 * builds the menu items and their drop-down combos, and the Load handler appends them to the base
 * menu and fills the combos. Changing any combo goes through one handler to ChangeRouterPort,
 * while clicking a port item writes the system port straight onto the command's router.
 * UpdateMacroMenu enables or shows each entry according to the selected command's type. The zone
 * list is rebuilt whenever the MRC88 engine raises ZoneCountChanged; the handler is attached in
 * InitializeTxnEngine and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseUnit;
using telvato;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;


namespace GarneTro
{
	/// <summary>
	/// Extends the base macro list with routing menus and reuses its image list, list view, context
	/// menu and transaction engine.
	/// </summary>
	public class MacroListMRC88 : ZenroRa.MacroListMrc44
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem tsIRInZone;
		private System.Windows.Forms.ToolStripMenuItem tsRS232ComPort;
		private System.Windows.Forms.ToolStripMenuItem tsRS232ExpPort;
		/// <summary>
		/// Each combo sits inside the drop-down of the menu item declared with it, so the item's
		/// Enabled and the combo's Visible are set as a pair.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox tsIRInZoneCombo;
		private System.Windows.Forms.ToolStripMenuItem tsSourceOutput;
		private System.Windows.Forms.ToolStripComboBox tsSourceCombo;
		private System.Windows.Forms.ToolStripComboBox tsRS232ComCombo;
		private System.Windows.Forms.ToolStripComboBox tsRS232ExpCombo;
		private System.Windows.Forms.ToolStripMenuItem tsRS232Output;

		#region Constructor/Destructors

		/// <summary>
		/// Only builds the controls; they join the context menu and get their entries at Load.
		/// </summary>
		public MacroListMRC88()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Unsubscribe so the engine's ZoneCountChanged no longer holds this control alive
				// or calls into it after disposal.
				if (TxnEngineMRC88 != null)
				{
					TxnEngineMRC88.ZoneCountChanged -= TxnEngineMRC88_ZoneCountChanged;
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// All four combos share one SelectedIndexChanged handler, and both port items share one
		/// Click handler, so those handlers tell the controls apart by sender. The DropDownList
		/// style limits each combo to its listed entries.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroListMRC88));
			this.tsIRInZone = new System.Windows.Forms.ToolStripMenuItem();
			this.tsIRInZoneCombo = new System.Windows.Forms.ToolStripComboBox();
			this.tsSourceOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSourceCombo = new System.Windows.Forms.ToolStripComboBox();
			this.tsRS232Output = new System.Windows.Forms.ToolStripMenuItem();
			this.tsRS232ComPort = new System.Windows.Forms.ToolStripMenuItem();
			this.tsRS232ComCombo = new System.Windows.Forms.ToolStripComboBox();
			this.tsRS232ExpPort = new System.Windows.Forms.ToolStripMenuItem();
			this.tsRS232ExpCombo = new System.Windows.Forms.ToolStripComboBox();
			this.SuspendLayout();
			// 
			// ilMacro
			// 
			this.ilMacro.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMacro.ImageStream")));
			this.ilMacro.Images.SetKeyName(0, "");
			this.ilMacro.Images.SetKeyName(1, "");
			this.ilMacro.Images.SetKeyName(2, "");
			this.ilMacro.Images.SetKeyName(3, "");
			this.ilMacro.Images.SetKeyName(4, "");
			this.ilMacro.Images.SetKeyName(5, "");
			// 
			// tsIRInZone
			// 
			this.tsIRInZone.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsIRInZoneCombo });
			this.tsIRInZone.Name = "tsIRInZone";
			this.tsIRInZone.Size = new System.Drawing.Size(155, 22);
			this.tsIRInZone.Text = "IR In Zone";
			// 
			// tsIRInZoneCombo
			// 
			this.tsIRInZoneCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsIRInZoneCombo.Name = "tsIRInZoneCombo";
			this.tsIRInZoneCombo.Size = new System.Drawing.Size(152, 21);
			this.tsIRInZoneCombo.SelectedIndexChanged += new System.EventHandler(this.tsOutputCombo_SelectedIndexChanged);
			// 
			// tsSourceOutput
			// 
			this.tsSourceOutput.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsSourceCombo });
			this.tsSourceOutput.Name = "tsSourceOutput";
			this.tsSourceOutput.Size = new System.Drawing.Size(155, 22);
			this.tsSourceOutput.Text = "Source Output";
			// 
			// tsSourceCombo
			// 
			this.tsSourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsSourceCombo.Name = "tsSourceCombo";
			this.tsSourceCombo.Size = new System.Drawing.Size(121, 21);
			this.tsSourceCombo.SelectedIndexChanged += new System.EventHandler(this.tsOutputCombo_SelectedIndexChanged);
			// 
			// tsRS232Output
			// 
			this.tsRS232Output.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsRS232ComPort, this.tsRS232ExpPort });
			this.tsRS232Output.Name = "tsRS232Output";
			this.tsRS232Output.Size = new System.Drawing.Size(155, 22);
			this.tsRS232Output.Text = "RS232 Output";
			// 
			// tsRS232ComPort
			// 
			this.tsRS232ComPort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsRS232ComCombo });
			this.tsRS232ComPort.Name = "tsRS232ComPort";
			this.tsRS232ComPort.Size = new System.Drawing.Size(156, 22);
			this.tsRS232ComPort.Text = "Com Port";
			this.tsRS232ComPort.Click += new System.EventHandler(this.tsRS232Port_Click);
			// 
			// tsRS232ComCombo
			// 
			this.tsRS232ComCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsRS232ComCombo.Name = "tsRS232ComCombo";
			this.tsRS232ComCombo.Size = new System.Drawing.Size(121, 21);
			this.tsRS232ComCombo.SelectedIndexChanged += new System.EventHandler(this.tsOutputCombo_SelectedIndexChanged);
			// 
			// tsRS232ExpPort
			// 
			this.tsRS232ExpPort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsRS232ExpCombo });
			this.tsRS232ExpPort.Name = "tsRS232ExpPort";
			this.tsRS232ExpPort.Size = new System.Drawing.Size(156, 22);
			this.tsRS232ExpPort.Text = "Expanded Port";
			this.tsRS232ExpPort.Click += new System.EventHandler(this.tsRS232Port_Click);
			// 
			// tsRS232ExpCombo
			// 
			this.tsRS232ExpCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsRS232ExpCombo.Name = "tsRS232ExpCombo";
			this.tsRS232ExpCombo.Size = new System.Drawing.Size(121, 21);
			this.tsRS232ExpCombo.SelectedIndexChanged += new System.EventHandler(this.tsOutputCombo_SelectedIndexChanged);
			// 
			// MacroListMRC88
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MacroListMRC88";
			this.Size = new System.Drawing.Size(184, 204);
			this.Load += new System.EventHandler(this.MacroListMRC88_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Common Properties

		/// <summary>
		/// Null when the engine is not a CDETxnEngineMrc88; every caller here must allow for that.
		/// </summary>
		protected CDETxnEngineMrc88 TxnEngineMRC88 { get { return TxnEngine as CDETxnEngineMrc88; } }

		#endregion

		#region Common Events

		protected override void InitializeTxnEngine()
		{
			base.InitializeTxnEngine();
			if (TxnEngineMRC88 != null)
			{
				// Subscribed here rather than in the constructor because the engine is only
				// available once the base has set it up.
				TxnEngineMRC88.ZoneCountChanged += TxnEngineMRC88_ZoneCountChanged;
			}
		}

		/// <summary>
		/// Only the zone combo is rebuilt; the source and RS232 combos do not depend on the zone
		/// count.
		/// </summary>
		private void TxnEngineMRC88_ZoneCountChanged()
		{
			// Rebuild the zone list so zones 9 to 16 appear or disappear with the current zone
			// count.
			this.InitializeIRInZone(this.tsIRInZoneCombo);
		}

		#endregion

		#region Common Methods

		/// <summary>
		/// The list is fixed at nine entries: Current Source at index 0, then Sources 1 to 8 at
		/// indexes 1 to 8, so an entry's index equals its source number.
		/// </summary>
		private void InitializeSourceOutput(ToolStripComboBox source)
		{
			if (source != null)
			{
				source.Items.Clear();

				source.Items.Add(new CmdRoutingOutputItems("Current Source", CmdRoutingOutputType.CRO_CURRENT_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 1", 1, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 2", 2, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 3", 3, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 4", 4, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 5", 5, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 6", 6, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 7", 7, CmdRoutingOutputType.CRO_SOURCE));
				source.Items.Add(new CmdRoutingOutputItems("Source 8", 8, CmdRoutingOutputType.CRO_SOURCE));

				// After Clear the index is -1, so selecting 0 raises SelectedIndexChanged and
				// routes the selected command to the current source.
				source.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The entry's index equals its zone number, with Current Zone at 0, so a kept index still
		/// names the same zone after the list is rebuilt.
		/// </summary>
		private void InitializeIRInZone(ToolStripComboBox zone)
		{
			if (zone != null)
			{
				// Store the prior index so it can be restored
				int priorIndex = 0;
				// Index 0 and -1 (nothing selected) both fall back to "Current Zone".
				if (zone.SelectedIndex > 0)
				{
					priorIndex = zone.SelectedIndex;
				}

				zone.Items.Clear();

				zone.Items.Add(new CmdRoutingOutputItems("Current Zone", CmdRoutingOutputType.CRO_CURRENT_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 1", 1, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 2", 2, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 3", 3, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 4", 4, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 5", 5, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 6", 6, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 7", 7, CmdRoutingOutputType.CRO_ZONE));
				zone.Items.Add(new CmdRoutingOutputItems("Zone 8", 8, CmdRoutingOutputType.CRO_ZONE));
				// Zones 9 to 16 are listed only when the engine reports more than 8 zones, so the
				// list holds either 9 or 17 entries.
				if ((TxnEngineMRC88 != null) && (TxnEngineMRC88.ZoneCount > 8))
				{
					zone.Items.Add(new CmdRoutingOutputItems("Zone 9", 9, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 10", 10, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 11", 11, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 12", 12, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 13", 13, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 14", 14, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 15", 15, CmdRoutingOutputType.CRO_ZONE));
					zone.Items.Add(new CmdRoutingOutputItems("Zone 16", 16, CmdRoutingOutputType.CRO_ZONE));
				}

				// Special case for index out of bounds
				if (priorIndex >= zone.Items.Count)
				{
					// For example, with Zone 12 selected at index 12 and the zone count dropping
					// to 8, the list shrinks to 9 entries, 12 is not below 9, and Current Zone is
					// selected.
					priorIndex = 0;
				}

				// Setting the index raises SelectedIndexChanged, which reroutes the selected
				// command.
				zone.SelectedIndex = priorIndex;
			}
		}

		private void tsOutputCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The second argument is false only for the expanded-port combo; the zone, source and
			// com-port combos all pass true.
			this.ChangeRouterPort(sender, sender != this.tsRS232ExpCombo);
		}

		/// <summary>
		/// Does nothing when no command is selected or the command has no data.
		/// </summary>
		private void tsRS232Port_Click(object sender, EventArgs e)
		{
			GUIMacroCommand gmc = GetSelectedCommand();
			if (gmc != null)
			{
				if (gmc.Command != null)
				{
					// A command gets its router when it is first routed.
					gmc.Command.Router = gmc.Command.Router ?? new GUICommandRouter();
					if (gmc.Command.Router != null)
					{
						// Without a selected list row the port is left unchanged, though a new
						// router may already have been attached above.
						if (lvMacro.SelectedItems.Count > 0)
						{
							// Expanded port maps to system port 1, com port to 0.
							uint port = (sender == this.tsRS232ExpPort) ? 1u : 0u;
							gmc.Command.Router.SystemPort = port;

							// The display name is refreshed before the list text is copied from
							// gmc.ToString().
							TxnEngine.UpdateMacroCmdDisplayName(gmc);

							// Only the first selected row's text is updated.
							lvMacro.SelectedItems[0].Text = gmc.ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// The combos are filled only after the items are in the menu. Filling them selects
		/// entries, which raises SelectedIndexChanged and so calls ChangeRouterPort for the
		/// selected command.
		/// </summary>
		private void MacroListMRC88_Load(object sender, EventArgs e)
		{
			// The items are added at Load, not in InitializeComponent, so they join the base
			// class's context menu after it is built.
			this.ctxMenuMacro.Items.AddRange(new ToolStripItem[] { this.tsIRInZone, this.tsSourceOutput, this.tsRS232Output });

			this.InitializeIRInZone(this.tsIRInZoneCombo);
			this.InitializeSourceOutput(this.tsSourceCombo);
			// Both RS232 combos are passed together so one call fills the com-port and
			// expanded-port lists.
			this.InitializeRS232Output(this.tsRS232ComCombo, this.tsRS232ExpCombo);
		}

		/// <summary>
		/// Sets Enabled on each routing menu item and Visible on its combo. A command type not
		/// named in the switch leaves every entry as the previous update set it.
		/// </summary>
		protected override void UpdateMacroMenu()
		{
			GUIMacroCommand gmc = GetSelectedCommand();
			if (gmc != null && gmc.Command != null)
			{
				// Options are null when the engine is not an MRC88 engine.
				GUIOptionsMrc88 options = (TxnEngineMRC88 != null) ? TxnEngineMRC88.GUIOptions as GUIOptionsMrc88 : null;
				GUIRs232OptionsMrc88 rs232Options = null;
				if (options != null)
				{
					rs232Options = options.Rs232Options;
				}

				switch (gmc.Command.Type)
				{
					// These seven command types get source and zone routing but never RS232 port
					// routing.
					case CommandDataType.CDT_COMMAND:
					case CommandDataType.CDT_COMMAND_VOLUME:
					case CommandDataType.CDT_GSIR:
					case CommandDataType.CDT_REVIEW_MAIN:
					case CommandDataType.CDT_NAKAMICHI:
					case CommandDataType.CDT_EELP:
					case CommandDataType.CDT_MSP:
						this.tsRS232Output.Enabled = false;
						this.tsRS232ComPort.Visible = false;
						this.tsRS232ComCombo.Visible = false;
						this.tsRS232ExpPort.Visible = false;
						this.tsRS232ExpCombo.Visible = false;

						// Default commands keep their routing; source and zone choices apply only
						// to non-default commands.
						this.tsSourceOutput.Enabled = !gmc.Command.Default;
						this.tsSourceCombo.Visible = !gmc.Command.Default;
						this.tsIRInZone.Enabled = !gmc.Command.Default;
						this.tsIRInZoneCombo.Visible = !gmc.Command.Default;
						break;

					// RS232 codes never get source routing or RS232 port routing.
					case CommandDataType.CDT_RS232_CODE:
						this.tsRS232Output.Enabled = false;
						this.tsRS232ComPort.Visible = false;
						this.tsRS232ComCombo.Visible = false;
						this.tsRS232ExpPort.Visible = false;
						this.tsRS232ExpCombo.Visible = false;

						this.tsSourceOutput.Enabled = false;
						this.tsSourceCombo.Visible = false;
						// RS232 codes offer zone routing only when the engine says the command
						// carries zone information.
						if ((this.TxnEngineMRC88 != null) && this.TxnEngineMRC88.DoesCommandNeedZoneInfo(gmc.Command))
						{
							this.tsIRInZone.Enabled = !gmc.Command.Default;
							this.tsIRInZoneCombo.Visible = !gmc.Command.Default;
						}
						else
						{
							this.tsIRInZone.Enabled = false;
							this.tsIRInZoneCombo.Visible = false;
						}
						break;

					// User RS232 commands get only port routing; source and zone entries are
					// always disabled.
					case CommandDataType.CDT_USER_RS232:
						this.tsRS232Output.Enabled = true;
						this.tsRS232ComPort.Visible = true;
						this.tsRS232ExpPort.Visible = true;
						// Without MRC88 RS232 options, combo visibility keeps whatever the last
						// update left.
						if (rs232Options != null)
						{
							// Disable ROUTING if the option is not enabled
							bool prim = rs232Options.IsRouterEnabled(GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT);
							bool sec = rs232Options.IsRouterEnabled(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT);
							// Each combo shows only when its system port's router is enabled; for
							// example, primary enabled and secondary disabled shows only the
							// com-port combo.
							this.tsRS232ComCombo.Visible = prim;
							this.tsRS232ExpCombo.Visible = sec;
						}

						this.tsSourceOutput.Enabled = false;
						this.tsSourceCombo.Visible = false;
						this.tsIRInZone.Enabled = false;
						this.tsIRInZoneCombo.Visible = false;

						break;
				}
			}
			else
			{
				// With no command selected, or a command without data, every routing entry is
				// disabled and hidden.
				this.tsRS232Output.Enabled = false;
				this.tsRS232ComPort.Visible = false;
				this.tsRS232ExpPort.Visible = false;
				this.tsRS232ComCombo.Visible = false;
				this.tsRS232ExpCombo.Visible = false;

				this.tsSourceOutput.Enabled = false;
				this.tsSourceCombo.Visible = false;
				this.tsIRInZone.Enabled = false;
				this.tsIRInZoneCombo.Visible = false;
			}
			// The base update runs last, after this class has set its own items.
			base.UpdateMacroMenu();
		}

		#endregion
	}
}
