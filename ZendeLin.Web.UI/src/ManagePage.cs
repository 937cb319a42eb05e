/*
 * Base class for back-office pages. OnInit loads the signed-in manager and sends anyone unknown or
 * locked to the forms login page, with the current address as ReturnUrl. For everyone else it
 * gathers the manager's channel ids into channel_list. The helpers rely on admin_info being set:
 * GetChannelID picks a site, ChkAdminLevel ends the response unless the role grants a nav/action
 * pair, and JscriptMsg queues an alert.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using ZendeLin.Common;

namespace ZendeLin.Web.UI
{
    /// <summary>
    /// 后台管理页面基类：要求已登录且未锁定的管理员
    /// </summary>
    public class ManagePage : Page
    {
        protected int channel_id;
        /// <summary>
        /// 当前登录的管理员
        /// </summary>
        protected ZendeLin.Model.manager admin_info;
        /// <summary>
        /// 管理员可管理的站点ID(逗号分隔，用于 id in (...))
        /// </summary>
        protected string channel_list = "0";

        protected override void OnInit(EventArgs e)
        {
            UserInfo info = LoginInfo.getUserInfo();
            // Missing login info and a missing manager row both leave admin_info null, which the
            // next check treats as signed out.
            admin_info = info == null ? null : new ZendeLin.BLL.manager().GetModel(info.user_id);
            if (admin_info == null || admin_info.is_lock == 1)
            {
                // Redirect with true ends the response, so neither the channel lookup nor
                // base.OnInit runs; login.aspx returns to ReturnUrl after sign-in.
                Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + Server.UrlEncode(Request.RawUrl), true);
                return;
            }
            List<string> ids = new List<string>();
            foreach (DataRow dr in new ZendeLin.BLL.manager_category().GetList("user_id=" + admin_info.id).Tables[0].Rows)
            {
                // Several category rows can share a channel, so only the first occurrence is kept:
                // rows for channels 1, 1, 2 become "1,2".
                if (!ids.Contains(dr["channel_id"].ToString()))
                {
                    ids.Add(dr["channel_id"].ToString());
                }
            }
            // With no rows channel_list keeps "0", which GetChannelID reads as no assigned site.
            if (ids.Count > 0)
            {
                channel_list = string.Join(",", ids);
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 管理员的站点ID：可管理的第一个站点，没有则为默认站点
        /// </summary>
        protected int GetChannelID()
        {
            if (channel_list != "0")
            {
                // Takes the first id in stored order, e.g. 3 from "3,1".
                return int.Parse(channel_list.Split(',')[0]);
            }
            // Falls back to the default site from channel_category, or 0 when that model is
            // missing.
            ZendeLin.Model.channel_category model = new ZendeLin.BLL.channel_category().GetModel();
            return model == null ? 0 : model.id;
        }

        /// <summary>
        /// 检查管理员权限：超级管理员通过，其他管理员须有该导航的操作权限，否则提示并终止
        /// </summary>
        protected void ChkAdminLevel(string nav_name, string action_type)
        {
            // role_type 1 passes every check without loading a role.
            if (admin_info.role_type == 1)
            {
                return;
            }
            ZendeLin.Model.manager_role role = new ZendeLin.BLL.manager_role().GetModel(admin_info.role_id);
            if (role != null && role.manager_role_values.Exists(p => p.nav_name == nav_name && p.action_type == action_type))
            {
                return;
            }
            // Response.End stops page execution here, so code after a failed ChkAdminLevel call
            // never runs.
            Response.Write("<script type=\"text/javascript\">alert('您没有管理该页面的权限，请勿非法进入！');history.back();</script>");
            Response.End();
        }

        /// <summary>
        /// 写入管理日志
        /// </summary>
        protected void AddAdminLog(string action_type, string remark)
        {
            new ZendeLin.BLL.manager_log().Add(admin_info.id, admin_info.user_name, action_type, remark, Request.UserHostAddress);
        }

        /// <summary>
        /// 输出js提示
        /// </summary>
        /// <param name="msgtitle">提示文字</param>
        /// <param name="url">返回地址，"back"为后退</param>
        /// <param name="msgcss">提示类型(Success/Error)，本提示框不区分</param>
        protected void JscriptMsg(string msgtitle, string url, string msgcss)
        {
            string script = "alert('" + msgtitle + "');";
            // "back" steps back, another non-empty url navigates there, and null or empty only
            // shows the alert.
            if (url == "back")
            {
                script += "history.back();";
            }
            else if (!string.IsNullOrEmpty(url))
            {
                script += "location.href='" + url + "';";
            }
            // Every message uses the key JsPrint, so only the first block registered in a request
            // is emitted.
            ClientScript.RegisterClientScriptBlock(Page.GetType(), "JsPrint", script, true);
        }

        /// <summary>
        /// 频道所在站点的模板目录
        /// </summary>
        protected string getSiteTemplate(int channel_id)
        {
            return new ZendeLin.BLL.tag().getSkinName(channel_id);
        }

        /// <summary>
        /// 保存标签后重新生成标签所在站点的页面：每个页面模板在皮肤中有模板文件的，生成 aspx/站点目录/页面
        /// </summary>
        protected void tag_markAspx()
        {
            ZendeLin.BLL.tag bll = new ZendeLin.BLL.tag();
            // Site row of the tag BLL's channel: templet_path names the skin folder and build_path
            // the output folder.
            DataRow site = bll.getSite(bll.channel_id);
            string skin = site["templet_path"].ToString();
            foreach (ZendeLin.Model.url_rewrite rewrite in new ZendeLin.BLL.url_rewrite().GetList(""))
            {
                // Rewrite rules whose template file is absent from this skin are skipped.
                if (Utils.FileExists(DTKeys.webpath + "templates/" + skin + "/" + rewrite.templet))
                {
                    PageTemplate.V2GetTemplate(DTKeys.webpath, "templates", skin, rewrite.templet, rewrite.page, rewrite.inherit, site["build_path"].ToString(), 1);
                }
            }
        }
    }
}
