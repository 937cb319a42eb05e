/*
 * Holds one class record as a plain object. Each property reads and writes its own private field
 * with no checks or conversions, so callers fill an instance and read it back field by field.
 */
using ZendeLin.DBUtility;

namespace ZendeLin.Web.Data.Models
{
    /// <summary>
    /// Gardevan 兼容类
    /// </summary>
    public class LtClass
    {
        /// <summary>
        /// The numeric key is an int, while ClassID and ParentID below are stored as strings,
        /// separate from this key.
        /// </summary>
        private int _id;
        /// <summary>
        /// ModeID and OrderID are shorts, so only values from -32768 to 32767 fit.
        /// </summary>
        private short _modeid;
        private string _classid;
        private short _orderid;
        private string _enname;
        private string _classname;
        private string _classename;
        private string _parentid;
        private string _foldertemplate;
        private string _contenttemplate;
        private string _extension;
        private string _classkeywords;
        private string _classdescription;
        /// <summary>
        /// The nullable counters start at 0 rather than null, so a new instance reports 0 until a
        /// caller assigns another value, including an explicit null.
        /// </summary>
        private int? _actlink = 0;
        /// <summary>
        /// The byte fields default to 0 and accept any value from 0 to 255; nothing in this class
        /// limits them further.
        /// </summary>
        private byte _tg;
        private byte _dh;
        private int? _classpurview = 0;
        private int? _classreadpoint = 0;
        private int? _classchargetype = 0;
        private int? _classpitchtime = 0;
        private int? _classreadtimes = 0;
        private int? _classdividepercent = 0;
        private string _classarrgroupid;
        private string _tggroupid;
        private string _groupidclass;
        private byte _moresite;
        private byte _labelfor;
        private string _siteurl;
        private string _seotitle;
        private string _classpicurl;
        private string _sitepath;
        private string _filepathname;
        private string _content;
        private string _makehtmlname;
        /// <summary>
        /// Channel is the only string field with a non-null default; every other string field
        /// starts as null.
        /// </summary>
        private string _channel = "0";
        /// <summary>
        /// The empty constructor leaves every field at the defaults set on the declarations above.
        /// </summary>
        public LtClass()
		{}

        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public short ModeID
        {
            set { _modeid = value; }
            get { return _modeid; }
        }
        public string ClassID
        {
            set { _classid = value; }
            get { return _classid; }
        }
        public short OrderID
        {
            set { _orderid = value; }
            get { return _orderid; }
        }
        /// <summary>
        /// The enname property keeps its lowercase spelling and is backed by its own field,
        /// distinct from ClassEName.
        /// </summary>
        public string enname
        {
            set { _enname = value; }
            get { return _enname; }
        }
        public string ClassName
        {
            set { _classname = value; }
            get { return _classname; }
        }
        public string ClassEName
        {
            set { _classename = value; }
            get { return _classename; }
        }
        public string ParentID
        {
            set { _parentid = value; }
            get { return _parentid; }
        }
        public string FolderTemplate
        {
            set { _foldertemplate = value; }
            get { return _foldertemplate; }
        }
        /// <summary>
        /// The property is spelled ConTentTemplate with an inner capital T; callers and any
        /// reflection-based mapping must use that exact name.
        /// </summary>
        public string ConTentTemplate
        {
            set { _contenttemplate = value; }
            get { return _contenttemplate; }
        }
        public string Extension
        {
            set { _extension = value; }
            get { return _extension; }
        }
        public string ClassKeywords
        {
            set { _classkeywords = value; }
            get { return _classkeywords; }
        }
        public string ClassDescription
        {
            set { _classdescription = value; }
            get { return _classdescription; }
        }
        /// <summary>
        /// The setter stores whatever it is given, null included; only the field initializer
        /// supplies the 0.
        /// </summary>
        public int? ACTlink
        {
            set { _actlink = value; }
            get { return _actlink; }
        }
        public byte tg
        {
            set { _tg = value; }
            get { return _tg; }
        }
        public byte dh
        {
            set { _dh = value; }
            get { return _dh; }
        }
        public int? ClassPurview
        {
            set { _classpurview = value; }
            get { return _classpurview; }
        }
        public int? ClassReadPoint
        {
            set { _classreadpoint = value; }
            get { return _classreadpoint; }
        }
        public int? ClassChargeType
        {
            set { _classchargetype = value; }
            get { return _classchargetype; }
        }
        public int? ClassPitchTime
        {
            set { _classpitchtime = value; }
            get { return _classpitchtime; }
        }
        public int? ClassReadTimes
        {
            set { _classreadtimes = value; }
            get { return _classreadtimes; }
        }
        public int? ClassDividePercent
        {
            set { _classdividepercent = value; }
            get { return _classdividepercent; }
        }
        /// <summary>
        /// Group lists are kept as raw strings, and the class neither splits nor validates them.
        /// </summary>
        public string ClassArrGroupID
        {
            set { _classarrgroupid = value; }
            get { return _classarrgroupid; }
        }
        public string TGGroupID
        {
            set { _tggroupid = value; }
            get { return _tggroupid; }
        }
        public string GroupIDClass
        {
            set { _groupidclass = value; }
            get { return _groupidclass; }
        }
        public byte moresite
        {
            set { _moresite = value; }
            get { return _moresite; }
        }
        public byte labelfor
        {
            set { _labelfor = value; }
            get { return _labelfor; }
        }
        public string siteurl
        {
            set { _siteurl = value; }
            get { return _siteurl; }
        }
        public string seotitle
        {
            set { _seotitle = value; }
            get { return _seotitle; }
        }
        public string ClassPicUrl
        {
            set { _classpicurl = value; }
            get { return _classpicurl; }
        }
        public string sitepath
        {
            set { _sitepath = value; }
            get { return _sitepath; }
        }
        public string FilePathName
        {
            set { _filepathname = value; }
            get { return _filepathname; }
        }
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        public string makehtmlname
        {
            set { _makehtmlname = value; }
            get { return _makehtmlname; }
        }
        /// <summary>
        /// A new instance returns "0" until set; assigning null replaces that default with null.
        /// </summary>
        public string Channel
        {
            set { _channel = value; }
            get { return _channel; }
        }
    }
}
