/*
 * Engine subclass that gives the RS232 transaction manager only to items whose exact runtime type
 * is GUIRs232; any other item, or null, gets a null pointer.
 */
namespace telvato
{
    // CDETxnEngineRs232Ir
    public class CDETxnEngineRs232Ir : CDETxnEngine
    {
        public CDETxnEngineRs232Ir(telvato.ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
        }

        unsafe protected override CDETxnManagerBase* GetTxnManager(telvato.marshal.GUIBase item)
        {
            CDETxnManagerBase* pTxnMgr = (CDETxnManagerBase*)0;

            // Exact type comparison, unlike "is", also rejects subclasses of GUIRs232.
            if (item != null &&
                item.GetType() == typeof(telvato.marshal.GUIRs232))
            {
                pTxnMgr = (CDETxnManagerBase*)GetTxnManagerRS232();
            }
            return (pTxnMgr);
        }

        public void ReleaseRs232IrResources()
        {
            // Finalization is suppressed before the explicit release.
            System.GC.SuppressFinalize(this);
            ReleaseNativeResources();
        }
    }
}
