/*
 * A user control that shows one named parameter and lets the user edit its integer value with one
 * of three editors: an On/Off radio pair, a numeric up-down, or a drop-down list. Setting
 * ParameterType hides every editor, then shows and brings forward only the one that matches. Value
 * reads and writes through whichever editor the current type selects. Set ParameterType first, and
 * for list types call SetParameterList, before setting Value; otherwise the write goes to the
 * wrong editor or finds no matching item.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using telvato.marshal;
using telvato.ManagedEnums;

namespace BaseUnit
{
	public class BaseParameters : System.Windows.Forms.UserControl
	{
		const string ON_TEXT = "ON";
		const string OFF_TEXT = "OFF";
		private System.Windows.Forms.ImageList iLArrows;
		private System.Windows.Forms.GroupBox grpParamName;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider errProvider;
		private System.Windows.Forms.RadioButton optOn;
		private System.Windows.Forms.RadioButton optOff;
		private System.Windows.Forms.ComboBox cmbParamList;
		protected SelvaRa.XTNumericUpDown udRange;
		private System.Windows.Forms.Panel pnlOnOff;
		private ParameterType m_paramType;

		public BaseParameters()
		{
            InitializeComponent();
			errProvider = new ErrorProvider( this );
		}

		public ParameterType ParameterType
		{
			get
			{
				return m_paramType;
			}
			set
			{
				// The editors are reshown only when the type actually changes. Assigning the
				// current type again leaves visibility as it is.
				if( value != m_paramType )
				{
					m_paramType = value;
					
					HideParamControls();

					switch( m_paramType )
					{
                        // A type with no case here leaves all editors hidden.
                        default:
                            break;
                        case ParameterType.OnOff:
							optOn.Visible		= true;
							optOff.Visible		= true;
							pnlOnOff.Visible	= true;
							pnlOnOff.BringToFront();
							break;
                        case ParameterType.Range:
                        case ParameterType.Number:
							udRange.Visible = true;
							udRange.BringToFront();
							break;
                        case ParameterType.List:
							cmbParamList.Visible = true;
							cmbParamList.BringToFront();
							break;
					}
				}
			}
		}

		private void HideParamControls()
		{
			optOn.Visible			= false;
			optOff.Visible			= false;
			cmbParamList.Visible	= false;
			udRange.Visible			= false;
			pnlOnOff.Visible		= false;
		}

		/// <summary>
		/// The up-down holds decimals, and the getter truncates to int. Set the bounds before
		/// Value, because SetRangeValue drops any value outside them.
		/// </summary>
		public int MinValue
		{
			get
			{
				return (int)udRange.Minimum;
			}
			set
			{
				udRange.Minimum = Convert.ToDecimal( value );
			}
		}

		public int MaxValue
		{
			get
			{
				return (int)udRange.Maximum;
			}
			set
			{
				udRange.Maximum = Convert.ToDecimal( value );
			}
		}

		/// <summary>
		/// On maps to 1. Off, or neither button checked, maps to 0.
		/// </summary>
		private int	GetOnOffValue()
		{
			int val	= 0;

			if( optOn.Checked )
				val	= 1;
		
			return val;
		}

		/// <summary>
		/// Any nonzero value checks On; for example, 5 checks On.
		/// </summary>
		private void SetOnOffValue( int val )
		{
			if( val == 0 )
				optOff.Checked = true;
			else
				optOn.Checked = true;
		}

		private void SetRangeValue( int val )
		{
			// An out-of-bounds value is dropped and the old value kept. For example, with bounds 0
			// to 10, 12 leaves the up-down unchanged.
			if( val >= udRange.Minimum && val <= udRange.Maximum )
				udRange.Value = val;
		}

		private int GetRangeValue()
		{
			return (int)udRange.Value;
		}

		/// <summary>
		/// Selects the first GUIAmpCmdParameter whose Value equals val and skips items of other
		/// types. If nothing matches, the current selection stays.
		/// </summary>
		private void SetListValue( int val )
		{
			foreach( object o in cmbParamList.Items )
			{
				GUIAmpCmdParameter param = o as GUIAmpCmdParameter;

				if( param != null )
				{
					if( param.Value == val )
					{
						cmbParamList.SelectedItem = o;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 when nothing is selected or the item is not a GUIAmpCmdParameter. A caller
		/// cannot tell this apart from an entry whose Value is 0.
		/// </summary>
		private int GetListValue()
		{
			int val = 0;

			if( cmbParamList.SelectedIndex >= 0 )
			{
				GUIAmpCmdParameter param	= cmbParamList.Items[cmbParamList.SelectedIndex] as GUIAmpCmdParameter;

				if( param != null )
					val	= param.Value;
			}
			return val;
		}

		/// <summary>
		/// Range and Number share the up-down. Types without a case read as 0 and ignore writes.
		/// </summary>
		public int Value
		{
			get
			{
				int val	= 0;
				switch( ParameterType )
				{
					case ParameterType.OnOff:
							val	= GetOnOffValue();
							break;
					case ParameterType.Range:
							val	= GetRangeValue();
							break;
					case ParameterType.List:
							val	= GetListValue();
							break;
					case ParameterType.Number:
							val = GetRangeValue();
							break;
				}
				return val;
			}
			set
			{
				switch( ParameterType )
				{
					case ParameterType.OnOff:
						SetOnOffValue( value );
						break;
					case ParameterType.Range:
						SetRangeValue( value );	
						break;
					case ParameterType.List:
						SetListValue( value );
						break;
					case ParameterType.Number:
						SetRangeValue( value );	
						break;
				}
			}
		}
				
		public void SetParameterList( ArrayList list )
		{
			// BeginUpdate and EndUpdate batch the redraw while the items are replaced. Clear also
			// drops the previous selection.
			cmbParamList.BeginUpdate();
			cmbParamList.Items.Clear();
			// ToArray with the object type yields the object[] that AddRange needs.
			cmbParamList.Items.AddRange( (object[])list.ToArray( typeof( object ) ) );
			cmbParamList.EndUpdate();
		}

		public string ParameterName
		{
			get
			{
				return grpParamName.Text;
			}
			set
			{
				grpParamName.Text = value;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				udRange = null;
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseParameters));
			this.iLArrows = new System.Windows.Forms.ImageList(this.components);
			this.grpParamName = new System.Windows.Forms.GroupBox();
			this.udRange = new SelvaRa.XTNumericUpDown();
			this.pnlOnOff = new System.Windows.Forms.Panel();
			this.optOn = new System.Windows.Forms.RadioButton();
			this.optOff = new System.Windows.Forms.RadioButton();
			this.cmbParamList = new System.Windows.Forms.ComboBox();
			this.grpParamName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udRange)).BeginInit();
			this.pnlOnOff.SuspendLayout();
			this.SuspendLayout();
			// 
			// iLArrows
			// 
			this.iLArrows.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iLArrows.ImageSize = new System.Drawing.Size(16, 16);
			this.iLArrows.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("iLArrows.ImageStream"));
			this.iLArrows.TransparentColor = System.Drawing.Color.White;
			// 
			// grpParamName
			// 
			this.grpParamName.Controls.Add(this.pnlOnOff);
			this.grpParamName.Controls.Add(this.udRange);
			this.grpParamName.Controls.Add(this.cmbParamList);
			this.grpParamName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpParamName.Location = new System.Drawing.Point(0, 0);
			this.grpParamName.Name = "grpParamName";
			this.grpParamName.Size = new System.Drawing.Size(136, 72);
			this.grpParamName.TabIndex = 3;
			this.grpParamName.TabStop = false;
			this.grpParamName.Text = "Parameter";
			this.grpParamName.Layout += new System.Windows.Forms.LayoutEventHandler(this.grpParamName_Layout);
			// 
			// udRange
			// 
			this.udRange.Location = new System.Drawing.Point(12, 20);
			this.udRange.Minimum = new System.Decimal(new int[] {
			100,
			0,
			0,
			-2147483648});
			this.udRange.Name = "udRange";
			this.udRange.Size = new System.Drawing.Size(56, 20);
			this.udRange.TabIndex = 15;
			this.udRange.Value = new System.Decimal(new int[] {
			2,
			0,
			0,
			0});
			this.udRange.Wrappable = true;
			// 
			// pnlOnOff
			// 
			this.pnlOnOff.Controls.Add(this.optOn);
			this.pnlOnOff.Controls.Add(this.optOff);
			this.pnlOnOff.Location = new System.Drawing.Point(4, 16);
			this.pnlOnOff.Name = "pnlOnOff";
			this.pnlOnOff.Size = new System.Drawing.Size(128, 48);
			this.pnlOnOff.TabIndex = 16;
			// 
			// optOn
			// 
			this.optOn.Location = new System.Drawing.Point(72, 12);
			this.optOn.Name = "optOn";
			this.optOn.Size = new System.Drawing.Size(48, 28);
			this.optOn.TabIndex = 0;
			this.optOn.Text = "On";
			this.optOn.CheckedChanged += new System.EventHandler(this.optOn_CheckedChanged);
			// 
			// optOff
			// 
			this.optOff.Location = new System.Drawing.Point(8, 12);
			this.optOff.Name = "optOff";
			this.optOff.Size = new System.Drawing.Size(56, 28);
			this.optOff.TabIndex = 1;
			this.optOff.Text = "Off";
			// 
			// cmbParamList
			// 
			this.cmbParamList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbParamList.Location = new System.Drawing.Point(12, 20);
			this.cmbParamList.Name = "cmbParamList";
			this.cmbParamList.Size = new System.Drawing.Size(120, 21);
			this.cmbParamList.TabIndex = 0;
			// 
			// BaseParameters
			// 
			this.Controls.Add(this.grpParamName);
			this.Name = "BaseParameters";
			this.Size = new System.Drawing.Size(136, 72);
			this.grpParamName.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udRange)).EndInit();
			this.pnlOnOff.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Returns true only for a non-empty string made entirely of digits and minus signs; for
		/// example, "-12" gives true, while "" and null give false.
		/// </summary>
		private bool IsNumeric( string txt )
		{
			bool ok = false;
			
			if( txt != null && txt.Length > 0 )
			{

				ok = true;

				for( int t = 0; t < txt.Length; ++t )
				{
					if( !char.IsDigit( txt, t ) && txt.Substring( t, 1 ) != "-" )
					{
						ok = false;
						break;
					}
				}
			}
			
			return ok;
		}

		private void grpParamName_Layout(object sender, LayoutEventArgs e)
		{
			// Runs on every layout of the group box. It centres all children, hidden ones
			// included, so whichever editor is visible stays centred after a resize.
			foreach( Control ctrl in grpParamName.Controls )
				CalveRio.ControlUtilities.CenterControl( ctrl, grpParamName );
		}

		private void optOn_CheckedChanged(object sender, System.EventArgs e)
		{
		}
	}
}
