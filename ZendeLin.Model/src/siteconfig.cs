/*
 * Serializable site configuration: channel id, first-use flag, current template name and
 * static-generation switch.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 站点配置
	/// </summary>
	[Serializable]
	public class siteconfig
	{
		public siteconfig()
		{}
		#region Model
		private int _channel_id;
		/// <summary>
		/// Starts true, so a newly created config reads as not yet initialized until it is set to
		/// false.
		/// </summary>
		private bool _isfirst = true;
		private string _template = "";
		/// <summary>
		/// 0 by default, so static generation starts switched off.
		/// </summary>
		private int _staticstatus;
		/// <summary>
		/// 频道ID
		/// </summary>
		public int channel_id
		{
			set{ _channel_id=value;}
			get{return _channel_id;}
		}
		/// <summary>
		/// 是否首次使用(未初始化)
		/// </summary>
		public bool isfirst
		{
			set{ _isfirst=value;}
			get{return _isfirst;}
		}
		/// <summary>
		/// 当前模板
		/// </summary>
		public string template
		{
			set{ _template=value;}
			get{return _template;}
		}
		/// <summary>
		/// 静态化(0关闭1开启)
		/// </summary>
		public int staticstatus
		{
			set{ _staticstatus=value;}
			get{return _staticstatus;}
		}
		#endregion Model

	}
}
