/*
 * Serializable record for a site: name, output directory, template directory, bound domain,
 * default-site flag and sort order, each a private field behind a plain property. Strings start
 * empty, is_default at 0 and sort_id at 99.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 站点
	/// </summary>
	[Serializable]
	public class channel_category
	{
		public channel_category()
		{}
		#region Model
		private int _id;
		private string _title = "";
		private string _build_path = "";
		private string _templet_path = "";
		private string _domain = "";
		/// <summary>
		/// 0 by default, so a new site is not the default one.
		/// </summary>
		private int _is_default;
		private int _sort_id = 99;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 站点名称
		/// </summary>
		public string title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 生成目录
		/// </summary>
		public string build_path
		{
			set{ _build_path=value;}
			get{return _build_path;}
		}
		/// <summary>
		/// 模板目录
		/// </summary>
		public string templet_path
		{
			set{ _templet_path=value;}
			get{return _templet_path;}
		}
		/// <summary>
		/// 绑定域名
		/// </summary>
		public string domain
		{
			set{ _domain=value;}
			get{return _domain;}
		}
		/// <summary>
		/// 是否默认站点
		/// </summary>
		public int is_default
		{
			set{ _is_default=value;}
			get{return _is_default;}
		}
		/// <summary>
		/// 排序
		/// </summary>
		public int sort_id
		{
			set{ _sort_id=value;}
			get{return _sort_id;}
		}
		#endregion Model

	}
}
