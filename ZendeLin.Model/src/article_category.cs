/*
 * Serializable record for a category within a channel, linked to its parent by parent_id.
 * class_list holds a comma-separated id list and class_layer the depth. Initializers give a new
 * object depth 1, sort value 99, visible (is_show 1), a page size of 10 and empty strings. Nothing
 * here keeps parent_id, class_list and class_layer consistent with one another, so whoever changes
 * one must update the others.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 栏目
	/// </summary>
	[Serializable]
	public class article_category
	{
		public article_category()
		{}
		#region Model
		private int _id;
		private int _channel_id;
		private string _title = "";
		private string _call_index = "";
		/// <summary>
		/// Defaults to 0, the same value manager_category documents as the root.
		/// </summary>
		private int _parent_id;
		/// <summary>
		/// The ids are stored as one string. Any splitting or parsing is left to callers.
		/// </summary>
		private string _class_list = "";
		/// <summary>
		/// Depth starts at 1, so a new object counts as first level until set.
		/// </summary>
		private int _class_layer = 1;
		private int _sort_id = 99;
		private string _link_url = "";
		private string _img_url = "";
		private string _content = "";
		private string _seo_title = "";
		private string _seo_keywords = "";
		private string _seo_description = "";
		private string _template_type = "";
		/// <summary>
		/// Visible by default (1), while is_system and is_weike default to 0.
		/// </summary>
		private int _is_show = 1;
		private int _is_system;
		private int _is_weike;
		/// <summary>
		/// Ten items per page unless set.
		/// </summary>
		private int _pagesize = 10;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 频道ID
		/// </summary>
		public int channel_id
		{
			set{ _channel_id=value;}
			get{return _channel_id;}
		}
		/// <summary>
		/// 栏目标题
		/// </summary>
		public string title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 调用别名
		/// </summary>
		public string call_index
		{
			set{ _call_index=value;}
			get{return _call_index;}
		}
		/// <summary>
		/// 父栏目ID
		/// </summary>
		public int parent_id
		{
			set{ _parent_id=value;}
			get{return _parent_id;}
		}
		/// <summary>
		/// 栏目ID列表(逗号分隔)
		/// </summary>
		public string class_list
		{
			set{ _class_list=value;}
			get{return _class_list;}
		}
		/// <summary>
		/// 栏目深度
		/// </summary>
		public int class_layer
		{
			set{ _class_layer=value;}
			get{return _class_layer;}
		}
		/// <summary>
		/// 排序数字
		/// </summary>
		public int sort_id
		{
			set{ _sort_id=value;}
			get{return _sort_id;}
		}
		/// <summary>
		/// URL跳转地址
		/// </summary>
		public string link_url
		{
			set{ _link_url=value;}
			get{return _link_url;}
		}
		/// <summary>
		/// 图片地址
		/// </summary>
		public string img_url
		{
			set{ _img_url=value;}
			get{return _img_url;}
		}
		/// <summary>
		/// 备注说明
		/// </summary>
		public string content
		{
			set{ _content=value;}
			get{return _content;}
		}
		/// <summary>
		/// SEO标题
		/// </summary>
		public string seo_title
		{
			set{ _seo_title=value;}
			get{return _seo_title;}
		}
		/// <summary>
		/// SEO关健字
		/// </summary>
		public string seo_keywords
		{
			set{ _seo_keywords=value;}
			get{return _seo_keywords;}
		}
		/// <summary>
		/// SEO描述
		/// </summary>
		public string seo_description
		{
			set{ _seo_description=value;}
			get{return _seo_description;}
		}
		/// <summary>
		/// 模板类型
		/// </summary>
		public string template_type
		{
			set{ _template_type=value;}
			get{return _template_type;}
		}
		/// <summary>
		/// 是否显示
		/// </summary>
		public int is_show
		{
			set{ _is_show=value;}
			get{return _is_show;}
		}
		/// <summary>
		/// 是否系统栏目
		/// </summary>
		public int is_system
		{
			set{ _is_system=value;}
			get{return _is_system;}
		}
		/// <summary>
		/// 是否微课栏目
		/// </summary>
		public int is_weike
		{
			set{ _is_weike=value;}
			get{return _is_weike;}
		}
		/// <summary>
		/// 每页数量
		/// </summary>
		public int pagesize
		{
			set{ _pagesize=value;}
			get{return _pagesize;}
		}
		#endregion Model

	}
}
