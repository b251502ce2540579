namespace telvato
{
    // CDETxnEngineMrc88
    public class CDETxnEngineMrc88 : CDETxnEngineMrc
    {
        public CDETxnEngineMrc88(telvato.ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe bool AddCommand(telvato.marshal.GUIBase item, uint tier, telvato.marshal.GUICommand command)
        {
            telvato.marshal.GUICommandAmp pCmd = null;
            bool bRet = false;


            // The base add runs first. Preset navigation happens only if it succeeded.
            bRet = base.AddCommand(item, tier, command);
            if (bRet && command != null && command.Type == telvato.ManagedEnums.CommandDataType.CMD_DATA_AMPLIFIER)
            {
                pCmd = command as telvato.marshal.GUICommandAmp;
                
                // If the represented command is a LINK_ZONE or UNLINK_ZONE command, lets navigate to the Preset page.
                if (pCmd != null && CDETxnEngineMrc.IsZoneConfigurationCommand((uint)pCmd.AmplifierCommand) &&
                    base.GetTxnManager() != null)
                {
                    // An item that isn't a GUIGTL is passed on as null.
                    base.NavigateToPreset(item as telvato.marshal.GUIGTL, tier);
                }
            }

            return (bRet);
        }

        public override uint GetMinZoneSupportedForAmpCmds()
        {
            uint uiRet = 1;     // MRC88/TC100MR only supports Zones 1 and up.  It has no AllZone, ever.

            return (uiRet);
        }

        public override unsafe uint GetMaxZoneSupportedForAmpCmds()
        {
            // This stays 0 without a transaction manager, which is below the minimum zone of 1.
            uint uiRet = 0;

            if (base.GetTxnManager() != null)
            {
                // "quarter setting" is all 4 zones of one quad.  So if the front quad is a quarter set, we cannot deal at
                // the zone level for the MCC-6 or MRC88 TXN managers.
                if (CDETxnManagerMrc.IsQuarterSetting(((CDETxnManagerMrc*)base.GetTxnManager())))
                {
                    // A quarter set caps the range at the lowest device zone instead of the
                    // highest.
                    uiRet = CDETxnManagerMrc.GetMinZoneDevice(((CDETxnManagerMrc*)base.GetTxnManager()));  // e.g. Zone 1 or 5.
                }
                else
                {
                    uiRet = CDETxnManagerMrc.GetMaxZoneDevice(((CDETxnManagerMrc*)base.GetTxnManager()));   // e.g. Zone 6 or 3.
                }
            }

            return (uiRet);
        }

        /// <summary>
        /// This is true only for amplifier zone configuration commands, which reuse the zone field.
        /// Every other command, including null, gives false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool DoesCommandNeedZoneInfo(telvato.marshal.GUICommand cmd)
        {
            telvato.marshal.GUICommandAmp pCmd = null;
            bool bRet = false;

            if (cmd != null && cmd.Type == telvato.ManagedEnums.CommandDataType.CMD_DATA_AMPLIFIER)
            {
                pCmd = cmd as telvato.marshal.GUICommandAmp;
                if (pCmd != null)
                {
                    // This command is using the zone info in the AMP_CMD_CMD_PARM field for its own
                    // purposes.  Need to check for the "Linked" state when this is used in a macro.
                    if (CDETxnEngineMrc.IsZoneConfigurationCommand((uint)pCmd.AmplifierCommand))
                    {
                        bRet = true;
                    }
                }
            }

            return (bRet);
        }

        protected override string GetMacroCmdDisplayName(telvato.marshal.GUICommand cmd)
        {
            // The route string follows the base name directly, with no separator added here.
            System.Text.StringBuilder strRet = null;

            strRet = new System.Text.StringBuilder();
            strRet.Append(base.GetMacroCmdDisplayName(cmd));

            strRet.Append(base.GetMacroCmdRouteString(cmd));

            return (strRet.ToString());
        }

        /// <summary>
        /// Finalization is suppressed first, so the base cleanup runs here only once.
        /// </summary>
        public void ReleaseMrc88Resources()
        {
            System.GC.SuppressFinalize(this);
            ReleaseNativeResources();
        }
    }
}
