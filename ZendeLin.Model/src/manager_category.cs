/*
 * Serializable row tying an administrator id to a category id and a channel id, used for
 * per-category permissions. All four ints default to 0, so an unset category_id already reads as
 * the root.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 管理员栏目权限
	/// </summary>
	[Serializable]
	public class manager_category
	{
		public manager_category()
		{}
		#region Model
		private int _id;
		private int _user_id;
		private int _category_id;
		private int _channel_id;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 管理员ID
		/// </summary>
		public int user_id
		{
			set{ _user_id=value;}
			get{return _user_id;}
		}
		/// <summary>
		/// 栏目ID(0为根节点)
		/// </summary>
		public int category_id
		{
			set{ _category_id=value;}
			get{return _category_id;}
		}
		/// <summary>
		/// 站点ID
		/// </summary>
		public int channel_id
		{
			set{ _channel_id=value;}
			get{return _channel_id;}
		}
		#endregion Model

	}
}
