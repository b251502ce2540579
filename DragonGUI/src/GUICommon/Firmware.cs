/*
 * Walks the user through loading a firmware file onto a connected unit. UploadFirmware sorts the
 * unit type into an MRC, touchscreen or RF2IR path. Each path asks for a .fdl file through
 * GetFirmwareFileName, gets a transfer object from the engine, and passes that object, the file
 * path and its matching upload method as a delegate to ShowXferForm, which runs the progress form
 * modally. MRC units also choose between warm and cold upgrades, and the cold path readies the
 * unit and shows power-cycle steps first. The engine must be set through ClientEngine beforehand,
 * because each path that gets a file name calls it.
 */
using System;
using System.Windows.Forms;
using telvato.ManagedEnums;


using CalveRio;

namespace GUICommon
{
	public class Firmware 
	{
		/// <summary>
		/// Engine that supplies transfer objects and the application directory. It stays null until
		/// ClientEngine is assigned.
		/// </summary>
		private telvato.CDEGlobalEngine m_engine;

		public Firmware() 
		{
		}		
		
		#region Accessors


		/// <summary>
		/// Write-only, so the engine given here is what every upload path uses.
		/// </summary>
		public telvato.CDEGlobalEngine ClientEngine
		{
			set { m_engine = value; }
		}
		#endregion

		#region Firmware Upload Functions

		/// <summary>
		/// Upload Firmware using defualt "warm" method
		/// </summary>
		public void UploadFirmware(BaseUnitType eBaseUnit)
		{
			UploadFirmware(eBaseUnit, FirmwareType.evWarm);
		}


		/// <summary>
		/// Upload Firmware.
		/// </summary>
		public void UploadFirmware(BaseUnitType eBaseUnit, FirmwareType eFirmware)
		{
			// Unit types not listed below fall to the default case and nothing happens. The
			// firmware type is passed on only for MRC-family units; touchscreen and RF2IR units
			// always use their warm upload.
			switch (eBaseUnit)
			{
				case BaseUnitType.evMRC44:
				case BaseUnitType.evMRC88:
				case BaseUnitType.evIRD:
				case BaseUnitType.evMRC88m:
				case BaseUnitType.evMRC88mBridge:
					UploadMRCFirmware(eBaseUnit, eFirmware);
					break;

				case BaseUnitType.evLCD_4:
				case BaseUnitType.evLCD_7:
				case BaseUnitType.evLCD_7i:
				case BaseUnitType.evLCD_9:
				case BaseUnitType.evLCD_10i:
				case BaseUnitType.evLCD_19:
				case BaseUnitType.evLCD_22:
				case BaseUnitType.evLCD_22i:
				case BaseUnitType.evXTR:
					UploadFirmwareTouchscreen(eBaseUnit);
					break;

				case BaseUnitType.evRF2IR:
				case BaseUnitType.evRF2IR2WAY:
					UploadFirmwareRFIr(eBaseUnit);
					break;

				default:
					break;
			}
		}


		private void UploadMRCFirmware(BaseUnitType eBaseUnit, FirmwareType eFirmware)
		{			
			// A FirmwareType outside evCold and evWarm does nothing.
			switch (eFirmware)
			{
				case FirmwareType.evCold:
					UploadMrcColdFirmware(eBaseUnit);
					break;
				case FirmwareType.evWarm:
					UploadMrcWarmFirmware(eBaseUnit);
					break;
				default:
					break;
			}
		}

		private void UploadFirmwareRFIr(BaseUnitType eBaseUnit)
		{
			string strFilename = GetFirmwareFileName(eBaseUnit);

			if ((strFilename != null) && (strFilename.Length > 0))
			{ 
				// The prompt is shown after the file is chosen but before the transfer object is
				// fetched, so the transfer only starts once the user clicks OK.
				MessageBox.Show("Turn the RF2IR device off and then back on.\n\nYou must click OK within 10 seconds of powering up the RF2IR.",
				"RF2IR Firmware Download", MessageBoxButtons.OK, MessageBoxIcon.Information);

				// The as-cast gives null if the engine's object for this unit is not a
				// CDEPrjXferMrc, and the upload is then skipped without any message.
				telvato.CDEPrjXferMrc oRF2IR = m_engine.TransferObject(eBaseUnit) as telvato.CDEPrjXferMrc;

				if (oRF2IR != null)
				{
					FrmCommProgress.TransferDelegate DelUpload = new FrmCommProgress.TransferDelegate(oRF2IR.UploadWarmFirmware);
					ShowXferForm(oRF2IR, strFilename, DelUpload);
				}
			}
		}

		private void UploadFirmwareTouchscreen(BaseUnitType baseUnit)
		{
			// Get User Files
			string strFilename = GetFirmwareFileName(baseUnit);

			if ((strFilename != null) && (strFilename.Length > 0))
			{
				// The wait cursor covers both fetching the transfer object and the modal progress
				// form, and it is released when the form closes.
				using(new WaitCursor())
				{
					telvato.CDEPrjXferSP4 oTouchscreen = m_engine.TransferObject(baseUnit) as telvato.CDEPrjXferSP4;
						
					if (oTouchscreen != null)
					{
						FrmCommProgress.TransferDelegate DelUpload = new FrmCommProgress.TransferDelegate(oTouchscreen.UploadWarmFirmware);
						ShowXferForm(oTouchscreen, strFilename, DelUpload);
					}
				}
			}
		}

