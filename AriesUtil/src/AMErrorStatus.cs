namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// 状態/エラー状態
	/// </summary>
	public enum AMErrorStatus
	{
		/// <summary>
		/// エラー無し
		/// </summary>
		Normal = 0,

		/// <summary>
		/// スキャナエラー
		/// </summary>
		ErrorOccurred = 1,

		/// <summary>
		/// リード終了
		/// </summary>
		ReadEnd = 2,

		/// <summary>
		/// イベント発生
		/// </summary>
		EventOccurred = 3,
	}
}
