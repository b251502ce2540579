/*
 * Engine subclass whose only addition is a release call that suppresses finalization, then frees
 * native resources.
 */
namespace telvato
{
    // CDETxnEngineMac1
    public class CDETxnEngineMac1 : CBaseTxnEngine
    {
        public CDETxnEngineMac1(telvato.ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
        }

        public void ReleaseMac1Resources()
        {
            System.GC.SuppressFinalize(this);
            ReleaseNativeResources();
        }
    }
}
