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
		AMAC_TYPE_PAD = PadAssembly,
		PAD = PadAssembly,
		AMAC_TYPE_PICK = PickRoller,
		PICK = PickRoller,
		AMAC_TYPE_BREAK = BrakeRoller,
		BREAKER = BrakeRoller,
		AMAC_TYPE_SEPARATION = SeparatorRoller,
		SEPARATOR = SeparatorRoller,
		AMAC_TYPE_CARTERIDGE = PrintCartridge,
		PRINT_CARTRIDGE = PrintCartridge,
	}
}
