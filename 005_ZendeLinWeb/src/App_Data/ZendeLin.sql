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

-- 初始数据
INSERT INTO dt_channel_category (id, title, build_path, templet_path, domain, is_default, sort_id) VALUES (1, '默认站点', 'main', 'default', '', 1, 99);
INSERT INTO dt_channel (id, category_id, name, title, sort_id) VALUES (1, 1, 'main', '课程频道', 99);
INSERT INTO dt_channel (id, category_id, name, title, sort_id) VALUES (12, 0, 'area', '地区', 99);
