/*
 * The other half of the Shenfen control: declares ddlShenfen and reads its items into a
 * value-to-text dictionary.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace ZendeLin.Web.evrotor
{
    public partial class Shenfen : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DropDownList ddlShenfen;

        public Dictionary<int, string> GetPxdx()
        {
            Dictionary<int, string> dicInfo = new Dictionary<int, string>();
            for (int i = 0; i < this.ddlShenfen.Items.Count; i++)
            {
                // Items with value "0" are skipped. Every other value must parse as an int and be
                // unique, or int.Parse or Dictionary.Add throws.
                if (this.ddlShenfen.Items[i].Value == "0")
                {
                    continue;
                }
                dicInfo.Add(int.Parse(this.ddlShenfen.Items[i].Value), this.ddlShenfen.Items[i].Text);
            }

            return dicInfo;

        }

      
    }
}
