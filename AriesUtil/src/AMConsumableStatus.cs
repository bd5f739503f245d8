namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// 消耗品状態
	/// </summary>
	public enum AMConsumableStatus
	{
		/// <summary>
		/// 正常
		/// </summary>
		Normal = 0,

		/// <summary>
		/// 警告
		/// </summary>
		Warning = 1,

		/// <summary>
		/// 保守
		/// </summary>
		Danger = 2,
	}
}
