/*
 * Plain serializable data object for one menu entry: its id, owning plugin id, name, description,
 * URL, parent id and a show value, with setters that store values unchecked.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// plugins_menu实体
	/// </summary>
	[Serializable]
	public class plugins_menu
	{
		public plugins_menu()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// Nullable, so an entry can carry no plugin id at all; null is a separate value from 0.
		/// </summary>
		private int? _plugin_id;
		private string _menu_name;
		private string _menu_desc;
		private string _menu_url;
		/// <summary>
		/// Null and 0 are distinct here, and nothing in this class treats either as meaning no
		/// parent.
		/// </summary>
		private int? _parent_id;
		/// <summary>
		/// Nullable int rather than bool, so null or any integer can be stored; no range is
		/// enforced.
		/// </summary>
		private int? _menu_show;
		/// <summary>
		/// 菜单ID
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 插件ID
		/// </summary>
		public int? plugin_id
		{
			set{ _plugin_id=value;}
			get{return _plugin_id;}
		}
		/// <summary>
		/// 菜单名称
		/// </summary>
		public string menu_name
		{
			set{ _menu_name=value;}
			get{return _menu_name;}
		}
		/// <summary>
		/// 菜单描述
		/// </summary>
		public string menu_desc
		{
			set{ _menu_desc=value;}
			get{return _menu_desc;}
		}
		/// <summary>
		/// 菜单地址
		/// </summary>
		public string menu_url
		{
			set{ _menu_url=value;}
			get{return _menu_url;}
		}
		/// <summary>
		/// 上级ID
		/// </summary>
		public int? parent_id
		{
			set{ _parent_id=value;}
			get{return _parent_id;}
		}
		public int? menu_show
		{
			set{ _menu_show=value;}
			get{return _menu_show;}
		}

	 
		#endregion Model

	}
}
