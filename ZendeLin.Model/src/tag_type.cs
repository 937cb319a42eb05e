/*
 * Serializable tag type: id, display title and a name used as the edit page suffix. For example,
 * name "x" gives tags_edit_x.aspx.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 标签类型
	/// </summary>
	[Serializable]
	public class tag_type
	{
		public tag_type()
		{}
		#region Model
		private int _id;
		private string _title = "";
		private string _name = "";
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 类型名称
		/// </summary>
		public string title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 编辑页后缀(tags_edit_名称.aspx)
		/// </summary>
		public string name
		{
			set{ _name=value;}
			get{return _name;}
		}
		#endregion Model

	}
}
