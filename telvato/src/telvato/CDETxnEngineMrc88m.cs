using telvato.Tracing;

namespace telvato
{
	/// <summary>
	/// Encapsulates a transaction engine for the MRC88 and MRC88i.
	/// </summary>
	public class CDETxnEngineMrc88m : CDETxnEngineMrc88
	{
		/// <summary>
		/// Primary class constructor.
		/// </summary>
		/// <param name="eBaseUnit"></param>
		/// <param name="pServerHandle"></param>
		public CDETxnEngineMrc88m(ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle) : base(eBaseUnit, pServerHandle)
        {
		}
	}
}
