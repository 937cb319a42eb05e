/*
 * Serializable type with only an empty constructor and no fields; article keeps a list of it.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 文章图片相册
	/// </summary>
	[Serializable]
	public class article_albums
	{
		public article_albums()
		{}
		#region Model
		#endregion Model

	}
}
