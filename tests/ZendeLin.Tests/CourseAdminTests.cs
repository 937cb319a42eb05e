/*
 * Drives the course administration pages through a signed-in admin browser and checks the rendered
 * HTML, the alert-and-redirect scripts, the database rows and the manager log. Each test seeds its
 * own channel with direct SQL under a site id of its own (41, 42, 43). Rows and Titles read the
 * repeater rows from their hidden id inputs, so a post can target one row's control by name. The
 * extension settings test runs BLL.extconfig against a temporary copy of ext.config through the
 * Ext subclass, which swaps the file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static ZendeLin.Tests.Browser;

namespace ZendeLin.Tests
{
    /// <summary>The course screens (admin/weike), the template type dialog and the extension settings (BLL.extconfig).</summary>
    [Collection("site")]
    public class CourseAdminTests
    {
        /// <summary>
        /// Fixture handed in for the "site" collection; every query and browser in this class goes
        /// through it.
        /// </summary>
        private readonly Site site;
        public CourseAdminTests(Site site) { this.site = site; }

        /// <summary>a site with its channel (the channel with this id too, or with the given one; channel name "c"+id)</summary>
        private void AddSite(int id, int channel = 0) =>
            site.Exec("insert into dt_channel_category(id,title,build_path,templet_path) values (@p0,@p1,@p2,'default');" +
                "insert into dt_channel(id,category_id,name,title) values (@p3,@p0,@p2,@p1)", id, "站点" + id, "c" + id, channel == 0 ? id : channel);

        /// <summary>
        /// Deletes only the channel category and channel rows; categories and articles seeded under
        /// the channel stay in their tables.
        /// </summary>
        private void DropSite(int id) => site.Exec("delete from dt_channel_category where id=@p0;delete from dt_channel where category_id=@p0", id);

        /// <summary>
        /// Inserts a course category and returns its id. class_list starts as the parent's list, or
        /// "," for a root where the subquery finds no row, and then gets the new id appended: a
        /// parent list ",5," with new id 7 gives ",5,7,".
        /// </summary>
        private int Category(int channel, string title, int parent, int sort, int show = 1, int weike = 1)
        {
            site.Exec("insert into dt_article_category(channel_id,title,parent_id,sort_id,is_show,is_weike,class_list) values " +
                "(@p0,@p1,@p2,@p3,@p4,@p5,coalesce((select class_list from dt_article_category where id=@p2),','))", channel, title, parent, sort, show, weike);
            // max(id) is read as the row just inserted, so no other insert may run between these
            // two statements.
            int id = Convert.ToInt32(site.Scalar("select max(id) from dt_article_category"));
            site.Exec("update dt_article_category set class_list=class_list||id||',' where id=@p0", id);
            return id;
        }

        /// <summary>
        /// Inserts a weike article with add_time built from the day string, img_url
        /// "/upload/&lt;title&gt;.jpg", and returns its id.
        /// </summary>
        private int Article(int channel, int category, string title, int sort, string day, string flags = "")
        {
            site.Exec("insert into dt_article(channel_id,category_id,title,sort_id,add_time,is_weike,img_url) values (@p0,@p1,@p2,@p3,@p4,1,'/upload/'||@p2||'.jpg')",
                channel, category, title, sort, "2024-01-" + day + " 10:00:00");
            int id = Convert.ToInt32(site.Scalar("select max(id) from dt_article"));
            // flags is a raw SET clause such as "is_slide=1,is_lock=1", applied after the insert.
            if (flags != "") site.Exec("update dt_article set " + flags + " where id=@p0", id);
            return id;
        }

        /// <summary>the listed rows in order: row id → the name of the row's control</summary>
        private static Dictionary<string, string> Rows(string html, string control) =>
            Regex.Matches(html, "<input[^>]*\\$hidId\"[^>]*>").Cast<Match>()
                .ToDictionary(m => Browser.Attr(m.Value, "value"), m => Browser.Attr(m.Value, "name").Replace("hidId", control));

        /// <summary>
        /// Looks up the article title for each listed row id and keeps page order; the control name
        /// is empty because only the keys are used.
        /// </summary>
        private string[] Titles(string html) =>
            Rows(html, "").Keys.Select(id => site.Scalar("select title from dt_article where id=@p0", id).ToString()).ToArray();

        /// <summary>
        /// Counts log rows with exactly this remark and action type, so each assertion checks one
        /// specific log write.
        /// </summary>
        private long Logs(string remark, string action = "Edit") => (long)site.Scalar("select count(*) from dt_manager_log where action_type=@p1 and remark=@p0", remark, action);

        [Fact]
        public void Category_list_shows_the_course_tree_saves_sort_numbers_deletes_checked_and_switches_site()
        {
            AddSite(41);
            // Tree: 语言 (sort 2) > 英语 > 口语 (hidden), and 艺术 (sort 1) at the root; 普通 has is_weike
            // 0.
            int lang = Category(41, "语言", 0, 2), en = Category(41, "英语", lang, 1), oral = Category(41, "口语", en, 1, show: 0);
            int art = Category(41, "艺术", 0, 1), plain = Category(41, "普通", 0, 1, weike: 0);
            var b = site.Admin();
            b.Get("admin/weike/category_list.aspx");
            // Picking the channel posts back and redirects with channel_id in the query.
            b.PostBack("ddlChannel", F("ddlChannel", "41"));
            Assert.Equal("?channel_id=41", b.Url.Query);

            var sorts = Rows(b.Html, "txtSortId");
            // Roots come in sort_id order (艺术 1 before 语言 2), each followed by its subtree; 普通 is
            // missing because it is not a weike category.
            Assert.Equal(new[] { art, lang, en, oral }.Select(i => i.ToString()), sorts.Keys);
            Assert.Contains("<span class=\"folder-open\"></span>艺术</td>", b.Html);
            // Indentation grows with depth: 0px before 英语 at the second level, 24px before 口语 at
            // the third.
            Assert.Contains("<span style=\"display:inline-block;width:0px;\"></span><span class=\"folder-line\"></span><span class=\"folder-open\"></span>英语</td>", b.Html);
            Assert.Matches("width:24px;\"></span><span class=\"folder-line\"></span><span class=\"folder-open\"></span>口语</td>\\s*<td>微课类型</td>\\s*<td><span class=\"tDefault\">隐藏栏目</span>", b.Html);
            Assert.Matches("艺术</td>\\s*<td>微课类型</td>\\s*<td><span class=\"tGreen\">显示栏目</span>", b.Html);

            // The non-numeric "x" is stored as 99 and "5" as given; 英语, 口语 and the unlisted 普通
            // keep 1, which gives 99,5,1,1,1 below.
            b.PostBack("btnSave", F(sorts[art.ToString()], "x", sorts[lang.ToString()], "5"));
            Assert.Contains("alert('保存排序成功！');location.href='category_list.aspx?channel_id=41';", b.Html);
            Assert.Equal("99,5,1,1,1", string.Join(",", new[] { art, lang, en, oral, plain }.Select(i => site.Scalar("select sort_id from dt_article_category where id=@p0", i))));
            Assert.Equal(1, Logs("保存c41课程类型分类排序"));

            b.Get("admin/weike/category_list.aspx?channel_id=41");
            // Deleting the checked 语言 also removes 英语 and 口语 beneath it, which leaves 艺术 and 普通.
            b.PostBack("btnDelete", F(Rows(b.Html, "chkId")[lang.ToString()], "on"));
            Assert.Contains("alert('删除数据成功！');location.href='category_list.aspx?channel_id=41';", b.Html);
            Assert.Equal(new[] { art, plain }, site.Query("select id from dt_article_category where channel_id=41 order by id").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])));
            Assert.Equal(1, Logs("删除c41课程类型分类数据", "Delete"));
            DropSite(41);
        }

        [Fact]
        public void Article_list_orders_filters_switches_view_and_pages_with_its_settings_kept_in_cookies()
        {
            // the links carry the site id (42), the courses are in its channel (142)
            AddSite(42, 142);
            // The links use site id 42, while the categories and articles live in channel 142.
            int lang = Category(142, "语言", 0, 1), en = Category(142, "英语", lang, 1), art = Category(142, "艺术", 0, 2);
            Article(142, en, "英语入门", 5, "01");
            Article(142, en, "口语提高", 3, "02", "is_top=1");
            Article(142, art, "素描", 1, "03", "is_msg=1");
            Article(142, art, "油画", 1, "04", "is_slide=1,is_lock=1");
            // Of these six articles, the recycled one and the one with is_weike 0 never appear in
            // the lists below.
            Article(142, lang, "旧课程", 1, "05", "is_recyle=1");
            Article(142, lang, "普通文章", 1, "05", "is_weike=0");

            var b = site.Admin();
            Assert.Equal("/admin/weike/article_list.aspx", b.Url.AbsolutePath);
            b.Get("admin/weike/article_list.aspx?channel_id=42");
            // Default order puts the top article first, then ascending sort_id, and between 油画 and
            // 素描 (both sort 1) the later-added 油画 comes first.
            Assert.Equal(new[] { "口语提高", "油画", "素描", "英语入门" }, Titles(b.Html));
            // A second-level category is indented with a full-width space and "├" in the category
            // filter.
            Assert.Contains("<option value=\"" + en + "\">　├ 英语</option>", b.Html);

            // Filtering by 语言 takes in the articles of its sub-category 英语; its own two articles
            // are excluded as recycled or not weike.
            b.PostBack("ddlCategoryId", F("ddlCategoryId", lang.ToString()));
            Assert.Equal(new[] { "口语提高", "英语入门" }, Titles(b.Html));
            b.PostBack("ddlProperty", F("ddlProperty", "isTop"));
            // The property post redirects with every filter value in the query string, including
            // an empty keywords.
            Assert.Equal("?channel_id=42&category_id=" + lang + "&keywords=&property=isTop", b.Url.Query);
            Assert.Equal(new[] { "口语提高" }, Titles(b.Html));
            b.Get("admin/weike/article_list.aspx?channel_id=42");
            // The keyword "画" matches 油画 only, so the search reads titles.
            b.PostBack("lbtnSearch", F("txtKeywords", "画"));
            Assert.Equal(new[] { "油画" }, Titles(b.Html));
            // Each property value paired with the titles it should list, in list order; unIsLock
            // lists every course except 油画.
            var byProperty = new[] { ("isLock", "油画"), ("unIsLock", "口语提高,素描,英语入门"), ("isMsg", "素描"), ("isSlide", "油画") };
            foreach (var (property, titles) in byProperty)
                Assert.Equal(titles, string.Join(",", Titles(b.Get("admin/weike/article_list.aspx?channel_id=42&property=" + property))));

            b.Get("admin/weike/article_list.aspx?channel_id=42");
            // The chosen view is remembered, so a plain GET afterwards renders the image repeater
            // rptList2 with thumbnails and no rptList1.
            b.PostBack("lbtnViewImg");
            b.Get("admin/weike/article_list.aspx?channel_id=42");
            Assert.Contains("rptList2$ctl01$hidId", b.Html);
            Assert.DoesNotContain("rptList1$", b.Html);
            Assert.Contains("<img src='/upload/口语提高.jpg'", b.Html);
            b.PostBack("lbtnViewTxt");
            Assert.Contains("rptList1$ctl01$hidId", b.Html);

            // The page size posted here is kept for later GETs; with four courses and 3 per page,
            // page 1 holds three and page 2 the fourth.
            b.PostBack("txtPageNum", F("txtPageNum", "3"));
            b.Get("admin/weike/article_list.aspx?channel_id=42");
            Assert.Equal(new[] { "口语提高", "油画", "素描" }, Titles(b.Html));
            Assert.Equal("3", Browser.FormFields(b.Html)["txtPageNum"]);
            var next = Regex.Match(b.Html, "<div id=\"PageContent\"><span class=\"current\">1</span><a href=\"([^\"]*)\">2</a>");
            Assert.True(next.Success, b.Html);
            // The pager href is HTML-encoded in the page, so it is decoded before being requested
            // relative to admin/weike.
            b.Get("admin/weike/" + System.Web.HttpUtility.HtmlDecode(next.Groups[1].Value));
            Assert.Equal(new[] { "英语入门" }, Titles(b.Html));
            DropSite(42);
        }

        [Fact]
        public void Article_list_row_buttons_flip_flags_and_batch_actions_save_delete_and_move()
        {
            AddSite(43);
            int lang = Category(43, "语言", 0, 1), art = Category(43, "艺术", 0, 2);
            int a = Article(43, lang, "甲", 1, "01", "is_top=1"), c = Article(43, lang, "乙", 2, "02", "is_slide=1"), d = Article(43, art, "丙", 3, "03");
            var b = site.Admin();
            // Reads one integer column of an article; SQLite returns it as a long.
            Func<int, string, long> flag = (id, name) => (long)site.Scalar("select " + name + " from dt_article where id=@p0", id);

            b.Get("admin/weike/article_list.aspx?channel_id=43");
            // Each row button toggles its flag for that row only: is_top 1→0 on 甲, is_msg 0→1 on
            // 丙, is_slide 1→0 on 乙.
            b.PostBack(Rows(b.Html, "lbtnIsTop")[a.ToString()]);
            Assert.Equal(0, flag(a, "is_top"));
            b.PostBack(Rows(b.Html, "lbtnIsMsg")[d.ToString()]);
            Assert.Equal(1, flag(d, "is_msg"));
            b.PostBack(Rows(b.Html, "lbtnIsSlide")[c.ToString()]);
            Assert.Equal(0, flag(c, "is_slide"));
            // After 甲 loses is_top no row is on top, so only the "×" form of the label is
            // rendered.
            Assert.Contains("置顶×", b.Html);
            Assert.DoesNotContain("置顶√", b.Html);

            var sorts = Rows(b.Html, "txtSortId");
            // 甲's "x" becomes 99, 乙 gets 7, and 丙 keeps its seeded 3.
            b.PostBack("btnSave", F(sorts[a.ToString()], "x", sorts[c.ToString()], "7"));
            Assert.Contains("alert('保存排序成功啦！');location.href='article_list.aspx?channel_id=43&category_id=0&keywords=&property=';", b.Html);
            Assert.Equal(new long[] { 99, 7, 3 }, new[] { a, c, d }.Select(i => flag(i, "sort_id")));
            Assert.Equal(1, Logs("保存c43频道内容排序"));

            b.Get("admin/weike/article_list.aspx?channel_id=43");
            var checks = Rows(b.Html, "chkId");
            // The move dropdown posts back with 甲 and 乙 checked and moves them to 艺术, where 丙
            // already is, and reports 2 moved and 0 failed.
            b.PostBack("ddlMove", F("ddlMove", art.ToString(), checks[a.ToString()], "on", checks[c.ToString()], "on"));
            Assert.Contains("alert('转移成功2条，失败0条！');", b.Html);
            Assert.Equal(new long[] { art, art, art }, new[] { a, c, d }.Select(i => flag(i, "category_id")));
            Assert.Equal(1, Logs("转移内容到艺术频道内容成功2条，失败0条"));

            // An attribute row for 丙 that the delete must take with it.
            site.Exec("insert into dt_article_attribute_value(article_id,name,value) values (@p0,'sell_price','9')", d);
            b.Get("admin/weike/article_list.aspx?channel_id=43");
            b.PostBack("btnDelete", F(Rows(b.Html, "chkId")[d.ToString()], "on"));
            Assert.Contains("alert('删除成功1条，失败0条！');location.href='article_list.aspx?channel_id=43&category_id=0&keywords=&property=';", b.Html);
            Assert.Null(site.Scalar("select id from dt_article where id=@p0", d));
            Assert.Equal(0L, site.Scalar("select count(*) from dt_article_attribute_value where article_id=@p0", d));
            Assert.Equal(1, Logs("删除c43频道内容成功1条，失败0条", "Delete"));
            DropSite(43);
        }

        [Fact]
        public void Template_type_dialog_lists_the_list_templates_and_marks_the_current_one()
        {
            var b = site.Browser();
            b.Get("admin/dialog/dialog_template_type.aspx?templet_type=photo_list");
            // Only the list templates are offered, each with its file name, and the one named by
            // templet_type gets class "this".
            Assert.Equal(new[] { "<li class=\"\">news_list（news_list.html）</li>", "<li class=\"this\">photo_list（photo_list.html）</li>" },
                Regex.Matches(b.Html, "<li.*?</li>").Cast<Match>().Select(m => m.Value));
        }

        /// <summary>
        /// Points the inherited path at a temporary file, so the site's own ext.config stays
        /// unchanged.
        /// </summary>
        private class Ext : BLL.extconfig
        {
            public Ext(string file) { path = file; }
        }

        [Fact]
        public void Extension_settings_are_cached_until_the_file_changes_and_sites_are_added_saved_and_removed()
        {
            // Receives a copy of the site's ext.config, so the test starts from its settings.
            string file = Path.GetTempFileName();
            File.Copy(Path.Combine(Site.Root, "ZendeLin.Web", "src", "xmlconfig", "ext.config"), file, true);
            var ext = new Ext(file);

            var config = ext.loadConfig(1);
            Assert.Equal(1, config.channel_id);
            Assert.False(config.filtermode);
            // The same instance comes back while the file is unchanged, which shows the settings
            // are cached.
            Assert.Same(config, ext.loadConfig(1));
            ext.saveConifg(new Model.extconfig { channel_id = 1, filtermode = true });
            // Polls up to 100 × 100 ms for the cache to pick up the rewritten file before
            // asserting on it.
            for (int i = 0; i < 100 && !ext.loadConfig(1).filtermode; i++) Thread.Sleep(100);
            Assert.True(ext.loadConfig(1).filtermode);

            // a new site copies the first site's settings
            Assert.True(ext.addSiteConfig(5));
            // getConfigs returns every site's settings keyed by channel id.
            var all = ext.getConfigs();
            Assert.Equal(new[] { 1, 5 }, all.Keys);
            Assert.Equal(5, all[5].channel_id);
            // The two-argument loadConfig reads the given file; site 5 carries site 1's filtermode
            // true.
            Assert.True(ext.loadConfig(file, 5).filtermode);

            all[5].filtermode = false;
            all[6] = new Model.extconfig { channel_id = 6 };
            // Saving the dictionary writes every entry: the changed site 5 and the new site 6,
            // while site 1 stays true.
            ext.saveConifg(all);
            Assert.Equal(new[] { 1, 5, 6 }, ext.getConfigs().Keys);
            Assert.False(ext.loadConfig(file, 5).filtermode);
            Assert.True(ext.loadConfig(file, 1).filtermode);

            Assert.True(ext.delSiteConfig(5));
            Assert.Equal(new[] { 1, 6 }, ext.getConfigs().Keys);
            // A removed site reads back as null.
            Assert.Null(ext.loadConfig(file, 5));

            // removing the first site leaves nothing in its place: a new site copies the next one's settings
            Assert.True(ext.delSiteConfig(1));
            Assert.True(ext.addSiteConfig(7));
            Assert.Equal(new[] { 6, 7 }, ext.getConfigs().Keys);
            // The new site takes its own channel id, not the one of the site it copied.
            Assert.Equal(7, ext.loadConfig(file, 7).channel_id);
            File.Delete(file);
        }
    }
}
