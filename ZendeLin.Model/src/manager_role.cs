/*
 * Serializable administrator role holding a name, a type, a system-default flag and the list of
 * permission values it grants. Each instance starts with its own empty list. The setter replaces
 * the list as a whole and accepts null.
 */
using System;
using System.Collections.Generic;
namespace ZendeLin.Model
{
	/// <summary>
	/// 管理角色
	/// </summary>
	[Serializable]
	public class manager_role
	{
		public manager_role()
		{}
		#region Model
		private int _id;
		private string _role_name = "";
		private int _role_type;
		private int _is_sys;
		/// <summary>
		/// Holds manager_role_value entries whose role_id is expected to equal this role's id;
		/// nothing here enforces that.
		/// </summary>
		private List<manager_role_value> _manager_role_values = new List<manager_role_value>();
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 角色名称
		/// </summary>
		public string role_name
		{
			set{ _role_name=value;}
			get{return _role_name;}
		}
		/// <summary>
		/// 角色类型
		/// </summary>
		public int role_type
		{
			set{ _role_type=value;}
			get{return _role_type;}
		}
		/// <summary>
		/// 是否系统默认
		/// </summary>
		public int is_sys
		{
			set{ _is_sys=value;}
			get{return _is_sys;}
		}
		/// <summary>
		/// 权限值
		/// </summary>
		public List<manager_role_value> manager_role_values
		{
			set{ _manager_role_values=value;}
			get{return _manager_role_values;}
		}
		#endregion Model

	}
}
