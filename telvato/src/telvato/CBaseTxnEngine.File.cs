namespace telvato
{
	/// <summary>The open project as a project file holds it: saving, opening and its bytes.</summary>
	public partial class CBaseTxnEngine
	{
		/// <summary>The bytes a project file of the open project holds.</summary>
		internal byte[] GetProjectData()
		{
			TxnManager txnMgr = GetModel();
			lock (txnMgr.Main)
				return ProjectFile.ToBytes(txnMgr.ToData());
		}

		/// <summary>Saves the open project in the file, which becomes the project's name.</summary>
		internal void SaveProject(string filename)
		{
			TxnManager txnMgr = GetModel();
			lock (txnMgr.Main)
				ProjectFile.Write(filename, txnMgr.ToData());
			ProjectName = filename;
		}

		/// <summary>Opens the project of the data (read from filename) as this engine's project.</summary>
		internal unsafe bool OpenProject(ProjectData data, string filename)
		{
			XTHandle* phTelvato = GetDefaultProjectHandle();
			TxnManager.Of((void*)phTelvato->Project).Load(data);
			m_filename = filename;
			return Initialize(phTelvato);
		}
	}
}
