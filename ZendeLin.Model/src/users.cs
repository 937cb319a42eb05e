/*
 * Serializable member account: login name, password and salt, profile and contact fields,
 * experience and points. Every string starts empty and every number at 0. The class only stores
 * values; it neither hashes nor checks credentials.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 用户
	/// </summary>
	[Serializable]
	public class users
	{
		public users()
		{}
		#region Model
		private int _id;
		private string _user_name = "";
		/// <summary>
		/// Kept exactly as assigned; any hashing with salt happens outside this class.
		/// </summary>
		private string _password = "";
		private string _salt = "";
		private string _nick_name = "";
		private string _avatar = "";
		private string _email = "";
		private string _telphone = "";
		private string _mobile = "";
		/// <summary>
		/// Stored as a string, so the marker described above is the text "1", not an int.
		/// </summary>
		private string _qq = "";
		/// <summary>
		/// Free text per its comment; nothing here restricts the allowed values.
		/// </summary>
		private string _msn = "";
		/// <summary>
		/// Although it holds an id, it is a string, so it must be parsed before comparing it with
		/// int ids such as manager.City.
		/// </summary>
		private string _area = "";
		private string _address = "";
		/// <summary>
		/// Plain ints starting at 0, with no bounds or overflow checks here.
		/// </summary>
		private int _exp;
		private int _point;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string user_name
		{
			set{ _user_name=value;}
			get{return _user_name;}
		}
		public string password
		{
			set{ _password=value;}
			get{return _password;}
		}
		public string salt
		{
			set{ _salt=value;}
			get{return _salt;}
		}
		/// <summary>
		/// 昵称
		/// </summary>
		public string nick_name
		{
			set{ _nick_name=value;}
			get{return _nick_name;}
		}
		/// <summary>
		/// 头像
		/// </summary>
		public string avatar
		{
			set{ _avatar=value;}
			get{return _avatar;}
		}
		public string email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// 电话(区号-号码)
		/// </summary>
		public string telphone
		{
			set{ _telphone=value;}
			get{return _telphone;}
		}
		public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		/// <summary>
		/// 资料已完善赠送积分时为1
		/// </summary>
		public string qq
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		/// <summary>
		/// 身份
		/// </summary>
		public string msn
		{
			set{ _msn=value;}
			get{return _msn;}
		}
		/// <summary>
		/// 地区ID
		/// </summary>
		public string area
		{
			set{ _area=value;}
			get{return _area;}
		}
		public string address
		{
			set{ _address=value;}
			get{return _address;}
		}
		/// <summary>
		/// 经验值
		/// </summary>
		public int exp
		{
			set{ _exp=value;}
			get{return _exp;}
		}
		/// <summary>
		/// 积分
		/// </summary>
		public int point
		{
			set{ _point=value;}
			get{return _point;}
		}
		#endregion Model

	}
}
