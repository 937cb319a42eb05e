/*
 * Serializable administrator account holding login data, role link, contact details and lock
 * state, followed by registration details of the organization the account represents. Initializers
 * give a new object role_type 2, an unlocked state, the construction time and empty strings. The
 * class only stores values; password and salt are kept as assigned, with no hashing or checking
 * here.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 管理员
	/// </summary>
	[Serializable]
	public class manager
	{
		public manager()
		{}
		#region Model
		private int _id;
		private int _role_id;
		/// <summary>
		/// Defaults to 2, which the property comment calls a system user; 1 would mark a super
		/// administrator.
		/// </summary>
		private int _role_type = 2;
		private string _user_name = "";
		/// <summary>
		/// Holds whatever the caller assigns. This class does no hashing with the salt itself.
		/// </summary>
		private string _password = "";
		/// <summary>
		/// Not generated here; it starts empty until a caller assigns one.
		/// </summary>
		private string _salt = "";
		private string _real_name = "";
		private string _telephone = "";
		private string _email = "";
		/// <summary>
		/// 0 by default, so a new account starts unlocked.
		/// </summary>
		private int _is_lock;
		/// <summary>
		/// Read from the local clock at construction.
		/// </summary>
		private DateTime _add_time = DateTime.Now;
		/// <summary>
		/// The fields from here on describe the registering organization: legal representative, ID
		/// card, licence, location, landline and school details.
		/// </summary>
		private string _LegalPersonName = "";
		private string _LegalPersonCardId = "";
		private string _License = "";
		/// <summary>
		/// Stored as an int id referring to a region category rather than as text; 0 until set.
		/// </summary>
		private int _City;
		private string _Address = "";
		private string _Phone = "";
		private string _SchooleScale = "";
		private string _ChooleContent = "";
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 角色ID
		/// </summary>
		public int role_id
		{
			set{ _role_id=value;}
			get{return _role_id;}
		}
		/// <summary>
		/// 管理员类型1超管2系统用户
		/// </summary>
		public int role_type
		{
			set{ _role_type=value;}
			get{return _role_type;}
		}
		/// <summary>
		/// 用户名
		/// </summary>
		public string user_name
		{
			set{ _user_name=value;}
			get{return _user_name;}
		}
		/// <summary>
		/// 密码
		/// </summary>
		public string password
		{
			set{ _password=value;}
			get{return _password;}
		}
		/// <summary>
		/// 6位随机字符串,加密用到
		/// </summary>
		public string salt
		{
			set{ _salt=value;}
			get{return _salt;}
		}
		/// <summary>
		/// 用户昵称(机构名称)
		/// </summary>
		public string real_name
		{
			set{ _real_name=value;}
			get{return _real_name;}
		}
		/// <summary>
		/// 联系电话
		/// </summary>
		public string telephone
		{
			set{ _telephone=value;}
			get{return _telephone;}
		}
		/// <summary>
		/// 电子邮箱
		/// </summary>
		public string email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// 是否锁定(1锁定待审核)
		/// </summary>
		public int is_lock
		{
			set{ _is_lock=value;}
			get{return _is_lock;}
		}
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime add_time
		{
			set{ _add_time=value;}
			get{return _add_time;}
		}
		/// <summary>
		/// 法人姓名
		/// </summary>
		public string LegalPersonName
		{
			set{ _LegalPersonName=value;}
			get{return _LegalPersonName;}
		}
		/// <summary>
		/// 法人身份证
		/// </summary>
		public string LegalPersonCardId
		{
			set{ _LegalPersonCardId=value;}
			get{return _LegalPersonCardId;}
		}
		/// <summary>
		/// 营业执照
		/// </summary>
		public string License
		{
			set{ _License=value;}
			get{return _License;}
		}
		/// <summary>
		/// 所在城市(地区栏目ID)
		/// </summary>
		public int City
		{
			set{ _City=value;}
			get{return _City;}
		}
		/// <summary>
		/// 地址
		/// </summary>
		public string Address
		{
			set{ _Address=value;}
			get{return _Address;}
		}
		/// <summary>
		/// 座机
		/// </summary>
		public string Phone
		{
			set{ _Phone=value;}
			get{return _Phone;}
		}
		/// <summary>
		/// 学校规模
		/// </summary>
		public string SchooleScale
		{
			set{ _SchooleScale=value;}
			get{return _SchooleScale;}
		}
		/// <summary>
		/// 学校简介
		/// </summary>
		public string ChooleContent
		{
			set{ _ChooleContent=value;}
			get{return _ChooleContent;}
		}
		#endregion Model

	}
}
