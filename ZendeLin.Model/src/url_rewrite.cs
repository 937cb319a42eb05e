using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// URL伪静态(页面模板)
	/// </summary>
	[Serializable]
	public class url_rewrite
	{
		public url_rewrite()
		{}
		#region Model
		private string _name = "";
		private string _type = "";
		private string _page = "";
		private string _inherit = "";
		private string _templet = "";
		private string _channel = "";
		/// <summary>
		/// 名称
		/// </summary>
		public string name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 类型(index/list/detail)
		/// </summary>
		public string type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 生成的页面
		/// </summary>
		public string page
		{
			set{ _page=value;}
			get{return _page;}
		}
		/// <summary>
		/// 页面继承的类
		/// </summary>
		public string inherit
		{
			set{ _inherit=value;}
			get{return _inherit;}
		}
		/// <summary>
		/// 模板文件
		/// </summary>
		public string templet
		{
			set{ _templet=value;}
			get{return _templet;}
		}
		/// <summary>
		/// 所属频道名称
		/// </summary>
		public string channel
		{
			set{ _channel=value;}
			get{return _channel;}
		}
		#endregion Model

	}
}
