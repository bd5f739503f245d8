namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// プリントカートリッジタイプ
	/// </summary>
	public enum AMPrintCartridgeType
	{
		/// <summary>
		/// プリントカートリッジなし
		/// </summary>
		Nothing = 0,

		/// <summary>
		/// Post印字あり
		/// </summary>
		Post = 1,

		/// <summary>
		/// Pre印字あり
		/// </summary>
		Pre = 2,

		/// <summary>
		/// 表印字あり
		/// </summary>
		Front = 3,

		/// <summary>
		/// 裏印字あり
		/// </summary>
		Back = 4,
	}
}
