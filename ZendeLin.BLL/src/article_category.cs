/*
 * Business-layer wrapper for categories. Every method forwards its arguments and results unchanged
 * to the Iarticle_category instance from GetDB.Createarticle_category. It adds no validation, so
 * ids that do not exist and raw filter values reach the data layer as given.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 栏目
    /// </summary>
    public class article_category : Iarticle_category
    {
        /// <summary>
        /// One data instance per article_category object, created when the object is built.
        /// </summary>
        private readonly Iarticle_category dal = GetDB.Createarticle_category();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.article_category model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 修改一列数据
        /// </summary>
        public void UpdateField(int id, string strValue)
        {
            dal.UpdateField(id, strValue);
        }

        /// <summary>
        /// 删除栏目及其子栏目
        /// </summary>
        public void Delete(int id)
        {
            dal.Delete(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.article_category GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 父栏目ID
        /// </summary>
        public int GetParentId(int id)
        {
            return dal.GetParentId(id);
        }

        /// <summary>
        /// 直接子栏目
        /// </summary>
        public DataTable GetChildList(int parent_id, int channel_id)
        {
            return dal.GetChildList(parent_id, channel_id);
        }

        /// <summary>
        /// 栏目树
        /// </summary>
        public DataTable GetList(int parent_id, int channel_id, int is_weike)
        {
            // is_weike is passed through as an int alongside the parent and channel ids; this
            // layer gives it no meaning of its own.
            return dal.GetList(parent_id, channel_id, is_weike);
        }
    }
}
