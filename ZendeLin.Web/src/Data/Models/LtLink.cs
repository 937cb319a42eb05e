using System;
namespace ZendeLin.Web.Data.Models
{
	/// <summary>
	/// 链接信息表
	/// </summary>
	[Serializable]
	public class LtLink
	{
		public LtLink()
		{}
		#region Model
		private int _id;
		private int? _classlinkid=0;
		private string _sitename;
		private string _webadmin;
		private string _email;
		private string _url;
		private int? _linktype=0;
		private string _logo;
		private string _description;
		private int? _rec=0;
		private DateTime? _adddate;
		private byte _locked;
		private int? _sh=0;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 链接类别设置
		/// </summary>
		public int? ClassLinkID
		{
			set{ _classlinkid=value;}
			get{return _classlinkid;}
		}
		/// <summary>
		/// 链接名称
		/// </summary>
		public string SiteName
		{
			set{ _sitename=value;}
			get{return _sitename;}
		}
		/// <summary>
		/// 站长名称
		/// </summary>
		public string Webadmin
		{
			set{ _webadmin=value;}
			get{return _webadmin;}
		}
		/// <summary>
		/// 站长邮箱
		/// </summary>
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// 链接地址
		/// </summary>
		public string Url
		{
			set{ _url=value;}
			get{return _url;}
		}
		/// <summary>
		/// 链接类型
		/// </summary>
		public int? LinkType
		{
			set{ _linktype=value;}
			get{return _linktype;}
		}
		/// <summary>
		/// Log图片地址
		/// </summary>
		public string Logo
		{
			set{ _logo=value;}
			get{return _logo;}
		}
		/// <summary>
		/// 简介
		/// </summary>
		public string Description
		{
			set{ _description=value;}
			get{return _description;}
		}
		/// <summary>
		/// 优先级
		/// </summary>
		public int? Rec
		{
			set{ _rec=value;}
			get{return _rec;}
		}
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime? AddDate
		{
			set{ _adddate=value;}
			get{return _adddate;}
		}
		/// <summary>
		/// 锁定
		/// </summary>
		public byte Locked
		{
			set{ _locked=value;}
			get{return _locked;}
		}
		/// <summary>
		/// 屏蔽部落
		/// </summary>
		public int? sh
		{
			set{ _sh=value;}
			get{return _sh;}
		}
		#endregion Model
	}
}
