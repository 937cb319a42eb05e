/*
 * Business-layer wrapper for manager-to-category links, keyed by user, category and channel. It
 * forwards each call to a data-access object obtained once from GetDB and adds no logic of its
 * own.
 */
using System.Data;
using System.Collections.Generic;
using ZendeLin.Common;
using ZendeLin.Model;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
	/// <summary>
	/// manager_category
	/// </summary>
	public class manager_category:Imanager_category
	{
		/// <summary>
		/// Created per instance at construction. Every method here delegates to it, so all results
		/// and failures come from whatever GetDB returns.
		/// </summary>
		private readonly Imanager_category dal=GetDB.Createmanager_category();

		public manager_category()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int user_id,int category_id,int channel_id)
		{
			return dal.Exists(user_id,category_id,channel_id);
		}

		/// <summary>
		/// 批量增加数据
		/// </summary>
		public int Add(List<ZendeLin.Model.manager_category> ls)
		{
			return dal.Add(ls);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(ZendeLin.Model.manager_category model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        /// <summary>
        /// Takes the channel first and then the user, the reverse of the order Exists uses, and
        /// passes them through unchanged.
        /// </summary>
        public bool Delete(int channel_id,int user_id)
        {
            return dal.Delete(channel_id, user_id);
        }

        public string get_category_list(int channel_id, int user_id)
        {
            return dal.get_category_list(channel_id, user_id);
        }
        #endregion

    }
}
