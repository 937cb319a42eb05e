/*
 * Serializable permission entry: the role in role_id, the navigation item nav_name and an
 * action_type string. Strings start empty and ids at 0.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 管理角色权限值
	/// </summary>
	[Serializable]
	public class manager_role_value
	{
		public manager_role_value()
		{}
		#region Model
		private int _id;
		private int _role_id;
		private string _nav_name = "";
		/// <summary>
		/// Free text; nothing here limits it to a fixed set of values.
		/// </summary>
		private string _action_type = "";
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 角色ID
		/// </summary>
		public int role_id
		{
			set{ _role_id=value;}
			get{return _role_id;}
		}
		/// <summary>
		/// 导航名称
		/// </summary>
		public string nav_name
		{
			set{ _nav_name=value;}
			get{return _nav_name;}
		}
		/// <summary>
		/// 权限类型
		/// </summary>
		public string action_type
		{
			set{ _action_type=value;}
			get{return _action_type;}
		}
		#endregion Model

	}
}
