/*
 * Business-layer entry for articles that adds no logic of its own. Each method passes its
 * arguments straight to the Iarticle instance that GetDB.Createarticle makes once per object, and
 * returns that result. Behaviour on ids that do not exist, empty filters or failures is therefore
 * whatever the data layer does.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 文章(课程)
    /// </summary>
    public class article : Iarticle
    {
        /// <summary>
        /// Created when the object is built, so every new article object asks the factory for its
        /// own data instance.
        /// </summary>
        private readonly Iarticle dal = GetDB.Createarticle();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.article model)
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
        /// 修改一列数据，返回是否成功
        /// </summary>
        public bool boolUpdateField(int id, string strValue)
        {
            // Performs the same update as UpdateField but hands the data layer's success flag back
            // to the caller, so a failed update can be detected.
            return dal.boolUpdateField(id, strValue);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            return dal.Delete(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.article GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得一页数据
        /// </summary>
        public DataSet GetList(int channel_id, int category_id, int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount)
        {
            // recordCount is assigned by the data layer call, and this method passes it through
            // untouched together with the page of rows.
            return dal.GetList(channel_id, category_id, pageSize, pageIndex, strWhere, filedOrder, out recordCount);
        }
    }
}
