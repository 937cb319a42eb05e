/*
 * Serves two admin actions over the attachment table, open only to a logged-in manager with
 * is_lock other than 1 and role_type 1. Both actions scan four sources in turn. Every file under
 * ~/upload/ is recorded with article_id 0, and references found in articles, custom category
 * fields (point 1) and link plugin entries (point 2) are recorded under their owning id.
 * update_attach first calls DeleteAll with an empty condition and stops after the scans.
 * clear_attach then deletes the file of each row with article_id 0 and a positive size. Both
 * remove empty upload directories and answer with a small JSON status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using ZendeLin.Common;
using ZendeLin.BLL;
using ZendeLin.Model;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.tools
{
    /// <summary>
    /// 附件管理处理程序
    /// </summary>
    public class attach_ajax : IHttpHandler
    {
        private string webpath = "/";
        public void ProcessRequest(HttpContext context)
        {
            // webpath is read before any helper runs, because the helpers prefix stored paths with
            // it.
            webpath = DTKeys.webpath;
            //须已登录的超级管理员：清除和重置附件涉及全部站点的上传文件
            UserInfo info = LoginInfo.getUserInfo();
            // With no login info the lookup is skipped and admin is null. One rejection therefore
            // covers anonymous, unknown, locked and non-role-1 users, all answered with status 0.
            Model.manager admin = info == null ? null : new BLL.manager().GetModel(info.user_id);
            if (admin == null || admin.is_lock == 1 || admin.role_type != 1)
            {
                context.Response.Write("{\"status\":0, \"msg\":\"尚未登录或没有权限！\"}");
                return;
            }
            string action = DTRequest.GetQueryString("action");
            // A missing or unrecognised action falls through the switch, and the response body
            // stays empty.
            switch (action)
            {
                //清除文件
                case "manager_clear":
                    clear_attach(context);
                    break;
                //重置附件
                case "update_attach":
                    update_attach(context);
                    break;

            }
        }

        /// <summary>
        /// 强制更新附件列表
        /// </summary>
        protected void update_attach(HttpContext context)
        {
            BLL.article_attach bll = new BLL.article_attach();
            bll.DeleteAll("");
            //获取上传目录中所有文件
            get_upload_list();
            //获取Article表中content及img_url字段
            get_table_list();
            //获取自定义字段
            BLL.category_fields fbll = new BLL.category_fields();
            // Custom category fields are recorded with point 1. The returned table must have id
            // and img_url columns, because get_attach_list reads both.
            DataTable cdt = fbll.GetList("");
            get_attach_list(cdt, 1);
            //获取友情链接logo图片
            BasePage ipage = new BasePage();
            // Link logos come from a plugin method called by name through
            // BasePage.get_plugin_method with the arguments 0 and "". They are recorded with point
            // 2, so this table also needs id and img_url columns.
            DataTable ldt = ipage.get_plugin_method("ZendeLin.Web.Plugin.Link", "link", "get_link_list", new Object[] { 0, "" });
            get_attach_list(ldt, 2);

            //删除空目录
            string UploadPath = Utils.GetMapPath("~/upload/");
            Utils.DeleteEmplyDirectories(UploadPath);

            context.Response.Write("{\"status\":1, \"msg\":\"更新成功！\"}");
        }

        /// <summary>
        /// 清理附件方法
        /// </summary>
        protected void clear_attach(HttpContext context)
        {
            // acount counts each file whose DeleteFile call returned without throwing.
            int acount = 0;
            //获取上传目录中所有文件
            get_upload_list();
            //获取Article表中content及img_url字段
            get_table_list();
            //获取自定义字段
            BLL.category_fields fbll = new BLL.category_fields();
            DataTable cdt = fbll.GetList("");
            get_attach_list(cdt, 1);
            //获取友情链接logo图片
            BasePage ipage = new BasePage();
            DataTable ldt = ipage.get_plugin_method("ZendeLin.Web.Plugin.Link", "link", "get_link_list", new Object[] { 0, "" });
            get_attach_list(ldt, 2);

            BLL.article_attach patt = new BLL.article_attach();
            //获取需要删除的附件(未被引用的附件)
            DataTable dt = patt.GetList(0, " article_id=0 and file_size>0", " id desc ").Tables[0];
            // The candidates are rows with article_id 0 and a positive file_size, newest id first.
            // An empty result skips straight to the directory cleanup and reports 0 files.
            if (dt.Rows.Count > 0)
            {
                // The try wraps the whole loop, so the first failing delete stops it, logs only
                // the message and answers status 0. Files already deleted stay deleted, and the
                // empty-directory step is skipped.
                try
                {
                    //循环删除附件
                    foreach (DataRow row in dt.Rows)
                    {
                        // file_path is stored relative, for example "upload/img/a.jpg", so webpath
                        // is prefixed before the delete.
                        Utils.DeleteFile(webpath + row["file_path"].ToString());
                        acount++;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message);
                    context.Response.Write("{\"status\":0, \"msg\":\"清除失败！\"}");
                    return;
                }

            }

            //删除空目录
            string UploadPath = Utils.GetMapPath("~/upload/");
            Utils.DeleteEmplyDirectories(UploadPath);

            context.Response.Write("{\"status\":1, \"msg\":\"成功清除" + acount + "个附件！\"}");
        }


        /// <summary>
        /// 获取附件信息
        /// </summary>
        /// <param name="dt">取了id和img_url的DataTable对象</param>
        /// <param name="point">提取方式(1字段取得，2表取得，3单个)</param>
        /// <returns></returns>
        protected List<Model.article_attach> get_attach_list(DataTable dt, int point)
        {
            // Records every row whose img_url contains "upload", cutting the value at the first
            // "upload"; for example, "/upload/img/a.jpg" becomes "upload/img/a.jpg". Other rows
            // are skipped. The id column must parse as an int, or int.Parse throws. The size is
            // read from webpath plus the cut path, and point tags the source. The whole batch goes
            // to bll.Add in one call, and the list is also returned.
            int result = 0;
            List<Model.article_attach> listModel = new List<Model.article_attach>();
            string file_name = string.Empty;
            string file_ext = string.Empty;
            int file_size = 0;
            //循环插入图片
            foreach (DataRow dr in dt.Rows)
            {
                int id = int.Parse(dr["id"].ToString());
                string img_url = dr["img_url"].ToString();
                if (!string.IsNullOrEmpty(img_url) && img_url.IndexOf("upload") >= 0)
                {
                    img_url = img_url.Substring(img_url.IndexOf("upload"));
                    file_name = Utils.GetFileName(img_url);
                    file_ext = Utils.GetFileExt(img_url);
                    file_size = Utils.GetFileSize(webpath + img_url);
                    listModel.Add(new Model.article_attach
                    {
                        article_id = id,
                        file_name = file_name,
                        file_path = img_url,
                        file_size = file_size,
                        file_ext = file_ext,
                        point = point,
                        down_num = 0
                    });
                }
            }
            //批量插入
            BLL.article_attach bll = new BLL.article_attach();
            result = bll.Add(listModel);
            return listModel;
        }

        /// <summary>
        /// 获取文章表中的附件信息
        /// </summary>
        /// <returns></returns>
        protected List<Model.article_attach> get_table_list()
        {
            // Reads all article rows with id>0 and records two kinds of reference per row. The
            // first is img_url, cut at "upload" as in get_attach_list. The second is every src or
            // href in content that starts with the {webpath} marker. All are recorded with point 0
            // under the article's id and inserted in one batch.
            int result = 0;
            BLL.article abll = new BLL.article();
            DataTable adt = abll.GetList(0, " id>0 ", " is_top desc,sort_id asc,add_time desc").Tables[0];
            List<Model.article_attach> listModel = new List<Model.article_attach>(); //附件对象
            string file_name = string.Empty;
            string file_ext = string.Empty;
            int file_size = 0;
            //循环插入图片
            foreach (DataRow dr in adt.Rows)
            {
                int id = int.Parse(dr["id"].ToString());
                string img_url = dr["img_url"].ToString();
                string content = dr["content"].ToString();
                //图片类型
                if (!string.IsNullOrEmpty(img_url) && img_url.IndexOf("upload") >= 0)
                {
                    img_url = img_url.Substring(img_url.IndexOf("upload"));
                    file_name = Utils.GetFileName(img_url);
                    file_ext = Utils.GetFileExt(img_url);
                    file_size = Utils.GetFileSize(webpath + img_url);
                    listModel.Add(new Model.article_attach
                    {
                        article_id = id,
                        file_name = file_name,
                        file_path = img_url,
                        file_size = file_size,
                        file_ext = file_ext,
                        point = 0,
                        down_num = 0
                    });
                }
                if (content.IndexOf("{webpath}") > 0)
                {
                    // Group 2 is the text between {webpath} and the closing quote. For example,
                    // src="{webpath}upload/img/a.png" gives "upload/img/a.png". Matching ignores
                    // case, so SRC and HREF count too.
                    MatchCollection matches = Regex.Matches(content, @"(src|href)=""\{webpath\}([\s\S]*?)""", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match in matches)
                    {
                        img_url = match.Groups[2].ToString();
                        img_url = img_url.Replace("{webpath}", string.Empty);
                        file_name = Utils.GetFileName(img_url);
                        file_ext = Utils.GetFileExt(img_url);
                        // A path that already starts with "/" is sized as it stands. Any other
                        // path is prefixed with webpath first.
                        if (img_url.Substring(0, 1) == "/")
                        {
                            file_size = Utils.GetFileSize(img_url);
                        }
                        else
                        {
                            file_size = Utils.GetFileSize(webpath + img_url);
                        }
                        listModel.Add(new Model.article_attach
                        {
                            article_id = id,
                            file_name = file_name,
                            file_path = img_url,
                            file_size = file_size,
                            file_ext = file_ext,
                            point = 0,
                            down_num = 0
                        });
                    }
                }
            }
            //批量插入
            BLL.article_attach bll = new BLL.article_attach();
            result = bll.Add(listModel);
            return listModel;
        }

        /// <summary>
        /// 获取上传目录文件返回附件对象列表
        /// </summary>
        protected List<Model.article_attach> get_upload_list()
        {
            // Lists every file under the mapped ~/upload/ folder, including subfolders, and
            // records each with article_id 0 and its creation time. It then removes empty
            // directories and inserts the batch.
            List<Model.article_attach> listModel = new List<Model.article_attach>(); //附件对象
            string file_name = string.Empty;
            string file_ext = string.Empty;
            int file_size = 0;
            string UploadPath = Utils.GetMapPath("~/upload/");
            System.IO.DirectoryInfo thisDIR = new System.IO.DirectoryInfo(UploadPath);
            System.IO.FileInfo[] filelist = thisDIR.GetFiles("*", System.IO.SearchOption.AllDirectories);
            foreach (System.IO.FileInfo f in filelist)
            {
                file_name = f.Name;
                // Files named Thumbs.db, as judged by Utils.strCompare, are deleted from disk and
                // not recorded.
                if (Utils.strCompare(file_name, "Thumbs.db"))
                {
                    Utils.DeleteFile(webpath + getFilePath(f.FullName));
                    continue;
                }
                // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
                // bytes, which ends the whole request with that exception.
                file_size = Convert.ToInt32(f.Length);
                file_ext = f.Extension;
                // The extension loses its dot, so ".jpg" is stored as "jpg". file_path comes from
                // getFilePath.
                listModel.Add(new Model.article_attach
                {
                    article_id = 0,
                    file_name = file_name,
                    file_path = getFilePath(f.FullName),
                    file_size = file_size,
                    file_ext = file_ext.Replace(".", string.Empty),
                    point = 0,
                    down_num = 0,
                    add_time = f.CreationTime
                });
            }

            //删除空目录
            Utils.DeleteEmplyDirectories(UploadPath);

            //批量插入
            BLL.article_attach bll = new BLL.article_attach();
            bll.Add(listModel);
            return listModel;
        }

        /// <summary>
        /// 格式化上传路径
        /// </summary>
        /// <param name="FullName">文件全路径</param>
        protected string getFilePath(string FullName)
        {
            return FullName.Substring(FullName.IndexOf("upload")).Replace("\\", "/");
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request, so the webpath
        /// field never carries over between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
