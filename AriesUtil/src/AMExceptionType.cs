namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// AriesManager system共通の例外情報操作クラスの例外種別
	/// </summary>
	public enum AMExceptionType
	{
		/// <summary>
		/// 警告
		/// </summary>
		Warning = 0,

		/// <summary>
		/// エラー
		/// </summary>
		Error,

		/// <summary>
		/// 致命的エラー
		/// </summary>
		Critical,
	}
}
