namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// 消耗品種別
	/// </summary>
	public enum AMConsumableType
	{
		/// <summary>
		/// 未定義
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// 給紙パッドユニット
		/// </summary>
		PadAssembly = 1,

		/// <summary>
		/// 取込みローラ
		/// </summary>
		PickRoller = 2,

		/// <summary>
		/// ブレーキローラ
		/// </summary>
		BrakeRoller = 3,

		/// <summary>
		/// レターアームローラ
		/// </summary>
		SeparatorRoller = 4,

		/// <summary>
		/// プリントカートリッジ
		/// </summary>
		PrintCartridge = 5,
	}
}
