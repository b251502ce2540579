/*
 * Transaction engine subclass that passes construction to CBaseTxnEngine and answers CanTestMacro
 * by asking m_pXfer, but only when it is a CDEPrjXferIrRs232.
 */
namespace telvato
{
    // CDETxnEngineIrRs232
    public class CDETxnEngineIrRs232 : CBaseTxnEngine
    {
        public CDETxnEngineIrRs232(telvato.ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool CanTestMacro()
        {
            CDEPrjXferIrRs232 pXfer = null;
            bool bRet = false;

            // If m_pXfer is null or another transfer type, the as-cast yields null and false is
            // returned.
            pXfer = m_pXfer as CDEPrjXferIrRs232;
            if (pXfer != null)
            {
                bRet = pXfer.CanTestMacro();
            }

            return (bRet);
        }

        public void ReleaseIrRs232Resources()
        {
            // Suppressing first means the finalizer never runs afterwards, even if the release
            // throws.
            System.GC.SuppressFinalize(this);
            ReleaseNativeResources();
        }
    }
}
