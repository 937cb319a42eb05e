/*
 * Plain serializable data object describing one plugin by integer id, name and description; the
 * properties only store and return values.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// plugins实体
	/// </summary>
	[Serializable]
	public class plugins
	{
		public plugins()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// Name and description stay null until assigned, and nothing checks them.
		/// </summary>
		private string _plugin_name;
		private string _plugin_desc;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 插件名
		/// </summary>
		public string plugin_name
		{
			set{ _plugin_name=value;}
			get{return _plugin_name;}
		}
		/// <summary>
		/// 插件描述
		/// </summary>
		public string plugin_desc
		{
			set{ _plugin_desc=value;}
			get{return _plugin_desc;}
		}
		#endregion Model

	}
}
