/*
 * Forwards tag type queries (a list by where text, an id by name, an existence check, one model by
 * id) to the data access object from GetDB.Createtag_type. The class implements Itag_type itself,
 * so it can be used wherever that interface is expected.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 标签类型
    /// </summary>
    public class tag_type : Itag_type
    {
        private readonly Itag_type dal = GetDB.Createtag_type();

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 名称对应的类型ID
        /// </summary>
        public int GetTypeID(string name)
        {
            return dal.GetTypeID(name);
        }

        /// <summary>
        /// 是否存在该类型
        /// </summary>
        public bool Exists(int id)
        {
            return dal.Exists(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.tag_type GetModel(int id)
        {
            return dal.GetModel(id);
        }
    }
}
