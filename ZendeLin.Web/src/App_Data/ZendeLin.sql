-- 网站数据库：表结构和运行所需的初始数据
-- 启动命令和测试用 sqlite3 从本文件建立 App_Data/ZendeLin.db

-- 站点
CREATE TABLE dt_channel_category (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  title TEXT NOT NULL DEFAULT '',
  build_path TEXT NOT NULL DEFAULT '',
  templet_path TEXT NOT NULL DEFAULT '',
  domain TEXT NOT NULL DEFAULT '',
  is_default INTEGER NOT NULL DEFAULT 0,
  sort_id INTEGER NOT NULL DEFAULT 99
);
-- 频道(每个站点一个，name 与站点的 build_path 相同)
CREATE TABLE dt_channel (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  category_id INTEGER NOT NULL DEFAULT 0,
  name TEXT NOT NULL DEFAULT '',
  title TEXT NOT NULL DEFAULT '',
  sort_id INTEGER NOT NULL DEFAULT 99
);

-- 管理员
CREATE TABLE dt_manager_role (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  role_name TEXT NOT NULL DEFAULT '',
  role_type INTEGER NOT NULL DEFAULT 2,
  is_sys INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE dt_manager_role_value (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  role_id INTEGER NOT NULL DEFAULT 0,
  nav_name TEXT NOT NULL DEFAULT '',
  action_type TEXT NOT NULL DEFAULT ''
);
CREATE TABLE dt_manager (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  role_id INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 2,
  user_name TEXT NOT NULL DEFAULT '',
  password TEXT NOT NULL DEFAULT '',
  salt TEXT NOT NULL DEFAULT '',
  real_name TEXT NOT NULL DEFAULT '',
  telephone TEXT NOT NULL DEFAULT '',
  email TEXT NOT NULL DEFAULT '',
  is_lock INTEGER NOT NULL DEFAULT 0,
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
  LegalPersonName TEXT NOT NULL DEFAULT '',
  LegalPersonCardId TEXT NOT NULL DEFAULT '',
  License TEXT NOT NULL DEFAULT '',
  City INTEGER NOT NULL DEFAULT 0,
  Address TEXT NOT NULL DEFAULT '',
  Phone TEXT NOT NULL DEFAULT '',
  SchooleScale TEXT NOT NULL DEFAULT '',
  ChooleContent TEXT NOT NULL DEFAULT ''
);
CREATE TABLE dt_manager_log (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  user_id INTEGER NOT NULL DEFAULT 0,
  user_name TEXT NOT NULL DEFAULT '',
  action_type TEXT NOT NULL DEFAULT '',
  remark TEXT NOT NULL DEFAULT '',
  user_ip TEXT NOT NULL DEFAULT '',
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
CREATE TABLE dt_manager_category (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  user_id INTEGER NOT NULL DEFAULT 0,
  category_id INTEGER NOT NULL DEFAULT 0,
  channel_id INTEGER NOT NULL DEFAULT 0
);

-- 栏目(地区也存为栏目：频道12)
CREATE TABLE dt_article_category (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  channel_id INTEGER NOT NULL DEFAULT 0,
  title TEXT NOT NULL DEFAULT '',
  call_index TEXT NOT NULL DEFAULT '',
  parent_id INTEGER NOT NULL DEFAULT 0,
  class_list TEXT NOT NULL DEFAULT '',
  class_layer INTEGER NOT NULL DEFAULT 1,
  sort_id INTEGER NOT NULL DEFAULT 99,
  link_url TEXT NOT NULL DEFAULT '',
  img_url TEXT NOT NULL DEFAULT '',
  content TEXT NOT NULL DEFAULT '',
  seo_title TEXT NOT NULL DEFAULT '',
  seo_keywords TEXT NOT NULL DEFAULT '',
  seo_description TEXT NOT NULL DEFAULT '',
  template_type TEXT NOT NULL DEFAULT '',
  is_show INTEGER NOT NULL DEFAULT 1,
  is_system INTEGER NOT NULL DEFAULT 0,
  is_weike INTEGER NOT NULL DEFAULT 0,
  pagesize INTEGER NOT NULL DEFAULT 10
);

-- 文章(课程)
CREATE TABLE dt_article (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  channel_id INTEGER NOT NULL DEFAULT 0,
  category_id INTEGER NOT NULL DEFAULT 0,
  call_index TEXT NOT NULL DEFAULT '',
  title TEXT NOT NULL DEFAULT '',
  link_url TEXT NOT NULL DEFAULT '',
  img_url TEXT NOT NULL DEFAULT '',
  seo_title TEXT NOT NULL DEFAULT '',
  seo_keywords TEXT NOT NULL DEFAULT '',
  seo_description TEXT NOT NULL DEFAULT '',
  zhaiyao TEXT NOT NULL DEFAULT '',
  content TEXT NOT NULL DEFAULT '',
  sort_id INTEGER NOT NULL DEFAULT 99,
  click INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  is_lock INTEGER NOT NULL DEFAULT 0,
  is_msg INTEGER NOT NULL DEFAULT 0,
  is_top INTEGER NOT NULL DEFAULT 0,
  is_red INTEGER NOT NULL DEFAULT 0,
  is_hot INTEGER NOT NULL DEFAULT 0,
  is_slide INTEGER NOT NULL DEFAULT 0,
  is_sys INTEGER NOT NULL DEFAULT 0,
  user_name TEXT NOT NULL DEFAULT '',
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
  update_time DATETIME,
  is_weike INTEGER NOT NULL DEFAULT 0,
  weike_url TEXT NOT NULL DEFAULT '',
  groupids_view TEXT NOT NULL DEFAULT '',
  vote_id INTEGER NOT NULL DEFAULT 0,
  is_recyle INTEGER NOT NULL DEFAULT 0,
  comm_id INTEGER NOT NULL DEFAULT 0
);
-- 频道的扩展字段，及文章的扩展字段值
CREATE TABLE dt_article_attribute_field (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  channel_id INTEGER NOT NULL DEFAULT 0,
  name TEXT NOT NULL DEFAULT '',
  title TEXT NOT NULL DEFAULT '',
  sort_id INTEGER NOT NULL DEFAULT 99
);
CREATE TABLE dt_article_attribute_value (
  article_id INTEGER NOT NULL,
  name TEXT NOT NULL,
  value TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (article_id, name)
);

-- 初始数据
INSERT INTO dt_channel_category (id, title, build_path, templet_path, domain, is_default, sort_id) VALUES (1, '默认站点', 'main', 'default', '', 1, 99);
INSERT INTO dt_channel (id, category_id, name, title, sort_id) VALUES (1, 1, 'main', '课程频道', 99);
INSERT INTO dt_channel (id, category_id, name, title, sort_id) VALUES (12, 0, 'area', '地区', 100);

-- 管理角色：1超级管理员 2站点管理员 3会员(机构注册所得)
INSERT INTO dt_manager_role (id, role_name, role_type, is_sys) VALUES (1, '超级管理员', 1, 1);
INSERT INTO dt_manager_role (id, role_name, role_type, is_sys) VALUES (2, '站点管理员', 2, 1);
INSERT INTO dt_manager_role (id, role_name, role_type, is_sys) VALUES (3, '会员', 2, 1);
INSERT INTO dt_manager_role_value (role_id, nav_name, action_type) VALUES
  (2, 'manager_list', 'View'), (2, 'manager_list', 'Setup'),
  (2, 'channel_main_list', 'View'), (2, 'channel_main_list', 'Edit'), (2, 'channel_main_list', 'Delete'),
  (2, 'channel_main_index_setting', 'View'),
  (2, 'weike_category', 'View'), (2, 'weike_category', 'Edit'), (2, 'weike_category', 'Delete'),
  (2, 'app_tag_list', 'View'), (2, 'app_tag_list', 'Delete'),
  (3, 'channel_main_list', 'View'), (3, 'channel_main_list', 'Edit'), (3, 'channel_main_list', 'Delete'),
  (3, 'weike_category', 'View');
-- 超级管理员 admin，密码 admin888(DES加密，密钥为salt)
INSERT INTO dt_manager (id, role_id, role_type, user_name, password, salt, real_name, is_lock)
  VALUES (1, 1, 1, 'admin', '67444A3C7F519DD6066C2874093F1852', '87A8C2', '超级管理员', 0);

-- 地区(频道12)：国家、省、市、区县、街道
INSERT INTO dt_article_category (id, channel_id, title, parent_id, class_list, class_layer, sort_id) VALUES
  (1001, 12, '中国', 0, ',1001,', 1, 1),
  (1002, 12, '广东省', 1001, ',1001,1002,', 2, 1),
  (1003, 12, '广州市', 1002, ',1001,1002,1003,', 3, 1),
  (1004, 12, '天河区', 1003, ',1001,1002,1003,1004,', 4, 1),
  (1005, 12, '石牌街道', 1004, ',1001,1002,1003,1004,1005,', 5, 1),
  (1006, 12, '越秀区', 1003, ',1001,1002,1003,1006,', 4, 2),
  (1007, 12, '深圳市', 1002, ',1001,1002,1007,', 3, 2),
  (1008, 12, '南山区', 1007, ',1001,1002,1007,1008,', 4, 1),
  (1009, 12, '北京市', 1001, ',1001,1009,', 2, 2),
  (1010, 12, '北京市辖区', 1009, ',1001,1009,1010,', 3, 1),
  (1011, 12, '海淀区', 1010, ',1001,1009,1010,1011,', 4, 1),
  (1012, 12, '美国', 0, ',1012,', 1, 2),
  (1013, 12, '加利福尼亚州', 1012, ',1012,1013,', 2, 1),
  (1014, 12, '洛杉矶', 1013, ',1012,1013,1014,', 3, 1),
  (1015, 12, '日本', 0, ',1015,', 1, 3),
  (1016, 12, '东京都', 1015, ',1015,1016,', 2, 1),
  (1017, 12, '新宿区', 1016, ',1015,1016,1017,', 3, 1);

-- 课程频道的扩展字段
INSERT INTO dt_article_attribute_field (channel_id, name, title, sort_id) VALUES
  (1, 'author', '作者', 1), (1, 'source', '来源', 2), (1, 'goods_no', '课程编号', 3), (1, 'sell_price', '价格', 4),
  (1, 'salePrice', '优惠价', 5), (1, 'sponsor', '主办方', 6), (1, 'curriculumremark', '课程介绍', 7), (1, 'curriculumanpai', '课程安排', 8),
  (1, 'training', '培训对象', 9), (1, 'contactinfo', '联系方式', 10), (1, 'remark', '备注', 11), (1, 'mechanismname', '机构名称', 12),
  (1, 'mechanismremark', '机构介绍', 13), (1, 'point', '兑换积分', 14), (1, 'market_price', '市场价', 15), (1, 'stock_quantity', '库存', 16);

-- 附件(article_id为0:上传目录中无引用的文件；point:0文章 1栏目自定义字段 2友情链接)
CREATE TABLE dt_article_attach (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  article_id INTEGER NOT NULL DEFAULT 0,
  file_name TEXT NOT NULL DEFAULT '',
  file_path TEXT NOT NULL DEFAULT '',
  file_size INTEGER NOT NULL DEFAULT 0,
  file_ext TEXT NOT NULL DEFAULT '',
  down_num INTEGER NOT NULL DEFAULT 0,
  point INTEGER NOT NULL DEFAULT 0,
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
-- 栏目自定义字段(img_url:字段的图片)
CREATE TABLE dt_category_fields (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  category_id INTEGER NOT NULL DEFAULT 0,
  title TEXT NOT NULL DEFAULT '',
  img_url TEXT NOT NULL DEFAULT ''
);

-- 用户(密码DES加密，密钥为salt；qq为1表示资料已完善并获赠积分，msn为身份，area为地区ID)
CREATE TABLE dt_users (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  user_name TEXT NOT NULL DEFAULT '',
  password TEXT NOT NULL DEFAULT '',
  salt TEXT NOT NULL DEFAULT '',
  nick_name TEXT NOT NULL DEFAULT '',
  avatar TEXT NOT NULL DEFAULT '',
  email TEXT NOT NULL DEFAULT '',
  telphone TEXT NOT NULL DEFAULT '',
  mobile TEXT NOT NULL DEFAULT '',
  qq TEXT NOT NULL DEFAULT '',
  msn TEXT NOT NULL DEFAULT '',
  area TEXT NOT NULL DEFAULT '',
  address TEXT NOT NULL DEFAULT '',
  exp INTEGER NOT NULL DEFAULT 0,
  point INTEGER NOT NULL DEFAULT 0
);
-- 订单(status：1等待确认 2已确认 3已完成 4无效 5取消)及其商品(课程)
CREATE TABLE dt_orders (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  order_no TEXT NOT NULL DEFAULT '',
  user_id INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 1,
  payment_status INTEGER NOT NULL DEFAULT 0,
  express_status INTEGER NOT NULL DEFAULT 0,
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
CREATE TABLE dt_order_goods (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  order_id INTEGER NOT NULL DEFAULT 0,
  article_id INTEGER NOT NULL DEFAULT 0
);
-- 课程评价(fen为评分)
CREATE TABLE dt_article_comment (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  article_id INTEGER NOT NULL DEFAULT 0,
  orderid INTEGER NOT NULL DEFAULT 0,
  user_name TEXT NOT NULL DEFAULT '',
  fen INTEGER NOT NULL DEFAULT 0,
  content TEXT NOT NULL DEFAULT '',
  add_time DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
-- 课程的地区(地区ID)和起止日期
INSERT INTO dt_article_attribute_field (channel_id, name, title, sort_id) VALUES
  (1, 'city', '地区', 17), (1, 'start_date', '开始日期', 18), (1, 'end_date', '结束日期', 19);

-- 标签、页面模板与首页设置
CREATE TABLE dt_tag_type (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  title TEXT NOT NULL DEFAULT '',
  name TEXT NOT NULL DEFAULT '',
  is_show INTEGER NOT NULL DEFAULT 1
);
-- 标签类型：name 为编辑页 tags_edit_<name>.aspx 的后缀
INSERT INTO dt_tag_type (id, title, name) VALUES
  (1, '文章列表', 'articlelist'), (2, '栏目文章列表', 'classforarticlelist'), (3, '评论表单', 'comment_add'),
  (4, '评论列表', 'comment_list'), (5, '留言列表', 'feedback'), (6, '导航菜单', 'navigation'), (7, '单页', 'page'),
  (8, '分页列表', 'pagelist'), (9, '搜索列表', 'searchlist'), (10, '幻灯片', 'slidelist');

-- 已安装的插件及其会员菜单(插件自己的表由其plugin.config创建)
CREATE TABLE dt_plugins (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  plugin_name TEXT NOT NULL DEFAULT '',
  plugin_desc TEXT NOT NULL DEFAULT ''
);
CREATE TABLE dt_plugins_menu (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  plugin_id INTEGER,
  menu_name TEXT NOT NULL DEFAULT '',
  menu_desc TEXT NOT NULL DEFAULT '',
  menu_url TEXT NOT NULL DEFAULT '',
  parent_id INTEGER,
  menu_show INTEGER
);