		/// <summary>
		/// Builds &lt;AppDirectory&gt;\Firmware\&lt;unit folder&gt;. For example, evMRC88m and
		/// evMRC88mBridge both resolve to Firmware\MRC88m.
		/// </summary>
		private string GetFirmwareDirectoryName(BaseUnitType eBaseUnitType)
		{
			string strDirectory = string.Empty;

			switch (eBaseUnitType)
			{
				case BaseUnitType.evMRC44:
					{ strDirectory = "MRC44";  break; }

				case BaseUnitType.evMRC88:
					{ strDirectory = "MRC88";  break; }

				case BaseUnitType.evMRC88mBridge:
				case BaseUnitType.evMRC88m:
					{ strDirectory = "MRC88m";  break; }

				case BaseUnitType.evLCD_4:
				case BaseUnitType.evLCD_7:
				case BaseUnitType.evLCD_7i:
				case BaseUnitType.evLCD_9:
				case BaseUnitType.evLCD_10i:
				case BaseUnitType.evLCD_19:
				case BaseUnitType.evLCD_22:
				case BaseUnitType.evLCD_22i:
					{ strDirectory = "SPLCD";  break; }

				case BaseUnitType.evXTR:
					{ strDirectory = "XTR39"; break; }

				case BaseUnitType.evRF2IR:
					{ strDirectory = "RF2IR"; break; }

				case BaseUnitType.evRF2IR2WAY:
					{ strDirectory = "RF2IR2W"; break; }

				default:
					break;
			}

			// An unmatched unit type leaves the folder name empty, so the path is the Firmware
			// folder itself and the dialog opens in the shared firmware root.
			return System.IO.Path.Combine(System.IO.Path.Combine(m_engine.GUIAppDirectories.AppDirectory, "Firmware"), strDirectory);
		}

		/// <summary>
		/// Returns an empty string if the user cancels, which is why every caller checks the length
		/// before uploading.
		/// </summary>
		string GetFirmwareFileName(BaseUnitType eBaseUnit)
		{
			string strFilename = string.Empty;
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.DefaultExt = ".fdl";
			dlg.Filter = "Firmware files (*.fdl)|*.fdl";
			dlg.RestoreDirectory = false;

			// With no engine, the dialog opens without an initial folder instead of failing here.
			if (m_engine != null)
			{
				string strDirectory = GetFirmwareDirectoryName(eBaseUnit);

				// Creates folder if missing
				try
				{ System.IO.Directory.CreateDirectory(strDirectory); }
				catch (System.Exception)
				{ 
				}

				dlg.InitialDirectory = strDirectory;
			}

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				strFilename = dlg.FileName;
			}

			dlg.Dispose();

			return strFilename;
		}


		/// <summary>
		/// Order matters: the unit is prepared for a cold upgrade, then the user is told to
		/// power-cycle it while holding the reset switch, and only after OK is the cold upload
		/// started.
		/// </summary>
		private void UploadMrcColdFirmware(BaseUnitType eBaseUnit)
		{
			string strFilename = GetFirmwareFileName(eBaseUnit);

			if ((strFilename != null) && (strFilename.Length > 0))
			{ 
				telvato.CDEPrjXferMrc44 oAplUnit = m_engine.TransferObject(eBaseUnit) as telvato.CDEPrjXferMrc44;

				if (oAplUnit != null)
				{
					oAplUnit.PrepareForColdFirmwareUpgrade();

					string strMessage = "1.  Power Off Unit.\n\n";

					// Only the location of the reset switch changes. For example, evMRC88 gives
					// "the back of unit", while evMRC44 or evIRD gives "the front panel".
					switch (eBaseUnit)
					{
						case BaseUnitType.evMRC44:
						case BaseUnitType.evIRD:
							{
								strMessage +=
								"2.  Press the LEVEL RESET SWITCH located on\n" +
								"the front panel.\n\n";
								break;
							}

						case BaseUnitType.evMRC88:
						case BaseUnitType.evMRC88m:
						case BaseUnitType.evMRC88mBridge:
							{
								strMessage +=
								"2.  Press the LEVEL RESET SWITCH located on\n" +
								"the back of unit.\n\n";
								break;
							}

						default:
							strMessage +=
							"2.  Press the LEVEL RESET SWITCH.\n\n";
							break;
					}

					strMessage +=  
						"3.  Keep SWITCH pressed while\n" +
						"turning the Unit back on.\n\n" +
						"4.  Click Ok when ready.";

					MessageBox.Show(strMessage, "Firmware Download");

					FrmCommProgress.TransferDelegate DelUpload = new FrmCommProgress.TransferDelegate(oAplUnit.UploadColdFirmware);
					ShowXferForm(oAplUnit, strFilename, DelUpload);
				}
			}
		}


		private void UploadMrcWarmFirmware(BaseUnitType eBaseUnit)
		{
			string strFilename = GetFirmwareFileName(eBaseUnit);

			if ((strFilename != null) && (strFilename.Length > 0))
			{ 
				telvato.CDEPrjXferMrc44 oAplUnit = m_engine.TransferObject(eBaseUnit) as telvato.CDEPrjXferMrc44;

				if (oAplUnit != null)
				{
					FrmCommProgress.TransferDelegate DelUpload = new FrmCommProgress.TransferDelegate(oAplUnit.UploadWarmFirmware);
					ShowXferForm(oAplUnit, strFilename, DelUpload);
				}
			}
		}
		#endregion

		/// <summary>
		/// Blocks until the progress form closes, then disposes it, so each upload runs to
		/// completion before control returns to the caller.
		/// </summary>
		public void ShowXferForm(telvato.CDEPrjXferBase xfer, string filename, FrmCommProgress.TransferDelegate callback)
		{
			FrmCommProgress oForm = new FrmCommProgress(xfer, filename, callback);
			oForm.TopLevel = true;
			oForm.ShowDialog();
			oForm.Dispose();
		}



		#region Enumerations
		/// <summary>
		/// evCold takes the implicit value 1.
		/// </summary>
		public enum FirmwareType
		{
			evWarm = 0,
			evCold
		}

		#endregion
	}
}
