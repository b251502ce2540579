/*
 * Defines CDETxnEngineUrc2, which forwards construction to CBaseTxnEngine and adds a release call
 * that suppresses finalization before freeing native resources.
 */
namespace telvato
{
    // CDETxnEngineUrc2
    public class CDETxnEngineUrc2 : CBaseTxnEngine
    {
        public CDETxnEngineUrc2(telvato.ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
        }

        public void ReleaseUrc2Resources()
        {
            System.GC.SuppressFinalize(this);
            ReleaseNativeResources();
        }
    }
}
