 namespace FarmClass
 {
 
 	/// <summary>
 	///     树的状态
 	/// </summary>
 	public enum PlantState
 	{
 		/// <summary>
 		///     不知道
 		/// </summary>
 		no,
 
 		/// <summary>
 		///     发芽
 		/// </summary>
 		seed,
 
 		/// <summary>
 		///     小芽
 		/// </summary>
 		Leaves,
 
 		/// <summary>
 		///     小苗
 		/// </summary>
 		Small,
 
 		/// <summary>
 		///     完成
 		/// </summary>
 		Final,
 		/// <summary>
 		/// 腐烂
 		/// </summary>
 		Rotten
 	}
 }
