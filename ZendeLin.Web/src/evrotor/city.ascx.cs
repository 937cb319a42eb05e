/*
 * Cascading five-level region picker. Five drop-down lists are filled from article categories:
 * each list's choice loads the children of the next through GetChildList, and deeper lists are
 * reset to a "--请选择--" placeholder with value 0. SelectValue reports the deepest non-zero choice.
 * Setting it walks the lists top-down, selecting the given id or its nearest ancestor present in
 * each list and firing the change handler, so the next list is bound before it is searched.
 * Page_Load binds the top list only on a first request with no value already set, which keeps a
 * value the host page assigned earlier in the request; SelectText joins the chosen titles.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class City : System.Web.UI.UserControl
    {
        /// <summary>
        /// Top of the chain, bound from the children of category 0; the other four lists start with
        /// only the placeholder.
        /// </summary>
        protected DropDownList ddlInternational;
        protected DropDownList ddlProvince;
        protected DropDownList ddlCity;
        protected DropDownList ddlCounty;
        protected DropDownList ddlCountry;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The host page's Load runs before this control's, so a SelectValue already set there
            // makes this skip InitData and keep that selection.
            if (!Page.IsPostBack)
            {
                if (SelectValue == 0)
                {
                    InitData();
                }
            }
        }

        /// <summary>
        /// 初始化绑定
        /// </summary>
        private void InitData()
        {

            // Once filled, the top list is only reset to its first item, the placeholder, and is
            // not queried again.
            if (ddlInternational.Items.Count > 0)
            {
                ddlInternational.SelectedIndex = 0;
            }
            else
            {
                ZendeLin.BLL.article_category category = new ZendeLin.BLL.article_category();
                DataTable dt = category.GetChildList(0, 12);
                ddlInternational.DataSource = dt;
                ddlInternational.DataTextField = "title";
                ddlInternational.DataValueField = "id";
                ddlInternational.DataBind();
                ddlInternational.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
            }


            // All lower levels go back to only the placeholder, since their contents depend on the
            // top choice.
            ddlProvince.Items.Clear();
            ddlProvince.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 

            ddlCity.Items.Clear();
            ddlCity.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 

            ddlCounty.Items.Clear();
            ddlCounty.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 

            ddlCountry.Items.Clear();
            ddlCountry.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
        }

        /// <summary>
        /// Raised after any list changes, with a null sender; it is also raised while the
        /// SelectValue setter cascades.
        /// </summary>
        public event EventHandler SelectChangedEvent;
        /// <summary>
        /// Shared change handler: the sender's ID decides which list is refilled and which deeper
        /// lists are cleared. For example, choosing a province fills the cities and resets the
        /// counties and the last list. A change in ddlCountry matches no case and only raises the
        /// event.
        /// </summary>
        protected void ddlProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList dropDownList = (DropDownList)sender;
            switch (dropDownList.ID)
            {
                case "ddlInternational":
                    SelectChanged(dropDownList, ddlProvince);
                    ddlCity.Items.Clear();
                    ddlCity.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    ddlCounty.Items.Clear();
                    ddlCounty.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    ddlCountry.Items.Clear();
                    ddlCountry.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    break;
                case "ddlProvince":
                    SelectChanged(dropDownList, ddlCity);
                    ddlCounty.Items.Clear();
                    ddlCounty.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    ddlCountry.Items.Clear();
                    ddlCountry.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    break;
                case "ddlCity":
                    SelectChanged(dropDownList, ddlCounty);
                    ddlCountry.Items.Clear();
                    ddlCountry.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
                    break;
                case "ddlCounty":
                    SelectChanged(dropDownList, ddlCountry);
                    break;
            }

            if (SelectChangedEvent != null)
                SelectChangedEvent(null, e);
        }

        private void SelectChanged(DropDownList nowDropDownList, DropDownList nextDropDownList)
        {
            nextDropDownList.Items.Clear();
            nextDropDownList.SelectedValue = null; //放弃上次的选中值，否则绑定新项时抛出异常
            // With the placeholder or nothing chosen, the next list gets just the placeholder.
            if (ReturnSelectValue(nowDropDownList) > 0)
            {
                ZendeLin.BLL.article_category category = new ZendeLin.BLL.article_category();
                DataTable dt = category.GetChildList(ReturnSelectValue(nowDropDownList), 12);
                nextDropDownList.DataSource = dt;
                nextDropDownList.DataTextField = "title";
                nextDropDownList.DataValueField = "Id";
                nextDropDownList.DataBind();
            }

            // Inserted after binding so the placeholder is always item 0.
            nextDropDownList.Items.Insert(0, new ListItem("--请选择--", "0")); //添加默认值 
        }

        /// <summary>
        /// 设置/获取被选中的数值-会判断赋值不为零
        /// </summary>
        public int SelectValue
        {
            get
            {
                // The deepest level wins: with province 5 and city 17 chosen and the county at the
                // placeholder, this returns 17; all placeholders return 0.
                if (ReturnSelectValue(ddlCountry) > 0)
                {
                    return ReturnSelectValue(ddlCountry);
                }
                else if (ReturnSelectValue(ddlCounty) > 0)
                {
                    return ReturnSelectValue(ddlCounty);
                }
                else if (ReturnSelectValue(ddlCity) > 0)
                {
                    return ReturnSelectValue(ddlCity);
                }
                else if (ReturnSelectValue(ddlProvince) > 0)
                {
                    return ReturnSelectValue(ddlProvince);
                }
                else if (ReturnSelectValue(ddlInternational) > 0)
                {
                    return ReturnSelectValue(ddlInternational);
                }

                return 0;
            }
            set
            {
                // An empty province list means nothing has been bound yet, so the chain is
                // initialised before it is searched.
                if (ddlProvince.Items.Count == 0)
                {
                    InitData();
                }
                //如果赋值为0则直接返回
                if (value == 0)
                {
                    //如果是回发数据则重新赋值
                    if (Page.IsPostBack)
                        InitData();
                    return;
                }

                bool isNow;
                // At each level the walk either finds the value itself (isNow true, stop), finds
                // an ancestor of it and cascades to the next level, or fails and stops. Example:
                // city 17 under province 5 under region 2 selects 2 here, 5 in ddlProvince, then
                // 17 in ddlCity, where isNow ends the walk.
                if (!SelectDllValue(ddlInternational, value, out isNow))
                {
                    return;
                }
                if (isNow)
                {
                    return;
                }

                if (!SelectDllValue(ddlProvince, value, out isNow))
                {
                    return;
                }
                if (isNow)
                {
                    return;
                }

                if (!SelectDllValue(ddlCity, value, out isNow))
                {
                    return;
                }
                if (isNow)
                {
                    return;
                }

                if (!SelectDllValue(ddlCounty, value, out isNow))
                {
                    return;
                }
                if (isNow)
                {
                    return;
                }

                if (!SelectDllValue(ddlCountry, value, out isNow))
                {
                    return;
                }
                if (isNow)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 获取选中项文本
        /// </summary>
        public string SelectText
        {
            get
            {
                // A list with no selected item adds null, which string concatenation treats as
                // empty.
                var text = ddlInternational.SelectedItem?.Text + ddlProvince.SelectedItem?.Text + ddlCity.SelectedItem?.Text + ddlCounty.SelectedItem?.Text + ddlCountry.SelectedItem?.Text;
                // Removes the placeholder text "--请选择--"; hyphens inside real titles are removed
                // as well.
                return text.Replace("-", "").Replace("请选择", "");
            }
        }

        /// <summary>
        /// Returns true when this list ends up selecting the value or one of its ancestors. isNow
        /// tells the caller the value itself was found, so deeper lists need not be searched.
        /// </summary>
        private bool SelectDllValue(DropDownList dropDownList, int value, out bool isNow)
        {
            isNow = false;
            if (dropDownList.Items.FindByValue(value + "") != null)
            {
                isNow = true;
                try
                {
                    dropDownList.SelectedValue = value + "";
                    // Calling the change handler directly binds the next list, so the caller can
                    // search it.
                    ddlProvince_SelectedIndexChanged(dropDownList, null);
                }
                catch (Exception ex)
                {
                    ZendeLin.Common.Log.Error(ex.ToString());
                    return false;
                }
                return true;
            }

            ZendeLin.BLL.article_category category = new ZendeLin.BLL.article_category();
            int id = value;
            int i = 0;
            while (i < 4)
            {
                // Climbs the parent chain one id per pass until an ancestor is found in this list.
                id = category.GetParentId(id);
                // A parent of 0 means the chain ran out without a match, so every list is reset
                // and the caller stops.
                if (id == 0)
                {
                    InitData();
                    return false;
                }
                if (dropDownList.Items.FindByValue(id + "") != null)
                {
                    try
                    {
                        dropDownList.SelectedValue = id + "";
                        ddlProvince_SelectedIndexChanged(dropDownList, null);
                    }
                    catch (Exception ex)
                    {
                        ZendeLin.Common.Log.Error(ex.ToString());
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The placeholder "0" and an empty value both count as 0; any other value must be an
        /// integer.
        /// </summary>
        private int ReturnSelectValue(DropDownList dropDownList)
        {
            if (!string.IsNullOrEmpty(dropDownList.SelectedValue) && dropDownList.SelectedValue != "0")
            {
                return Convert.ToInt32(dropDownList.SelectedValue);
            }
            return 0;
        }

    }
}
