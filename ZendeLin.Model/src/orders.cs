/*
 * Serializable order that carries only an id and three status codes, with a nested order_status
 * enum naming the order states.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// 订单
	/// </summary>
	[Serializable]
	public class orders
	{
		public orders()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// Starts at 1, the value of order_status's first member, 等待确认.
		/// </summary>
		private int _status = 1;
		private int _payment_status;
		private int _express_status;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 订单状态(order_status)
		/// </summary>
		public int status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 支付状态
		/// </summary>
		public int payment_status
		{
			set{ _payment_status=value;}
			get{return _payment_status;}
		}
		/// <summary>
		/// 发货状态
		/// </summary>
		public int express_status
		{
			set{ _express_status=value;}
			get{return _express_status;}
		}
		#endregion Model

		/// <summary>
		/// 订单状态
		/// </summary>
		public enum order_status
		{
			等待确认 = 1,
			/// <summary>
			/// Members after the first count up from 1, so 已确认 is 2, 已完成 3, 无效 4 and 取消 5.
			/// </summary>
			已确认,
			已完成,
			无效,
			取消
		}
	}
}
