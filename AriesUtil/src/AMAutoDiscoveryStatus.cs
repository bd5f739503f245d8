namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// 自動発見状態
	/// </summary>
	public enum AMAutoDiscoveryStatus
	{
		/// <summary>
		/// 自動発見状態
		/// </summary>
		Unknown = 0,
		/// <summary>
		///起動中
		/// </summary>
		Start = 1,
		/// <summary>
		/// 休止中
		/// </summary>
		Suspend = 2,
		/// <summary>
		/// 停止中
		/// </summary>
		Stop = 3,
		/// <summary>
		/// 起動待ち
		/// </summary>
		Cancel = 4
	}
}
