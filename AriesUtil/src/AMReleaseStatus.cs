namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// 予約解除状況
	/// </summary>
	public enum AMReleaseStatus
	{
		/// <summary>
		/// 未定義
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// 予約待ち
		/// </summary>
		Waiting,

		/// <summary>
		/// 予約解除完了
		/// </summary>
		Released,

		/// <summary>
		/// 上書き
		/// </summary>
		OverWrited,

		/// <summary>
		/// 予約解除キャンセル
		/// </summary>
		Canceled,
	}
}
