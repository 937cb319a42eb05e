/*
 * Holds the user id and role type that LoginInfo.getUserInfo parses from the login ticket data;
 * both stay 0 unless set.
 */
using System.Web;

namespace ZendeLin.Web.UI
{
    public class UserInfo
    {
        private int _user_id;
        public int user_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }

        private int _role_type;
        public int role_type
        {
            set { _role_type = value; }
            get { return _role_type; }
        }
    }
}
