namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// AriesManager system共通の例外情報操作クラスの例外原因
	/// </summary>
	public enum AMExceptionCause
	{
		/// <summary>
		/// 未定義
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// 認証不可
		/// </summary>
		Authentication,

		/// <summary>
		/// タイプ、フォーマット不正
		/// </summary>
		Format,

		/// <summary>
		/// DBアクセス失敗
		/// </summary>
		DBAccess,

		/// <summary>
		/// ファイルアクセス失敗
		/// </summary>
		FileAccess,

		/// <summary>
		/// 環境に起因する動作失敗
		/// </summary>
		Environment,

		/// <summary>
		/// ネットワークエラー
		/// </summary>
		Network,

		//------------------------------------------------------------
		// 内部処理に関する要因
		//------------------------------------------------------------

		/// <summary>
		/// 入力値不正
		/// </summary>
		InvalidValue = 7,

		/// <summary>
		/// 入力データ不正
		/// </summary>
		InvalidData,

		/// <summary>
		/// エントリ無
		/// </summary>
		NoEntry,

		/// <summary>
		/// エントリ重複
		/// </summary>
		AlreadyExist,

		/// <summary>
		/// リミットオーバー
		/// </summary>
		OverLimit,

		/// <summary>
		/// 内部処理の不整合検知
		/// </summary>
		Inconsistency,

		/// <summary>
		/// スケジュール処理
		/// </summary>
		Schedule,

		/// <summary>
		/// 対象は未管理対象
		/// </summary>
		UnManagaed,

		/// <summary>
		/// 内部エラー
		/// </summary>
		Internal = 19,
	}
}
