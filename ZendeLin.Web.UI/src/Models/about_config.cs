/*
 * Plain data holder with an integer id, a name and an integer category id, each stored in a
 * private backing field with no checks.
 */
using System.Web;

namespace ZendeLin.Web.UI.Models
{
    public class about_config
    {
        public about_config()
		{}
          
		private int _id;
        public int id
		{
			set{ _id=value;}
			get{return _id;}
		}

        private string _name;
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }

        private int _category_id;
        public int category_id
		{
            set { _category_id = value; }
            get { return _category_id; }
		}
    }
}
