/*
 * Holds one article row as a plain data object. Each private field backs a public property whose
 * getter and setter read and write it directly, with no checks, conversion or change tracking. A
 * new instance starts with Channel set to "0", every nullable int set to 0 rather than null, every
 * byte and short field at 0, UpdateTime null and the other strings null. Because the class is
 * marked Serializable, field-based serializers carry the private members below as they stand.
 */
using System;
namespace ZendeLin.Web.Data.Models
{
	/// <summary>
	/// 文章内容表
	/// </summary>
	[Serializable]
	public class LtArticle
	{
		/// <summary>
		/// The constructor does nothing, so every starting value comes from the field initializers
		/// below. A default instance is usable without further setup.
		/// </summary>
		public LtArticle()
		{}
		#region Model
		private int _id;
		private string _classid;
		/// <summary>
		/// Channel starts as the string "0" rather than null, so reading it on a fresh instance
		/// gives a value that parses as a number.
		/// </summary>
		private string _channel="0";
		private string _title;
		private string _intacttitle;
		/// <summary>
		/// The byte fields, such as this one, hold 0 to 255 rather than a true/false value, and
		/// their setters accept any value in that range.
		/// </summary>
		private byte _actlink;
		private string _intro;
		private string _content;
		/// <summary>
		/// The nullable counters start at 0, so HasValue is true on a new instance. They become
		/// null only when null is assigned explicitly.
		/// </summary>
		private int? _hits=0;
		private byte _rev;
		private string _keywords;
		private string _author;
		private string _copyfrom;
		/// <summary>
		/// UpdateTime has no default and stays null until it is set; nothing in this type stamps
		/// the current time.
		/// </summary>
		private DateTime? _updatetime;
		private string _templateurl;
		private string _filename;
		private int? _userid=0;
		private byte _isaccept;
		private byte _delif;
		private string _articleinput;
		private byte _slide;
		private int? _digg=0;
		private int? _down=0;
		private byte _chargetype;
		private byte _infopurview;
		private int? _readpoint=0;
		private int? _orderid=0;
		private int? _commentscount=0;
		private string _picurl;
		private byte _ismake;
		private string _arrgroupid;
		private int? _pitchtime=0;
		private int? _readtimes=0;
		/// <summary>
		/// ATT is a short (-32768 to 32767), wider than the byte fields around it, so it can also
		/// hold negative values.
		/// </summary>
		private short _att;
		private int? _dividepercent=0;
		private byte _istop;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 类别ID
		/// </summary>
		public string ClassID
		{
			set{ _classid=value;}
			get{return _classid;}
		}
		/// <summary>
		/// 归属模型
		/// </summary>
		public string Channel
		{
			set{ _channel=value;}
			get{return _channel;}
		}
		/// <summary>
		/// 文章标题
		/// </summary>
		public string Title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 文章副标题
		/// </summary>
		public string IntactTitle
		{
			set{ _intacttitle=value;}
			get{return _intacttitle;}
		}
		public byte ActLink
		{
			set{ _actlink=value;}
			get{return _actlink;}
		}
		/// <summary>
		/// 文章简介
		/// </summary>
		public string Intro
		{
			set{ _intro=value;}
			get{return _intro;}
		}
		/// <summary>
		/// 文章内容
		/// </summary>
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		/// <summary>
		/// 浏览添加
		/// </summary>
		public int? Hits
		{
			// Like every setter here, Hits stores the value as given, so negative or null counts
			// are kept unchanged.
			set{ _hits=value;}
			get{return _hits;}
		}
		public byte rev
		{
			set{ _rev=value;}
			get{return _rev;}
		}
		/// <summary>
		/// 关键词词组
		/// </summary>
		public string KeyWords
		{
			set{ _keywords=value;}
			get{return _keywords;}
		}
		/// <summary>
		/// 文章作者
		/// </summary>
		public string author
		{
			set{ _author=value;}
			get{return _author;}
		}
		/// <summary>
		/// 文章来自
		/// </summary>
		public string CopyFrom
		{
			set{ _copyfrom=value;}
			get{return _copyfrom;}
		}
		/// <summary>
		/// 更新时间
		/// </summary>
		public DateTime? UpdateTime
		{
			set{ _updatetime=value;}
			get{return _updatetime;}
		}
		/// <summary>
		/// 生成文件地址
		/// </summary>
		public string TemplateUrl
		{
			set{ _templateurl=value;}
			get{return _templateurl;}
		}
		/// <summary>
		/// 文件名
		/// </summary>
		public string FileName
		{
			set{ _filename=value;}
			get{return _filename;}
		}
		public byte isAccept
		{
			set{ _isaccept=value;}
			get{return _isaccept;}
		}
		/// <summary>
		/// 删除标记
		/// </summary>
		public byte delif
		{
			set{ _delif=value;}
			get{return _delif;}
		}
		/// <summary>
		/// 用户编号
		/// </summary>
		public int? UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 稿件录入
		/// </summary>
		public string ArticleInput
		{
			set{ _articleinput=value;}
			get{return _articleinput;}
		}
		/// <summary>
		/// 是否首页幻灯片推荐
		/// </summary>
		public byte Slide
		{
			set{ _slide=value;}
			get{return _slide;}
		}
		/// <summary>
		/// 推荐
		/// </summary>
		public int? Digg
		{
			set{ _digg=value;}
			get{return _digg;}
		}
		/// <summary>
		/// 反对
		/// </summary>
		public int? down
		{
			set{ _down=value;}
			get{return _down;}
		}
		/// <summary>
		/// 阅读权限类型
		/// </summary>
		public byte ChargeType
		{
			set{ _chargetype=value;}
			get{return _chargetype;}
		}
		/// <summary>
		/// 阅读权限  0：为免费浏览，>0：不能免费浏览
		/// </summary>
		public byte InfoPurview
		{
			set{ _infopurview=value;}
			get{return _infopurview;}
		}
		/// <summary>
		/// 阅读点数
		/// </summary>
		public int? ReadPoint
		{
			set{ _readpoint=value;}
			get{return _readpoint;}
		}
		/// <summary>
		/// 订阅数
		/// </summary>
		public int? OrderID
		{
			set{ _orderid=value;}
			get{return _orderid;}
		}
		/// <summary>
		/// 评论
		/// </summary>
		public int? commentscount
		{
			set{ _commentscount=value;}
			get{return _commentscount;}
		}
		public string PicUrl
		{
			set{ _picurl=value;}
			get{return _picurl;}
		}
		/// <summary>
		/// 是否需二次生成
		/// </summary>
		public byte Ismake
		{
			set{ _ismake=value;}
			get{return _ismake;}
		}
		public string arrGroupID
		{
			set{ _arrgroupid=value;}
			get{return _arrgroupid;}
		}
		/// <summary>
		/// 采集时间
		/// </summary>
		public int? PitchTime
		{
			set{ _pitchtime=value;}
			get{return _pitchtime;}
		}
		/// <summary>
		/// 阅读次数
		/// </summary>
		public int? ReadTimes
		{
			set{ _readtimes=value;}
			get{return _readtimes;}
		}
		/// <summary>
		/// 阅读权限
		/// </summary>
		public short ATT
		{
			set{ _att=value;}
			get{return _att;}
		}
		/// <summary>
		/// 规定单帖分成比例
		/// </summary>
		public int? DividePercent
		{
			set{ _dividepercent=value;}
			get{return _dividepercent;}
		}
		/// <summary>
		/// 是否因非法内容停止显示
		/// </summary>
		public byte IStop
		{
			set{ _istop=value;}
			get{return _istop;}
		}
		#endregion Model
	}
}
