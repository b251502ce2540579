using System;
using System.Runtime.InteropServices;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;

/// <summary>
/// The native functions the engine classes call on Module1 and no file held. Each resolves its handles (see
/// telvato.HandleTable) to the model objects and does the work there.
/// </summary>
internal partial class Module1
{
	// --- transaction manager ---

	internal static unsafe bool TxnManagerSupportsTiers(CDETxnManagerBase* mgr)
	{
		return TxnManager.Of(mgr).ZoneCount > 0;
	}

	internal static unsafe uint TxnManagerGetZoneCount(CDETxnManagerBase* mgr)
	{
		return TxnManager.Of(mgr).ZoneCount;
	}

	internal static unsafe bool TxnManagerIsZoneContextKept(CDETxnManagerBase* mgr)
	{
		return TxnManager.Of(mgr).ZoneCount > 0;
	}

	internal static unsafe bool TxnManagerIsSourceContextKept(CDETxnManagerBase* mgr)
	{
		return TxnManager.Of(mgr).ZoneCount > 0;
	}

	internal static unsafe std.ByteBuffer* TxnManagerGetPreview(CDETxnManagerBase* mgr)
	{
		return TxnManager.Of(mgr).Main.Preview;
	}

	internal static unsafe bool TxnManagerIsCommandAddable(CDETxnManagerBase* mgr, int cmdType)
	{
		return TxnManager.Of(mgr).IsCommandAddable((CommandDataType)cmdType);
	}

	internal static unsafe bool TxnManagerRepeatCommand(CDETxnManagerBase* mgr, CBaseCommand* cmd, uint times)
	{
		return TxnManager.Of(mgr).Repeat(HandleTable.Get(cmd) as GUICommand, times);
	}

	internal static unsafe bool TxnManagerCanDeleteCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* cmd)
	{
		return TxnManager.Of(mgr).CanDelete(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(cmd) as GUICommand);
	}

	internal static unsafe bool TxnManagerCanAddCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* cmd)
	{
		return TxnManager.Of(mgr).CanAdd(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(cmd) as GUICommand);
	}

	internal static unsafe bool TxnManagerCanInsertCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* cmd, CBaseCommand* dest)
	{
		return TxnManager.Of(mgr).CanInsert(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(cmd) as GUICommand, HandleTable.Get(dest) as GUICommand);
	}

	internal static unsafe bool TxnManagerInsertCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* cmd, CBaseCommand* dest)
	{
		return TxnManager.Of(mgr).Insert(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(cmd) as GUICommand, HandleTable.Get(dest) as GUICommand);
	}

	internal static unsafe bool TxnManagerDeleteCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* cmd)
	{
		return TxnManager.Of(mgr).Delete(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(cmd) as GUICommand);
	}

	internal static unsafe bool TxnManagerCanMoveCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* source, CBaseCommand* dest)
	{
		return TxnManager.Of(mgr).CanMove(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(source) as GUICommand, HandleTable.Get(dest) as GUICommand);
	}

	internal static unsafe bool TxnManagerMoveCommand(CDETxnManagerBase* mgr, CBaseObject* item, uint tier, CBaseCommand* source, CBaseCommand* dest)
	{
		return TxnManager.Of(mgr).Move(HandleTable.Get(item) as GUIBase, tier, HandleTable.Get(source) as GUICommand, HandleTable.Get(dest) as GUICommand);
	}

	/// <summary>The native object of a macro command is that of its command; null for a null macro command.</summary>
	internal static unsafe CBaseCommand* GetMacroCommandObject(GUIMacroCommand macroCommand)
	{
		return macroCommand != null && macroCommand.Command != null ? (CBaseCommand*)macroCommand.Command.GetNativeObject() : null;
	}

	// --- options ---

	internal static unsafe bool IsMemoryCalculationEnabled(CXTSettings* options)
	{
		XTSettings settings = HandleTable.Get(options) as XTSettings;
		return settings != null && settings.MemoryCalculationEnabled;
	}

	// --- memory calculation ---

	internal static unsafe void CancelMemoryCalculation(CBaseMemCalc* calculator, CDEPXTBuilder* builder)
	{
		MemoryCalculator calc = HandleTable.Get(calculator) as MemoryCalculator;
		if (calc != null)
			calc.Cancel();
		calc = HandleTable.Get(builder) as MemoryCalculator;
		if (calc != null)
			calc.Cancel();
	}

	// --- handles ---

	/// <summary>A new handle of the creator and of the default project it makes.</summary>
	internal static unsafe XTHandle* NewHandle(TxnCreator creator)
	{
		XTHandle* handle = (XTHandle*)Marshal.AllocHGlobal(sizeof(XTHandle));
		handle->Creator = (int)HandleTable.Add(creator);
		handle->Project = (int)HandleTable.Add(creator.CreateProject());
		return handle;
	}

	/// <summary>
	/// Deletes the handle: the creator, and the project unless an engine holds it as its transaction manager.
	/// Bit 0 of flags frees the handle's memory.
	/// </summary>
	internal static unsafe void DeleteHandle(XTHandle* handle, uint flags)
	{
		TxnManager project = TxnManager.Of((void*)handle->Project);
		if (project != null && !project.Attached)
			project.Release();
		HandleTable.Remove((void*)handle->Creator);
		handle->Creator = handle->Project = 0;
		if ((flags & 1u) != 0)
			Marshal.FreeHGlobal((IntPtr)handle);
	}

	// --- RC68 group codes ---

	/// <summary>Binary to BCD: 25 gives 0x25, so the hex print shows the decimal digits.</summary>
	internal static uint GetBCD(uint value)
	{
		uint bcd = 0;
		for (int shift = 0; value > 0; shift += 4, value /= 10)
			bcd |= (value % 10) << shift;
		return bcd;
	}

	/// <summary>BCD to binary: 0x25 gives 25.</summary>
	internal static uint FromBCD(uint bcd)
	{
		uint value = 0;
		for (uint scale = 1; bcd > 0; scale *= 10, bcd >>= 4)
			value += (bcd & 0xF) * scale;
		return value;
	}

	/// <summary>The RC68 group code as displayed, from the code as stored.</summary>
	internal static uint hct(uint storedCode)
	{
		return GetBCD(storedCode);
	}

	/// <summary>The RC68 group code as stored, from the code as displayed.</summary>
	internal static uint hcs(uint displayedCode)
	{
		return FromBCD(displayedCode);
	}

	// --- std/boost wrappers ---

	internal static unsafe void gfy(std.NativeAssignable* target, std.NativeAssignable* source)
	{
		*target = *source;
	}

	internal static unsafe void fkj(std.NativeCopyHolder* target, std.NativeCopyHolder* source)
	{
		*target = *source;
	}

	internal static unsafe void fku(std.NativeMoveHolder* target, std.NativeMoveHolder* source)
	{
		*target = *source;
	}

	internal static unsafe void fle(std.NativeRefHolder* target, std.NativeRefHolder* source)
	{
		*target = *source;
	}

	internal static unsafe void fym(boost.NativeSizedHandle* first, boost.NativeSizedHandle* second)
	{
		boost.NativeSizedHandle temp = *first;
		*first = *second;
		*second = temp;
	}

	internal static unsafe void fyn(boost.NativeSizedHandle* handle)
	{
		*(int*)handle = 0;
	}
}
