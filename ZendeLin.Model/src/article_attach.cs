/*
 * Serializable record for one file attached to an article and linked by article_id. It holds the
 * file's name, path, byte size, extension, download count, a source code and its creation time. It
 * has fields and pass-through properties only, with no validation.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 文章附件
	/// </summary>
	[Serializable]
	public class article_attach
	{
		public article_attach()
		{}
		#region Model
		private int _id;
		private int _article_id;
		private string _file_name = "";
		private string _file_path = "";
		/// <summary>
		/// As an int, the recorded size tops out at int.MaxValue, 2,147,483,647 bytes.
		/// </summary>
		private int _file_size;
		private string _file_ext = "";
		private int _down_num;
		/// <summary>
		/// The default 0 marks an article as the source, by the codes on the point property.
		/// </summary>
		private int _point;
		/// <summary>
		/// Read from the local clock at construction.
		/// </summary>
		private DateTime _add_time = DateTime.Now;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 文章ID
		/// </summary>
		public int article_id
		{
			set{ _article_id=value;}
			get{return _article_id;}
		}
		/// <summary>
		/// 文件名
		/// </summary>
		public string file_name
		{
			set{ _file_name=value;}
			get{return _file_name;}
		}
		/// <summary>
		/// 文件路径
		/// </summary>
		public string file_path
		{
			set{ _file_path=value;}
			get{return _file_path;}
		}
		/// <summary>
		/// 文件大小(字节)
		/// </summary>
		public int file_size
		{
			set{ _file_size=value;}
			get{return _file_size;}
		}
		/// <summary>
		/// 文件扩展名
		/// </summary>
		public string file_ext
		{
			set{ _file_ext=value;}
			get{return _file_ext;}
		}
		/// <summary>
		/// 下载次数
		/// </summary>
		public int down_num
		{
			set{ _down_num=value;}
			get{return _down_num;}
		}
		/// <summary>
		/// 来源(0文章1扩展字段2友情链接)
		/// </summary>
		public int point
		{
			set{ _point=value;}
			get{return _point;}
		}
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime add_time
		{
			set{ _add_time=value;}
			get{return _add_time;}
		}
		#endregion Model

	}
}
