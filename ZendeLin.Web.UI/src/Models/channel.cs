/*
 * Plain data holder for channel settings. Each value is a get/set property over a private field
 * with no validation, so any value, including null strings or a zero page size, is stored as
 * given.
 */
using System.Web;

namespace ZendeLin.Web.UI.Models
{
    public class channel
    {
        public channel()
		{ }
          
		private int _channel_id;
        public int channel_id
		{
			set{ _channel_id=value;}
			get{return _channel_id;}
		}

        private string _build_path;
        public string build_path
		{
			set{ _build_path=value;}
			get{return _build_path;}
		}

        private string _skin_name;
        public string skin_name
        {
            set { _skin_name = value; }
            get { return _skin_name; }
        }

        /// <summary>
        /// Stored as an int, not a bool; this class gives no meaning to its values.
        /// </summary>
        private int _is_default;
        public int is_default
        {
            set { _is_default = value; }
            get { return _is_default; }
        }

		private string _channel_name;
		public string channel_name
		{
			set{ _channel_name=value;}
			get{return _channel_name;}
		}

        private int _page_size;
        public int page_size
		{
			set{ _page_size=value;}
			get{return _page_size;}
		}

    }
}
