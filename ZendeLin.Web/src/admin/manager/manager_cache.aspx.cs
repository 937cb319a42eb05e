/*
 * Admin page that lists every entry in the ASP.NET application cache and lets the user remove
 * checked entries or clear the whole cache. The list is built only on the first load; both buttons
 * then show a message that points back to this page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ZendeLin.Common;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ZendeLin.Web.admin.manager
{
    public class manager_cache : Web.UI.ManagePage
    {
        protected HtmlForm form1;
        protected LinkButton btnDelete;
        protected LinkButton btnClear;
        protected Repeater rptList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                RptBind();
            }
        }

        #region 数据绑定=================================
        private void RptBind()
        {
            Dictionary<string, string> NewLs = new Dictionary<string, string>();

            //动态将所有Cache内容显示出来。
            System.Web.Caching.Cache Cache = System.Web.HttpContext.Current.Cache;
            // Cache keys are unique, so adding each entry to the dictionary never meets a
            // duplicate key. Each value is shown through its ToString result.
            foreach (System.Collections.DictionaryEntry de in Cache)
            {
                NewLs.Add(de.Key.ToString(), de.Value.ToString());
            }
            rptList.DataSource = NewLs;
            rptList.DataBind();
        }
        #endregion

        #region 批量删除=================================
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            int sucCount = 0;
            // Each row's cache key comes from its hidden field, and only checked rows are removed.
            // The count tallies removals requested, whether or not a key was still present.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hidKey")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    CacheHelper.Remove(id);
                    sucCount++;
                }
            }
            JscriptMsg("删除缓存成功" + sucCount + "条！", "manager_cache.aspx", "Success");
        }
        #endregion

        #region 清除缓存=================================
        protected void btnClear_Click(object sender, EventArgs e)
        {
            CacheHelper.RemoveAll();
            JscriptMsg("删除缓存成功！", "manager_cache.aspx", "Success");
        }
        #endregion
    }
}
