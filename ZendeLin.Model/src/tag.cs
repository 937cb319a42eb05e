using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 标签
	/// </summary>
	[Serializable]
	public class tag
	{
		public tag()
		{}
		#region Model
		private string _id = "";
		private string _name = "";
		private string _nick = "";
		private int _type;
		private string _context = "";
		private DateTime _addtime = DateTime.Now;
		private string _origin = "";
		private string _suborigin = "";
		private string _tagparameter = "";
		/// <summary>
		/// 标签ID
		/// </summary>
		public string id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 标签名称，如{$ltcms_名称}
		/// </summary>
		public string name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 调用别名
		/// </summary>
		public string nick
		{
			set{ _nick=value;}
			get{return _nick;}
		}
		/// <summary>
		/// 标签类型ID
		/// </summary>
		public int type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 生成的模板代码
		/// </summary>
		public string context
		{
			set{ _context=value;}
			get{return _context;}
		}
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime addtime
		{
			set{ _addtime=value;}
			get{return _addtime;}
		}
		/// <summary>
		/// 原始内容
		/// </summary>
		public string origin
		{
			set{ _origin=value;}
			get{return _origin;}
		}
		/// <summary>
		/// 原始子内容
		/// </summary>
		public string suborigin
		{
			set{ _suborigin=value;}
			get{return _suborigin;}
		}
		/// <summary>
		/// 标签参数(以§分隔)
		/// </summary>
		public string tagparameter
		{
			set{ _tagparameter=value;}
			get{return _tagparameter;}
		}
		#endregion Model

	}
}
