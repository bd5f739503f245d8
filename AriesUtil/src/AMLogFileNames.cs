namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// ログファイル名
	/// </summary>
	public enum AMLogFileNames
	{
		/// <summary>
		/// システムログ
		/// </summary>
		SystemLog = 0,

		/// <summary>
		/// ユーザログ
		/// </summary>
		UserLog,
	}
}
