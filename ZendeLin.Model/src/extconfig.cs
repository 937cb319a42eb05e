/*
 * Plain serializable data object holding an integer channel_id and a filtermode flag, storing and
 * returning them without any other logic.
 */
using System;
namespace ZendeLin.Model
{
	/// <summary>
	/// extconfig实体
	/// </summary>
	[Serializable]
	public class extconfig
	{
		public extconfig()
		{}
		#region Model
		private int _channel_id;
        /// <summary>
        /// Starts false, so filter mode reads as off until set.
        /// </summary>
        private bool _filtermode;
		public int channel_id
		{
			set{ _channel_id=value;}
			get{return _channel_id;}
		}
        public bool filtermode
        {
            get { return _filtermode; }
            set { _filtermode = value; }
        }
		#endregion Model

	}
}
