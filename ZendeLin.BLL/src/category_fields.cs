/*
 * Business-layer wrapper that returns a filtered table of category fields by forwarding the
 * condition to the data instance from GetDB.Createcategory_fields.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 栏目自定义字段
    /// </summary>
    public class category_fields : Icategory_fields
    {
        private readonly Icategory_fields dal = GetDB.Createcategory_fields();

        /// <summary>
        /// 有图片的字段(id,img_url)
        /// </summary>
        public DataTable GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
    }
}
