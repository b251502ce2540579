using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// What a project file holds: the open project of a TxnManager as it stands (see ProjectFile). Its own
	/// collections are copies, so that the same project always gives the same bytes.
	/// </summary>
	[Serializable]
	internal sealed class ProjectData
	{
		internal BaseUnitType BaseUnit;
		internal List<GUIPage> Pages;
		internal GUIPage UniversalPage;
		internal GUIOptionsBase Options;
		internal List<GUIBase> Items;
		internal Dictionary<uint, SenseType> PowerSensorTypes;
		internal bool Expanded;
		internal bool QuarterSetting;
		internal uint GridSpacing;
		internal byte[] Preview;
		internal ModuleType[] Modules;
		internal SortedDictionary<uint, GUIOptionsSP3> KeypadOptions;
		internal GUIRFIrList RFIrList;

		/// <summary>The project of a project file; null when the file holds none.</summary>
		internal static ProjectData Read(string filename)
		{
			return ProjectFile.Read(filename) as ProjectData;
		}
	}

	internal sealed unsafe partial class TxnManager
	{
		/// <summary>The SP3's module in each slot (slot n at n - 1).</summary>
		internal ModuleType[] Modules = new ModuleType[3];

		/// <summary>The SP3's options of each keypad address.</summary>
		internal SortedDictionary<uint, GUIOptionsSP3> KeypadOptions = new SortedDictionary<uint, GUIOptionsSP3>();

		/// <summary>The RF2IR modules an XTR39 routes commands to.</summary>
		internal GUIRFIrList RFIrList = new GUIRFIrList();

		/// <summary>The project as it stands.</summary>
		internal ProjectData ToData()
		{
			lock (Main)
			{
				ProjectData data = new ProjectData();
				data.BaseUnit = Creator.BaseUnit;
				data.Pages = new List<GUIPage>(Pages);
				data.UniversalPage = UniversalPage;
				data.Options = Options;
				data.Items = new List<GUIBase>(Items);
				data.PowerSensorTypes = new Dictionary<uint, SenseType>(PowerSensorTypes);
				data.Expanded = Expanded;
				data.QuarterSetting = QuarterSetting;
				data.GridSpacing = GridSpacing;
				data.Preview = new byte[Preview->Size];
				if (Preview->Size > 0)
					Marshal.Copy((IntPtr)Preview->Data, data.Preview, 0, data.Preview.Length);
				data.Modules = Modules;
				data.KeypadOptions = KeypadOptions;
				data.RFIrList = RFIrList;
				return data;
			}
		}

		/// <summary>Takes the project of the data in place of this one's.</summary>
		internal void Load(ProjectData data)
		{
			lock (Main)
			{
				Pages.Clear();
				Pages.AddRange(data.Pages);
				UniversalPage = data.UniversalPage;
				CurrentPage = Pages.Count > 0 ? Pages[0] : null;
				Options = data.Options;
				Items.Clear();
				Items.AddRange(data.Items);
				PowerSensorTypes.Clear();
				foreach (KeyValuePair<uint, SenseType> type in data.PowerSensorTypes)
					PowerSensorTypes.Add(type.Key, type.Value);
				Expanded = data.Expanded;
				QuarterSetting = data.QuarterSetting;
				GridSpacing = data.GridSpacing;
				Module1.ResizeBuffer(Preview, (uint)data.Preview.Length, 0);
				if (data.Preview.Length > 0)
					Marshal.Copy(data.Preview, 0, (IntPtr)Preview->Data, data.Preview.Length);
				Modules = data.Modules;
				KeypadOptions = data.KeypadOptions;
				RFIrList = data.RFIrList;
			}
		}
	}
}
