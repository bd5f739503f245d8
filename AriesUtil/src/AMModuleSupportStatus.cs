namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// スキャナの動作状態
	/// </summary>
	public enum AMModuleSupportStatus
	{
		/// <summary>
		/// 動作状態不明
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// 未対応
		/// </summary>
		NotSupport = -1,

		/// <summary>
		/// 対応
		/// </summary>
		Support = 1,
	}
}
