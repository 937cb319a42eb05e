/*
 * Serializable data holder for an article or course record: private fields behind plain get/set
 * properties with no logic, plus extension fields, album images and attachments. Field
 * initializers set the defaults, so a freshly constructed instance already has non-null strings
 * and collections, a sort value of 99 and the construction time.
 */
using System;
using System.Collections.Generic;
namespace ZendeLin.Model
{
	/// <summary>
	/// 文章(课程)
	/// </summary>
	[Serializable]
	public class article
	{
		public article()
		{}
		#region Model
		private int _id;
		private int _channel_id;
		private int _category_id;
		/// <summary>
		/// String fields start as empty strings rather than null. Callers can read them without
		/// null checks unless a setter assigns null.
		/// </summary>
		private string _call_index = "";
		private string _title = "";
		private string _link_url = "";
		private string _img_url = "";
		private string _seo_title = "";
		private string _seo_keywords = "";
		private string _seo_description = "";
		private string _zhaiyao = "";
		private string _content = "";
		/// <summary>
		/// A new record gets sort value 99 unless one is assigned.
		/// </summary>
		private int _sort_id = 99;
		/// <summary>
		/// The counter and the 0/1 flags below default to 0. They are int rather than bool, so any
		/// integer can be stored in them.
		/// </summary>
		private int _click;
		private int _status;
		private int _is_msg;
		private int _is_top;
		private int _is_red;
		private int _is_hot;
		private int _is_slide;
		private int _is_sys;
		private string _user_name = "";
		/// <summary>
		/// Read from the local clock when the object is constructed. It keeps that value unless it
		/// is set.
		/// </summary>
		private DateTime _add_time = DateTime.Now;
		/// <summary>
		/// Nullable, so null means no modification time is recorded, unlike add_time, which always
		/// holds a value.
		/// </summary>
		private DateTime? _update_time;
		private int _is_weike;
		private string _weike_url = "";
		private string _groupids_view = "";
		private int _vote_id;
		private int _is_recyle;
		private int _comm_id;
		/// <summary>
		/// Each instance gets its own empty dictionary and lists, so adding to one article's
		/// collections never touches another's.
		/// </summary>
		private Dictionary<string, string> _fields = new Dictionary<string, string>();
		private List<article_albums> _albums = new List<article_albums>();
		private List<article_attach> _attach = new List<article_attach>();
		/// <summary>
		/// Defaults to 0 until assigned.
		/// </summary>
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
		/// 栏目ID
		/// </summary>
		public int category_id
		{
			set{ _category_id=value;}
			get{return _category_id;}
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
		/// 标题
		/// </summary>
		public string title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 外部链接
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
		/// 内容摘要
		/// </summary>
		public string zhaiyao
		{
			set{ _zhaiyao=value;}
			get{return _zhaiyao;}
		}
		/// <summary>
		/// 详细内容
		/// </summary>
		public string content
		{
			set{ _content=value;}
			get{return _content;}
		}
		/// <summary>
		/// 排序
		/// </summary>
		public int sort_id
		{
			set{ _sort_id=value;}
			get{return _sort_id;}
		}
		/// <summary>
		/// 浏览次数
		/// </summary>
		public int click
		{
			set{ _click=value;}
			get{return _click;}
		}
		/// <summary>
		/// 状态0正常1待审核2不显示
		/// </summary>
		public int status
		{
			// A new object has status 0, which the codes above call normal.
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 是否允许评论
		/// </summary>
		public int is_msg
		{
			set{ _is_msg=value;}
			get{return _is_msg;}
		}
		/// <summary>
		/// 是否置顶
		/// </summary>
		public int is_top
		{
			set{ _is_top=value;}
			get{return _is_top;}
		}
		/// <summary>
		/// 是否推荐
		/// </summary>
		public int is_red
		{
			set{ _is_red=value;}
			get{return _is_red;}
		}
		/// <summary>
		/// 是否热门
		/// </summary>
		public int is_hot
		{
			set{ _is_hot=value;}
			get{return _is_hot;}
		}
		/// <summary>
		/// 是否幻灯片
		/// </summary>
		public int is_slide
		{
			set{ _is_slide=value;}
			get{return _is_slide;}
		}
		/// <summary>
		/// 是否管理员发布
		/// </summary>
		public int is_sys
		{
			set{ _is_sys=value;}
			get{return _is_sys;}
		}
		/// <summary>
		/// 发布者
		/// </summary>
		public string user_name
		{
			set{ _user_name=value;}
			get{return _user_name;}
		}
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime add_time
		{
			set{ _add_time=value;}
			get{return _add_time;}
		}
		/// <summary>
		/// 修改时间
		/// </summary>
		public DateTime? update_time
		{
			set{ _update_time=value;}
			get{return _update_time;}
		}
		/// <summary>
		/// 是否微课
		/// </summary>
		public int is_weike
		{
			set{ _is_weike=value;}
			get{return _is_weike;}
		}
		/// <summary>
		/// 微课地址
		/// </summary>
		public string weike_url
		{
			set{ _weike_url=value;}
			get{return _weike_url;}
		}
		/// <summary>
		/// 可查看的会员组
		/// </summary>
		public string groupids_view
		{
			set{ _groupids_view=value;}
			get{return _groupids_view;}
		}
		/// <summary>
		/// 投票ID
		/// </summary>
		public int vote_id
		{
			set{ _vote_id=value;}
			get{return _vote_id;}
		}
		/// <summary>
		/// 是否在回收站
		/// </summary>
		public int is_recyle
		{
			set{ _is_recyle=value;}
			get{return _is_recyle;}
		}
		/// <summary>
		/// 评论ID
		/// </summary>
		public int comm_id
		{
			set{ _comm_id=value;}
			get{return _comm_id;}
		}
		/// <summary>
		/// 扩展字段
		/// </summary>
		public Dictionary<string, string> fields
		{
			// The setter replaces the whole dictionary and also accepts null, which removes the
			// empty default.
			set{ _fields=value;}
			get{return _fields;}
		}
		/// <summary>
		/// 图片相册
		/// </summary>
		public List<article_albums> albums
		{
			// Like fields, this replaces the list instance, so any reference a caller held to the
			// previous list is no longer attached.
			set{ _albums=value;}
			get{return _albums;}
		}
		/// <summary>
		/// 附件
		/// </summary>
		public List<article_attach> attach
		{
			set{ _attach=value;}
			get{return _attach;}
		}
		#endregion Model

	}
}
