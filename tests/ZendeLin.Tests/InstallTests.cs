/*
 * Runs the site initialisation handler on a fresh Site per test and checks what it leaves behind:
 * categories and articles copied from the sample database, links, the link and Default plugins
 * with their config entries, generated aspx pages, the site.config and Web.config flags, a
 * per-site administrator role and the error log. Install posts to install.ashx, and the presence
 * of the install_data field alone selects the sample content. Results are compared with the
 * handler's exact JSON strings, so a change in spacing or wording fails them. The sites are
 * disposed by using blocks, so installs do not see each other's files or rows.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZendeLin.Tests
{
    /// <summary>Site initialisation (install/install.ashx) and the plugins, each case on a fresh site of its own.</summary>
    [Collection("site")]
    public class InstallTests
    {
        /// <summary>
        /// Exact response text, including the space after each colon.
        /// </summary>
        private const string Success = "{\"status\": 1, \"msg\": \"网站初始化成功！\"}";

        /// <summary>
        /// An empty form installs without sample content; the install_data field turns it on.
        /// </summary>
        private static string Install(Site s, bool sample) =>
            s.Browser().Post("install/install.ashx", sample ? Browser.F("install_data", "install_data") : Browser.F());

        /// <summary>
        /// Joins each row's values with "|": a row (1, '友情链接', 1, 1) becomes "1|友情链接|1|1", and a
        /// DBNull becomes an empty part.
        /// </summary>
        private static IEnumerable<string> Col(DataTable dt) => dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray));

        /// <summary>
        /// Adds a non-default extra site whose channel shares its id and is named after the build
        /// path, rendered with the given skin folder.
        /// </summary>
        private static void AddSite(Site s, int id, string build, string skin)
        {
            s.Exec("insert into dt_channel_category(id,title,build_path,templet_path,is_default,sort_id) values (@p0,'分站',@p1,@p2,0,100)", id, build, skin);
            s.Exec("insert into dt_channel(id,category_id,name,title) values (@p0,@p0,@p1,'分站频道')", id, build);
        }

        [Fact]
        public void Install_with_sample_data_fills_the_site_installs_the_plugins_once_and_generates_its_pages()
        {
            using (var s = new Site())
            {
                // 学校新闻 gets a sub-category of its own: 行业动态 after it still belongs to 新闻资讯
                Sql.Exec(Path.Combine(s.Www, "App_Data", "sample.db"), "insert into dt_article_category values "
                    + "(6, 1, '校园活动', 'activities', 2, ',1,2,6,', 3, 1, '', '', '', '', '', '', 'news_list', 1, 0, 0, 10)");
                Assert.Equal(Success, Install(s, true));

                // Parent titles show the copied tree keeps its shape: 行业动态, added after 校园活动,
                // still hangs under 新闻资讯.
                Assert.Equal(new[] { "新闻资讯|", "学校新闻|新闻资讯", "校园活动|学校新闻", "行业动态|新闻资讯", "精彩图片|", "关于我们|" },
                    Col(s.Query("select c.title, ifnull(p.title,'') from dt_article_category c left join dt_article_category p on p.id=c.parent_id where c.channel_id=1 order by c.id")));
                Assert.Equal(new[] { "学校举行开学典礼|学校新闻", "暑期课程报名开始|学校新闻", "在线教育的新趋势|行业动态", "校园一角|精彩图片" },
                    Col(s.Query("select a.title, c.title from dt_article a join dt_article_category c on c.id=a.category_id where a.channel_id=1 order by a.id")));
                // Four sample articles with 19 attribute rows each.
                Assert.Equal(4 * 19L, s.Scalar("select count(*) from dt_article_attribute_value"));
                // The indexArea values in the skin's about.xml are rewritten to the new ids of the
                // three top categories, in id order.
                var areas = XDocument.Load(Path.Combine(s.Www, "templates/default/about.xml")).Root.Element("indexArea").Elements().Select(e => e.Attribute("value").Value);
                Assert.Equal(Col(s.Query("select id from dt_article_category where title in ('新闻资讯','精彩图片','关于我们') order by id")), areas);

                Assert.Equal(new[] { "1|友情链接|1|1" }, Col(s.Query("select id,typeName,channel_id,typeid from dt_linkType")));
                Assert.Equal(new[] { "默认站点|0||1", "培训学校|1|upload/link/default/link1.gif|1" }, Col(s.Query("select title,is_image,img_url,typeid from dt_link order by id")));
                Assert.True(File.Exists(Path.Combine(s.Www, "upload/link/default/link1.gif")));

                // The link plugin is installed once, with its menu row, isload 1, a url rewrite
                // for link.aspx and a nav item under sys_plugins; the Default plugin stays
                // unloaded with one site.
                Assert.Equal(new[] { "link|link插件" }, Col(s.Query("select plugin_name,plugin_desc from dt_plugins")));
                Assert.Equal(new[] { "友情链接|aspx/plugin/link.aspx|0" }, Col(s.Query("select m.menu_name,m.menu_url,m.parent_id from dt_plugins_menu m join dt_plugins p on p.id=m.plugin_id")));
                Assert.Equal("1", XDocument.Load(Path.Combine(s.Www, "plugins/link/plugin.config")).Root.Element("isload").Value);
                Assert.Equal("0", XDocument.Load(Path.Combine(s.Www, "plugins/Default/plugin.config")).Root.Element("isload").Value);
                Assert.Contains(XDocument.Load(Path.Combine(s.Www, "xmlconfig/urls.config")).Root.Elements(), e => (string)e.Attribute("page") == "link.aspx");
                var nav = XDocument.Load(Path.Combine(s.Www, "xmlconfig/navigation.config")).Descendants("nav").Single(e => (string)e.Attribute("name") == "plugin_link");
                Assert.Equal("sys_plugins|../plugins/link/|ZeroNav", nav.Parent.Attribute("name").Value + "|" + nav.Attribute("url").Value + "|" + nav.Attribute("nav_type").Value);
                Assert.Contains("<h1>友情链接</h1>", s.Browser().Get("aspx/plugin/link.aspx"));

                // Pages are generated from the default skin into aspx/main for site 1.
                Assert.Equal(new[] { "index.aspx", "news_list.aspx", "news_show.aspx", "photo_list.aspx" },
                    Directory.GetFiles(Path.Combine(s.Www, "aspx/main")).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Contains("<h1>首页</h1>", s.Browser().Get("aspx/main/index.aspx"));
                var config = XDocument.Load(Path.Combine(s.Www, "xmlconfig/site.config")).Root.Element("siteconfig");
                // After install isfirst is false, the template is default and staticstatus is 1.
                Assert.Equal("false|default|1", config.Element("isfirst").Value + "|" + config.Element("template").Value + "|" + config.Element("staticstatus").Value);
                Assert.Equal("default", s.Scalar("select templet_path from dt_channel_category where id=1"));
                Assert.Contains("<add key=\"First_Install\" value=\"false\" />", File.ReadAllText(Path.Combine(s.Www, "Web.config")));

                // a second run installs no plugin again
                Assert.Equal(Success, Install(s, false));
                // The second run leaves one plugin row, so the plugin is not installed twice.
                Assert.Equal(1L, s.Scalar("select count(*) from dt_plugins"));
            }
        }

        [Fact]
        public void Install_without_sample_data_does_everything_but_the_sample_content()
        {
            using (var s = new Site())
            {
                Assert.Equal(Success, Install(s, false));
                // Without sample data no categories or articles are created, but the two link rows
                // still are.
                Assert.Equal(0L, s.Scalar("select count(*) from dt_article_category where channel_id=1"));
                Assert.Equal(0L, s.Scalar("select count(*) from dt_article"));
                Assert.Equal(2L, s.Scalar("select count(*) from dt_link"));
                Assert.True(File.Exists(Path.Combine(s.Www, "aspx/main/index.aspx")));
                Assert.Equal("false", XDocument.Load(Path.Combine(s.Www, "xmlconfig/site.config")).Root.Element("siteconfig").Element("isfirst").Value);
            }
        }

        [Fact]
        public void Install_of_two_sites_gives_each_its_content_and_an_administrator_role_and_the_portal_plugin()
        {
            using (var s = new Site())
            {
                AddSite(s, 2, "site2", "default");
                // Role values seeded for role 3 before the install; they come back first below,
                // followed by the sys_contents Show value.
                s.Exec("insert into dt_manager_role_value(role_id,nav_name,action_type) values (3,'channel_site2_list','View'),(3,'plugin_link','Edit')");
                Assert.Equal(Success, Install(s, true));

                // Each site gets its own copy of the sample content: 5 categories and 4 articles
                // per channel.
                Assert.Equal(new[] { "1|5|4", "2|5|4" }, Col(s.Query("select c.channel_id, count(distinct c.id), (select count(*) from dt_article a where a.channel_id=c.channel_id) from dt_article_category c where c.channel_id in (1,2) group by c.channel_id")));
                Assert.Equal(new[] { "channel_site2_list|View", "plugin_link|Edit", "sys_contents|Show" },
                    Col(s.Query("select v.nav_name,v.action_type from dt_manager_role r join dt_manager_role_value v on v.role_id=r.id where r.role_name='2_管理员' and r.role_type=2 order by v.id")));
                // The second site gets a dt_yd row pointing at its index.html.
                Assert.Equal(new[] { "分站|site2/index.html|1|99|1" }, Col(s.Query("select name,url,type_id,sort_id,is_show from dt_yd where url like 'site2/%'")));
                // With a second site, the Default portal plugin is installed next to link.
                Assert.Equal(new[] { "Default", "link" }, Col(s.Query("select plugin_name from dt_plugins order by plugin_name")));
                Assert.Contains("<h1>网站导航</h1>", s.Browser().Get("aspx/plugin/default.aspx"));
                Assert.Contains("<h1>首页</h1>", s.Browser().Get("aspx/site2/index.aspx"));
            }
        }

        [Fact]
        public void A_site_whose_skin_has_no_tags_config_is_skipped_and_logged_and_one_without_about_xml_fails_the_install()
        {
            using (var s = new Site())
            {
                // The skin "noskin" has no folder, so this site is skipped and logged while the
                // install still reports success and site 1 is generated.
                AddSite(s, 3, "site3", "noskin");
                Assert.Equal(Success, Install(s, true));
                Assert.False(Directory.Exists(Path.Combine(s.Www, "aspx/site3")));
                Assert.Equal(0L, s.Scalar("select count(*) from dt_article where channel_id=3"));
                Assert.True(Directory.Exists(Path.Combine(s.Www, "aspx/main")));
                // The message may be in any log file, so all of them are read together.
                string log = string.Concat(Directory.GetFiles(Path.Combine(s.Www, "App_Data/logs")).Select(File.ReadAllText));
                Assert.Contains("noskin模板不存在，生成[分站]站点失败！", log);

                // A skin with a tags.config but no about.xml makes the whole install fail with
                // status 0.
                AddSite(s, 4, "site4", "half");
                Directory.CreateDirectory(Path.Combine(s.Www, "templates/half"));
                File.WriteAllText(Path.Combine(s.Www, "templates/half/tags.config"), "<tags></tags>");
                Assert.Equal("{\"status\": 0, \"msg\": \"网站初始化失败！\"}", Install(s, false));
            }
        }
    }
}
