/*
 * Pass-through business layer that forwards existence checks, batch inserts and list queries for
 * role values straight to a data-access object.
 */
using System.Data;
using System.Collections.Generic;
using ZendeLin.IDAL;
using ZendeLin.DALFactory;
using ZendeLin.Model;

namespace ZendeLin.BLL
{
	/// <summary>
	/// manager_role_value
	/// </summary>
	public class manager_role_value:Imanager_role_value
	{
		/// <summary>
		/// Built per instance by GetDB. Exists, Add and GetList return whatever it returns, with
		/// nothing checked here.
		/// </summary>
		private readonly Imanager_role_value dal=GetDB.Createmanager_role_value();
		public manager_role_value()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 批量增加数据
		/// </summary>
		public int Add(List<ZendeLin.Model.manager_role_value> ls)
		{
			return dal.Add(ls);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		#endregion

	}
}
