namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// サポートプロトコル
	/// </summary>
	public enum AMProtocol
	{
		/// <summary>
		/// HTTP
		/// </summary>
		HTTP,

		/// <summary>
		/// HTTPS
		/// </summary>
		HTTPS
	}
}
