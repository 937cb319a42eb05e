/*
 * Holds one link category as a plain data object: ID, ClassLinkName, Description and AddDate are
 * pass-through properties over private fields. ID starts at 0, while the strings and AddDate stay
 * null until they are set.
 */
using System;
namespace ZendeLin.Web.Data.Models
{
	/// <summary>
	/// 链接类别表
	/// </summary>
	[Serializable]
	public class LtLinkType
	{
		public LtLinkType()
		{}
		#region Model
		private int _id;
		private string _classlinkname;
		private string _description;
		private DateTime? _adddate;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 链接类别名称
		/// </summary>
		public string ClassLinkName
		{
			set{ _classlinkname=value;}
			get{return _classlinkname;}
		}
		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			set{ _description=value;}
			get{return _description;}
		}
		public DateTime? AddDate
		{
			set{ _adddate=value;}
			get{return _adddate;}
		}

		#endregion Model
	}
}
