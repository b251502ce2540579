using telvato.ManagedEnums;

namespace telvato
{
	/// <summary>
	/// The transfer object of an engine: sends the project, its options and password to the unit. The kind made
	/// for an engine follows its family (see Create). The sending itself is not part of this assembly yet: every
	/// transfer reports failure.
	/// </summary>
	public class CDEPrjXferBase
	{
		private readonly BaseUnitType m_eBaseUnit;

		public CDEPrjXferBase(BaseUnitType eBaseUnit)
		{
			m_eBaseUnit = eBaseUnit;
		}

		public BaseUnitType BaseUnit
		{
			get { return m_eBaseUnit; }
		}

		internal static CDEPrjXferBase Create(CBaseTxnEngine engine, BaseUnitType eBaseUnit)
		{
			if (engine is CDETxnEngineSP4)
				return new CDEPrjXferSP4(eBaseUnit);
			if (engine is CDETxnEngineMrc88)
				return new CDEPrjXferMrc88(eBaseUnit);
			if (engine is CDETxnEngineIrRs232)
				return new CDEPrjXferIrRs232(eBaseUnit);
			return new CDEPrjXferBase(eBaseUnit);
		}

		/// <summary>Sends the project; false when it could not be sent.</summary>
		internal virtual bool TransferProject(object project)
		{
			return false;
		}

		/// <summary>Sends the unit options, with the password when bPassword is set; false when they could not be sent.</summary>
		internal virtual bool TransferOptions(object project, bool bPassword)
		{
			return false;
		}
	}

	public class CDEPrjXferMrc88 : CDEPrjXferBase
	{
		public CDEPrjXferMrc88(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}
	}

	public class CDEPrjXferSP4 : CDEPrjXferBase
	{
		public CDEPrjXferSP4(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}
	}

	public class CDEPrjXferIrRs232 : CDEPrjXferBase
	{
		public CDEPrjXferIrRs232(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}

		/// <summary>The IR/RS232 unit runs a macro test command by command over its port.</summary>
		public bool CanTestMacro()
		{
			return true;
		}
	}
}
