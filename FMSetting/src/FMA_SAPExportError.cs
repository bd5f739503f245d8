/*
 * Exit codes of ScandAllExport.exe; ERROR_NORMAL is 0 and each later member is one more, up to
 * ERROR_TELECOGNIZE_SIZE_LIMIT at 7.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// ScandAllExport.exe の終了コード
	/// </summary>
	public enum FMA_SAPExportError
	{
		ERROR_NORMAL = 0,
		ERROR_CANCELED,
		ERROR_FOR_STORAGE,
		ERROR_ACTIVATE,
		ERROR_DISK_FREE_SPACE,
		ERROR_EXECUTE_IMPORT_EXPAPRT,
		ERROR_EXECUTE_EXPAPRT,
		ERROR_TELECOGNIZE_SIZE_LIMIT,
	}
}
