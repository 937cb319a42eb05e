/*
 * Serializable type with no data, only an empty constructor.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 频道
	/// </summary>
	[Serializable]
	public class channel
	{
		public channel()
		{}
		#region Model
		#endregion Model

	}
}
