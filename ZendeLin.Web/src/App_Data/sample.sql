-- 安装示例数据库：频道1的示例栏目和文章，install.ashx 在初始化网站时复制到各站点
-- 启动命令和测试用 sqlite3 从本文件建立 App_Data/sample.db
CREATE TABLE dt_article_category (
  id INTEGER PRIMARY KEY, channel_id INTEGER, title TEXT, call_index TEXT, parent_id INTEGER,
  class_list TEXT, class_layer INTEGER, sort_id INTEGER, link_url TEXT, img_url TEXT, content TEXT,
  seo_title TEXT, seo_keywords TEXT, seo_description TEXT, template_type TEXT, is_show INTEGER,
  is_system INTEGER, is_weike INTEGER, pagesize INTEGER
);
CREATE TABLE dt_article (
  id INTEGER PRIMARY KEY, channel_id INTEGER, category_id INTEGER, call_index TEXT, title TEXT,
  link_url TEXT, img_url TEXT, seo_title TEXT, seo_keywords TEXT, seo_description TEXT, zhaiyao TEXT,
  content TEXT, sort_id INTEGER, click INTEGER, status INTEGER, is_msg INTEGER, is_top INTEGER,
  is_red INTEGER, is_hot INTEGER, is_slide INTEGER, is_sys INTEGER, user_name TEXT, add_time DATETIME,
  update_time DATETIME, is_weike INTEGER, weike_url TEXT, groupids_view TEXT, vote_id INTEGER,
  is_recyle INTEGER, comm_id INTEGER
);
INSERT INTO dt_article_category VALUES
  (1, 1, '新闻资讯', 'news', 0, ',1,', 1, 1, '', '', '', '', '', '', 'news_list', 1, 0, 0, 10),
  (2, 1, '学校新闻', 'school_news', 1, ',1,2,', 2, 1, '', '', '', '', '', '', 'news_list', 1, 0, 0, 10),
  (3, 1, '行业动态', 'industry', 1, ',1,3,', 2, 2, '', '', '', '', '', '', 'news_list', 1, 0, 0, 10),
  (4, 1, '精彩图片', 'photos', 0, ',4,', 1, 2, '', '', '', '', '', '', 'photo_list', 1, 0, 0, 12),
  (5, 1, '关于我们', 'about', 0, ',5,', 1, 3, '', '', '<p>我们是一所培训学校。</p>', '', '', '', 'news_list', 1, 0, 0, 10);
INSERT INTO dt_article VALUES
  (1, 1, 2, '', '学校举行开学典礼', '', '', '', '', '', '新学期开学典礼', '<p>新学期开学典礼隆重举行。</p>', 1, 0, 0, 1, 1, 0, 0, 0, 0, 'admin', '2026-09-01 09:00:00', '2026-09-01 10:00:00', 0, '', '', 0, 0, 0),
  (2, 1, 2, '', '暑期课程报名开始', '', '', '', '', '', '', '<p>暑期课程开始报名。</p>', 2, 0, 0, 1, 0, 0, 0, 0, 0, 'admin', '2026-06-01 09:00:00', NULL, 0, '', '', 0, 0, 0),
  (3, 1, 3, '', '在线教育的新趋势', '', '', '', '', '', '', '<p>在线教育发展迅速。</p>', 1, 0, 0, 1, 0, 0, 0, 0, 0, 'admin', '2026-05-01 09:00:00', NULL, 0, '', '', 0, 0, 0),
  (4, 1, 4, '', '校园一角', '', '', '', '', '', '', '', 1, 0, 0, 0, 0, 0, 0, 1, 0, 'admin', '2026-04-01 09:00:00', NULL, 0, '', '', 0, 0, 0);
