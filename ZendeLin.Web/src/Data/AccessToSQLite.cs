/*
 * Copies the content of an older Access-based site into the SQLite database. ImportSQLite first
 * empties the target tables and resets their AUTOINCREMENT counters. It then imports article
 * categories with their articles, guestbook messages as feedback, and link categories with their
 * links. Categories are walked depth-first, and each new SQLite id is passed down so child
 * categories and articles point at it. Asset paths and embedded media links in imported HTML are
 * rewritten by replace_path and getContent along the way, with Access rows read through AccessDAL
 * and written through BLL or SQLiteDAL classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;

namespace ZendeLin.Web.Data
{
    /// <summary>
    /// 初始化数据库
    /// </summary>
    public class AccessToSQLite
    {
        public AccessToSQLite() { }

        #region 数据导入
        /// <summary>
        /// Order matters: InitSQLite runs first because every later step only inserts rows, and
        /// get_linktype_list numbers link types from 1, the same start the reset gives dt_linkType.
        /// </summary>
        [Common.Exception]
        public void ImportSQLite()
        {
            //初始化数据库
            Common.Log.Info("初始化SQLite数据库");
            InitSQLite();

            //导入文章栏目
            Common.Log.Info("文章栏目数据正在导入，请勿关闭当前窗口...");
            get_category_list();

            //导入留言内容
            Common.Log.Info("留言数据正在导入，请勿关闭当前窗口...");
            get_book_list();

            //导入友情链接
            Common.Log.Info("友情链接数据正在导入，请勿关闭当前窗口...");
            get_linktype_list();

            Common.Log.Info("数据导入成功");
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        [Common.Exception]
        private void InitSQLite()
        {
            //清空SQLite数据表，并初始化ID从1开始
            ArrayList arrSql = new ArrayList();
            // The first batch deletes every row of these tables in one ExecuteSqlTran call, except
            // dt_user_groups, where only the row with id 2 is removed and the other groups stay.
            arrSql.Add("delete from dt_linkType;");
            arrSql.Add("delete from dt_link;");
            arrSql.Add("delete from dt_feedback;");
            arrSql.Add("delete from dt_article_category;");
            arrSql.Add("delete from dt_article_attribute_value;");
            arrSql.Add("delete from dt_article_attach;");
            arrSql.Add("delete from dt_article;");
            arrSql.Add("delete from dt_manager_category;");
            arrSql.Add("delete from dt_manager_log;");
            arrSql.Add("delete from dt_user_login_log;");
            arrSql.Add("delete from dt_users;");
            arrSql.Add("delete from dt_user_groups where id=2;");

            ZendeLin.DBUtility.DbHelperSQLite.ExecuteSqlTran(arrSql);
            // Clearing lets the same list carry the second batch; without it the deletes would be
            // sent again before the counter updates.
            arrSql.Clear();

            // sqlite_sequence stores the last AUTOINCREMENT id per table, so seq=0 makes the next
            // insert into that table get id 1.
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_linkType';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_link';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_feedback';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_article_category';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_article_attribute_value';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_article_attach';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_article';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_manager_category';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_manager_log';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_user_login_log';");
            arrSql.Add("update sqlite_sequence set seq=0 where name='dt_users';");
            // dt_user_groups is set to 1 instead, so the next group inserted gets id 2, the id
            // just deleted.
            arrSql.Add("update sqlite_sequence set seq=1 where name='dt_user_groups';");
            ZendeLin.DBUtility.DbHelperSQLite.ExecuteSqlTran(arrSql);
        }

        /// <summary>
        /// 获取文章栏目表
        /// </summary>
        [Common.Exception]
        private void get_category_list()
        {
            // Reads only top-level categories (ParentID is the text '0'), sorted by Orderid and
            // then ID. For each one it adds the category, grants it to manager user 3 through
            // manager_category, adds a page article for page-type categories, imports its articles
            // and then recurses into its children.
            DataSet ds = new AccessDAL.LtClass().GetList("ParentID='0'", "Order by Orderid asc,ID asc");
            // A DataSet with no table skips the whole category import; an empty table simply loops
            // zero times.
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Model.article_category model = new Model.article_category();
                    BLL.article_category bll = new BLL.article_category();

                    // ToString on a DBNull column yields an empty string, so missing text fields
                    // import as empty strings.
                    model.title = row["ClassName"].ToString();
                    // int.Parse throws on a blank or non-numeric OrderID.
                    model.sort_id = int.Parse(row["OrderID"].ToString());
                    model.seo_title = row["seotitle"].ToString();
                    model.seo_keywords = row["ClassKeywords"].ToString();
                    model.seo_description = row["ClassDescription"].ToString();
                    model.img_url = replace_path(row["ClassPicUrl"].ToString());
                    model.content = getContent(row["content"].ToString());
                    model.template_type = get_template_type(row["ACTlink"].ToString());
                    // dh is converted by StrToInt with 1 passed as its second argument.
                    model.is_show = Common.Utils.StrToInt(row["dh"].ToString(), 1);
                    // Every imported category goes to channel 1 with a page size of 12, no call
                    // index and no link.
                    model.channel_id = 1;
                    model.call_index = "";
                    model.parent_id = 0;
                    model.link_url = "";
                    model.is_system = 0;
                    model.pagesize = 12;

                    //添加文章栏目
                    int newid = bll.Add(model);

                    //添加管理权限
                    new BLL.manager_category().Add(new Model.manager_category { category_id = newid, user_id = 3, channel_id = 1 });

                    //插入自定义页面
                    if (model.template_type == "page_list")
                    {
                        // Only ACTlink "3" yields page_list, so only those categories get a single
                        // article carrying the category's own content.
                        insert_page_content(model, newid);
                    }

                    //插入文章
                    insert_article(row["ClassID"].ToString(), newid);

                    // Recurses with the Access ClassID to find the children and with newid so they
                    // get this category as their parent.
                    get_child_list(row["ClassID"].ToString(), newid);
                }
            }
        }

        /// <summary>
        /// 插入文章子栏目
        /// </summary>
        /// <param name="ParentId"></param>
        /// <param name="parent_id"></param>
        [Common.Exception]
        private void get_child_list(string ParentId, int parent_id)
        {
            // Quotes in the id are doubled so it stays inside the SQL string literal, and null
            // becomes an empty string. Recursion goes as deep as the Access category tree.
            DataSet ds = new AccessDAL.LtClass().GetList("ParentID='" + (ParentId ?? "").Replace("'", "''") + "'", "Order by Orderid asc,ID asc");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {                  
                    // Same field mapping as for top-level categories, but parent_id is the
                    // caller's new id and no manager_category row is added.
                    Model.article_category model = new Model.article_category();
                    BLL.article_category bll = new BLL.article_category();

                    model.title = row["ClassName"].ToString();
                    model.sort_id = int.Parse(row["OrderID"].ToString());
                    model.seo_title = row["seotitle"].ToString();
                    model.seo_keywords = row["ClassKeywords"].ToString();
                    model.seo_description = row["ClassDescription"].ToString();
                    model.img_url = replace_path(row["ClassPicUrl"].ToString());
                    model.content = getContent(row["content"].ToString());
                    model.template_type = get_template_type(row["ACTlink"].ToString());
                    model.is_show = Common.Utils.StrToInt(row["dh"].ToString(), 1);
                    model.channel_id = 1;
                    model.call_index = "";
                    model.parent_id = parent_id;
                    model.link_url = "";
                    model.is_system = 0;
                    model.pagesize = 12;

                    //添加文章栏目
                    int newid = bll.Add(model);

                    //插入自定义页面
                    if (model.template_type == "page_list")
                    {
                        insert_page_content(model, newid);
                    }

                    //插入文章
                    insert_article(row["ClassID"].ToString(), newid);

                    //继续查询下级栏目
                    get_child_list(row["ClassID"].ToString(), newid);
                }
            }
        }

        /// <summary>
        /// 获取文章内容
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string getContent(string content)
        {
            // 替换flash示例：<a class="media" href="/20116/5/201152011657792.FLV">/20116/5/201152011657792.FLV</a>
            Regex re = new Regex("<a\\s+class=\"media\"\\s+href=\"([^\"]+)\">[\\s\\S]+?/a>");
            // The pattern matches an anchor with class "media", captures its href, and lazily
            // consumes up to the first following "/a>". Example: <a class="media"
            // href="/v.flv">/v.flv</a> becomes <a class="media width:700px, height:525px"
            // href="/v.flv" type="application/x-shockwave-flash" ></a>.
            foreach (Match i in re.Matches(content))
            {
                // String.Replace swaps every copy of the matched text at once, so a later
                // identical match finds nothing left to replace. The matches were all taken from
                // the original string before the loop.
                content = content.Replace(i.Groups[0].Value, string.Format("<a class=\"media width:700px, height:525px\" href=\"{0}\" type=\"application/x-shockwave-flash\" ></a>", i.Groups[1].Value));
            }

            // The {$Path} placeholder becomes {webpath}upload/, in line with the upfiles-to-upload
            // rename in replace_path.
            return content.Replace("{$Path}", "{webpath}upload/");
        }

        private string replace_path(string path)
        {
            // Replaces every occurrence, case-sensitively, not just a leading one:
            // "upfiles/2011/a.jpg" becomes "upload/2011/a.jpg".
            return path.Replace("upfiles/", "upload/");
        }

        /// <summary>
        /// 通过Access的页面名称转换为模板的页面名称
        /// </summary>
        /// <returns></returns>
        private string get_template_type(string type)
        {
            string str = string.Empty;
            // "1", "2" and any unlisted value, including an empty string, give news_list. Only "3"
            // gives page_list, which makes both category importers add a page article.
            switch (type)
            {
                case "1":
                    str = "news_list";
                    break;

                case "2":
                    str = "news_list";
                    break;

                case "3":
                    str = "page_list";
                    break;

                case "4":
                    str = "pic_list";
                    break;

                case "5":
                    str = "video_list";
                    break;

                case "6":
                    str = "down_list";
                    break;

                case "7":
                    str = "feedback_list";
                    break;

                default:
                    str = "news_list";
                    break;
            }
            return str;
        }

        /// <summary>
        /// 插入自定义页面
        /// </summary>
        /// <param name="model"></param>
        [Common.Exception]
        private void insert_page_content(Model.article_category model, int newid)
        {
            Model.article modelContent = new Model.article();
            // The page article is dated at import time and reuses the category title and its
            // already converted content.
            modelContent.add_time = DateTime.Now;
            modelContent.category_id = newid;
            modelContent.channel_id = 1;
            modelContent.title = model.title;
            modelContent.content = model.content;
            modelContent.user_name = "admin";
            // The fields dictionary holds one key per attribute field of channel 1, all with empty
            // values.
            modelContent.fields = SetFieldValues(1);

            new BLL.article().Add(modelContent);
        }

        /// <summary>
        /// 插入文章内容
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="category_id"></param>
        [Common.Exception]
        private void insert_article(string ClassID, int category_id)
        {
            DataSet ds = new AccessDAL.LtArticle().GetList(" ClassID='" + (ClassID ?? "").Replace("'", "''") + "'");
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                // One model object is reused for every row; each row reassigns the properties
                // below before Add.
                Model.article model = new Model.article();
                BLL.article bll = new BLL.article();

                foreach (DataRow row in dt.Rows)
                {
                    model.channel_id = 1;
                    model.category_id = category_id;
                    model.call_index = "";
                    model.title = row["Title"].ToString();
                    model.link_url = "";
                    model.img_url = replace_path(row["PicUrl"].ToString());
                    model.seo_title = "";
                    model.seo_keywords = "";
                    model.seo_description = "";
                    // The summary is built from the raw Content, before getContent's rewriting,
                    // passed through Htmls and then cut by CutString with 4000 and true as
                    // arguments.
                    model.zhaiyao = Common.Utils.CutString(Common.Utils.Htmls(row["Content"].ToString()), 4000, true);
                    model.content = getContent(row["Content"].ToString());
                    // OrderID, Hits, Slide and delif all go through int.Parse, so a blank or
                    // non-numeric value in any of them throws.
                    model.sort_id = int.Parse(row["OrderID"].ToString());
                    model.click = int.Parse(row["Hits"].ToString());
                    model.status = 0;
                    model.is_top = 0;
                    model.is_red = 0;
                    model.is_hot = 0;
                    model.is_slide = int.Parse(row["Slide"].ToString());
                    model.is_sys = 1;
                    model.is_msg = 0;
                    model.user_name = "admin";
                    // The Access update time becomes the creation time, and update_time is left
                    // null.
                    model.add_time = Common.Utils.StrToDateTime(row["UpdateTime"].ToString());
                    model.update_time = null;
                    model.is_weike = 0;
                    model.weike_url = "";
                    model.groupids_view = "";
                    model.vote_id = 0;
                    model.is_recyle = int.Parse(row["delif"].ToString());
                    model.comm_id = 0;
                    // SetFieldValues queries the attribute fields again for every article row.
                    model.fields = SetFieldValues(1);

                    bll.Add(model);
                }
            }
        }

        /// <summary>
        /// 设置模型内容字段可选值
        /// </summary>
        /// <param name="_channel_id"></param>
        private Dictionary<string, string> SetFieldValues(int _channel_id)
        {
            // Uses Tables[0] without checking that a table came back.
            DataTable dt = new BLL.article_attribute_field().GetList(_channel_id, "").Tables[0];
            Dictionary<string, string> hashtable = new Dictionary<string, string>();
            foreach (DataRow dr in dt.Rows)
            {
                // Dictionary.Add throws ArgumentException if two fields share a name; every value
                // starts empty.
                hashtable.Add(dr["name"].ToString(), "");
            }
            return hashtable;
        }

        /// <summary>
        /// 导入留言数据
        /// </summary>
        [Common.Exception]
        private void get_book_list()
        {
            // Reads all guestbook rows into LtBook objects first, then writes each one as a
            // Feedback row through SQLiteDAL.
            DataSet ds = new AccessDAL.LtBook().GetList(" ");
            List<Models.LtBook> modelList = new List<Models.LtBook>();
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Models.LtBook model = new Models.LtBook();
                    model.addtime = Common.Utils.StrToDateTime(row["addtime"].ToString());
                    model.hf = row["hf"].ToString();
                    model.ip = row["ip"].ToString();
                    model.mail = row["mail"].ToString();
                    model.name = row["name"].ToString();
                    model.nr = row["nr"].ToString();
                    model.qq = row["qq"].ToString();
                    // byte.Parse throws on a blank value or anything outside 0–255.
                    model.sh = byte.Parse(row["sh"].ToString());
                    model.show = row["show"].ToString();
                    model.url = row["url"].ToString();

                    modelList.Add(model);
                }

                foreach (Models.LtBook item in modelList)
                {
                    Models.Feedback model = new Models.Feedback();
                    model.channel_id = 1;
                    model.content = item.nr;
                    // show becomes is_lock through StrToInt with 1 as its second argument.
                    model.is_lock = Common.Utils.StrToInt(item.show, 1);
                    model.reply_content = item.hf;
                    model.add_time = Convert.ToDateTime(item.addtime);
                    model.reply_time = null;
                    // The poster's name fills both title and user_name, and reply_time stays null
                    // even though the reply text is copied.
                    model.title = item.name;
                    model.user_email = item.mail;
                    model.user_ip = item.ip;
                    model.user_name = item.name;
                    model.user_qq = item.qq;
                    model.user_tel = "";

                    new SQLiteDAL.Feedback().Add(model);
                }
            }
        }

        /// <summary>
        /// 获取友情链接类别
        /// </summary>
        [Common.Exception]
        private void get_linktype_list()
        {
            DataSet ds = new AccessDAL.LtLinkType().GetList("");
            if (ds.Tables.Count > 0)
            {
                List<Models.LtLinkType> modelList = new List<Models.LtLinkType>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Models.LtLinkType model = new Models.LtLinkType();
                    model.ID = int.Parse(row["ID"].ToString());
                    model.ClassLinkName = row["ClassLinkName"].ToString();
                    modelList.Add(model);
                }

                // Link types are numbered 1, 2, 3 in the order read, and each type's links get the
                // same number. If the second type read has Access ID 7, its links are fetched with
                // ClassLinkID=7 and stored with typeid 2.
                int newid = 1;
                foreach (Models.LtLinkType item in modelList)
                {
                    Models.LinkType model = new Models.LinkType();
                    model.typeid = newid;
                    model.typeName = item.ClassLinkName;
                    model.en_title = "";
                    model.channel_id = 1;

                    //添加链接类别
                    new SQLiteDAL.LinkType().Add(model);

                    //插入链接
                    get_link_list(item.ID, newid);

                    newid++;
                }
            }
        }

        /// <summary>
        /// 获取链接
        /// </summary>
        /// <param name="type_id"></param>
        [Common.Exception]
        private void get_link_list(int type_id, int newid)
        {
            // type_id is an int, so it is appended to the filter as a bare number without quotes.
            DataSet ds = new AccessDAL.LtLink().GetList(" ClassLinkID=" + type_id);
            if (ds.Tables.Count > 0)
            {
                List<Models.LtLink> modelList = new List<Models.LtLink>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Models.LtLink model = new Models.LtLink();
                    // Convert.ToDateTime on the string throws on a blank or unparsable AddDate.
                    model.AddDate = Convert.ToDateTime(row["AddDate"].ToString());
                    model.Email = row["Email"].ToString();
                    model.Logo = replace_path(row["Logo"].ToString());
                    // byte.Parse throws on a blank Locked value or one outside 0–255.
                    model.Locked = byte.Parse(row["Locked"].ToString());
                    model.Url = row["Url"].ToString();
                    model.SiteName = row["SiteName"].ToString();

                    modelList.Add(model);
                }

                foreach (Models.LtLink item in modelList)
                {
                    Models.Link model = new Models.Link();
                    model.typeid = newid;
                    model.title = item.SiteName;
                    model.img_url = item.Logo;
                    // Access list-page URLs are dropped; any other URL is kept as it is.
                    model.site_url = get_url(item.Url);
                    model.is_lock = item.Locked;
                    model.email = item.Email;
                    model.add_time = Convert.ToDateTime(item.AddDate);
                    model.en_title = "";
                    model.channel_id = 1;
                    model.is_image = 0;
                    model.is_red = 0;
                    // Every link gets sort order 99, opens with target _blank, and is stored with
                    // is_image 0.
                    model.sort_id = 99;
                    model.target = "_blank";
                    model.user_name = "";
                    model.user_tel = "";

                    new SQLiteDAL.Link().Add(model);
                }
            }
        }

        /// <summary>
        /// 转换url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string get_url(string url)
        {
            string retVal = url;
            CompareInfo cp = CultureInfo.InvariantCulture.CompareInfo;
            if (cp.IndexOf(url, "list.asp", CompareOptions.IgnoreCase) > -1)
            {
                retVal = string.Empty;
            }
            return retVal;
        }
        #endregion
    }
}
