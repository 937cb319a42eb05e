/*
 * One half of a user control around ddlShenfen: it reraises selection changes and exposes the
 * selected value as an int.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public partial class Shenfen : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public event EventHandler SelectChangedEvent;
        protected void ddlShenfen_SelectedIndexChanged(object sender, EventArgs e)
        {
           // Handlers receive a null sender.
           if (SelectChangedEvent != null)
                SelectChangedEvent(null, e);
        }



        public int SelectValue
        {
            get
            {
                return Convert.ToInt32(ddlShenfen.SelectedValue);
            }
            set
            {
                try
                {
                    // DropDownList throws when given a value it does not list; the empty catch
                    // leaves the current selection instead.
                    ddlShenfen.SelectedValue = value.ToString();
                }
                catch { }
            }
        }


    }
}
