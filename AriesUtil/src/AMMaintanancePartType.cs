namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// メンテナンス部品種別
	/// </summary>
	public enum AMMaintanancePartType
	{
		/// <summary>
		/// 本体ガラス(表背面)
		/// </summary>
		Glass = 0,
	
		/// <summary>
		/// 給紙ローラ
		/// </summary>
		FeedRoller = 1,

		/// <summary>
		/// もどしローラ
		/// </summary>
		AssistRoller = 2
	}
}
