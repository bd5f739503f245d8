namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// メンテナンス状態（クリーニング）
	/// </summary>
	public enum AMCleaningStatus
	{
		/// <summary>
		/// 未実装
		/// </summary>
		NotSupport = 0,

		/// <summary>
		/// 正常
		/// </summary>
		Normal = 1,

		/// <summary>
		/// 警告
		/// </summary>
		Warning = 2,
	}
}
