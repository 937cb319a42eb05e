/*
 * Serializable plugin entry: its directory, an installed flag and an own-navigation flag.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 插件信息(plugin.config)
	/// </summary>
	[Serializable]
	public class plugin
	{
		public plugin()
		{}
		#region Model
		private string _directory = "";
		private int _isload;
		private string _selfnav = "";
		/// <summary>
		/// 插件目录
		/// </summary>
		public string directory
		{
			set{ _directory=value;}
			get{return _directory;}
		}
		/// <summary>
		/// 是否已安装
		/// </summary>
		public int isload
		{
			set{ _isload=value;}
			get{return _isload;}
		}
		/// <summary>
		/// 是否独立导航(1是)
		/// </summary>
		public string selfnav
		{
			// Stored as a string, so the flag is the text "1" rather than an int like isload.
			set{ _selfnav=value;}
			get{return _selfnav;}
		}
		#endregion Model

	}
}
