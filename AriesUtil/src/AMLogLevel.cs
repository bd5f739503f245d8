namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// ログのレベルを示す列挙型
	/// </summary>
	public enum AMLogLevel
	{
		/// <summary>
		/// Info
		/// </summary>
		Info = 0,

		/// <summary>
		/// Warning
		/// </summary>
		Warning = 1,

		/// <summary>
		/// Error
		/// </summary>
		Error = 2,
	}
}
