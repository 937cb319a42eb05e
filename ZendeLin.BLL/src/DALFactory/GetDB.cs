/*
 * A factory that hands out data-access classes behind their IDAL interfaces, so callers depend
 * only on the interfaces. Each method builds a new instance on every call and caches nothing.
 * Changing which class backs an interface means editing just its one method.
 */
using ZendeLin.IDAL;

namespace ZendeLin.DALFactory
{
    /// <summary>
    /// 数据访问类工厂
    /// </summary>
    public static class GetDB
    {
        public static Imanager Createmanager()
        {
            return new ZendeLin.DAL.manager();
        }

        public static Imanager_role Createmanager_role()
        {
            return new ZendeLin.DAL.manager_role();
        }

        public static Imanager_role_value Createmanager_role_value()
        {
            return new ZendeLin.DAL.manager_role_value();
        }

        public static Imanager_category Createmanager_category()
        {
            return new ZendeLin.DAL.manager_category();
        }

        public static Imanager_log Createmanager_log()
        {
            return new ZendeLin.DAL.manager_log();
        }

        public static Ichannel_category Createchannel_category()
        {
            return new ZendeLin.DAL.channel_category();
        }

        public static Ichannel Createchannel()
        {
            return new ZendeLin.DAL.channel();
        }

        public static Iarticle_category Createarticle_category()
        {
            return new ZendeLin.DAL.article_category();
        }

        /// <summary>
        /// A new instance on every call, but all siteconfig instances share one static lock, so
        /// saves still take turns.
        /// </summary>
        public static Isiteconfig Createsiteconfig()
        {
            return new ZendeLin.DAL.siteconfig();
        }

        /// <summary>
        /// Each new url_rewrite resolves the urls.config path in its field initializer, so every
        /// call resolves the path again.
        /// </summary>
        public static Iurl_rewrite Createurl_rewrite()
        {
            return new ZendeLin.DAL.url_rewrite();
        }

        public static Iarticle Createarticle()
        {
            return new ZendeLin.DAL.article();
        }

        public static Iarticle_attribute_field Createarticle_attribute_field()
        {
            return new ZendeLin.DAL.article_attribute_field();
        }

        public static Iarticle_attach Createarticle_attach()
        {
            return new ZendeLin.DAL.article_attach();
        }

        public static Icategory_fields Createcategory_fields()
        {
            return new ZendeLin.DAL.category_fields();
        }

        public static Iextconfig Createextconfig()
        {
            return new ZendeLin.DAL.extconfig();
        }

        public static Iusers Createusers()
        {
            return new ZendeLin.DAL.users();
        }

        public static Iorders Createorders()
        {
            return new ZendeLin.DAL.orders();
        }

        public static Iarticle_comment Createarticle_comment()
        {
            return new ZendeLin.DAL.article_comment();
        }

        /// <summary>
        /// A new instance on every call, but all tag instances share a static serializer and a
        /// static lock.
        /// </summary>
        public static Itag Createtag()
        {
            return new ZendeLin.DAL.tag();
        }

        public static Itag_type Createtag_type()
        {
            return new ZendeLin.DAL.tag_type();
        }

        /// <summary>
        /// plugin holds no fields, so instances differ only by reference.
        /// </summary>
        public static Iplugin Createplugin()
        {
            return new ZendeLin.DAL.plugin();
        }

        public static Iplugins Createplugins()
        {
            return new ZendeLin.DAL.plugins();
        }

        public static Iplugins_menu Createplugins_menu()
        {
            return new ZendeLin.DAL.plugins_menu();
        }
    }
}
