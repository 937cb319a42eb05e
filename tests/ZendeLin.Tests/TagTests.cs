/*
 * Drives the tag editors and the home-page settings through an administrator Browser, then checks
 * what the site wrote to disk. That means each skin's tags.config, the regenerated aspx pages and
 * about.xml under the run's www folder. The tests share one Site, so tags, categories and files
 * from earlier tests stay around; each test uses its own tag names and category ids.
 * PageTemplateTests needs no site: it calls PageTemplate.V2GetTemplate directly on files in a
 * per-test folder under the test base directory and compares the generated code line by line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;
using ZendeLin.Common;
using static ZendeLin.Tests.Browser;

namespace ZendeLin.Tests
{
    /// <summary>Tags (tags_list and the editors), the page templates they regenerate, and the home-page settings.</summary>
    [Collection("site")]
    public class TagTests
    {
        private readonly Site site;
        public TagTests(Site site) { this.site = site; }

        /// <summary>
        /// Resolves a file inside a skin, e.g. www/templates/default/tags.config.
        /// </summary>
        private string Skin(string file = "tags.config", string skin = "default") => Path.Combine(site.Www, "templates", skin, file);

        /// <summary>
        /// Reloads tags.config on every call and returns the one tag whose name ends with nameEnd,
        /// or null if none does. Names look like "{$ltcms_t_feedback}", so "_t_feedback}" pins one
        /// tag. More than one match makes SingleOrDefault throw.
        /// </summary>
        private XElement Tag(string nameEnd, string skin = "default") =>
            XDocument.Load(Skin("tags.config", skin)).Root.Elements("tag").SingleOrDefault(t => ((string)t.Element("name")).EndsWith(nameEnd));

        /// <summary>
        /// Reads the tag type's id from the dt_tag_type table, which the editors' and the list's
        /// query strings carry.
        /// </summary>
        private string TypeId(string type) => site.Scalar("select id from dt_tag_type where name=@p0", type).ToString();

        /// <summary>signs in, opens tags_list and chooses the type in the add dropdown</summary>
        private Browser Editor(string type)
        {
            // Choosing a type in tags_list's add dropdown redirects to that type's editor. The
            // asserts pin the editor page and its Add query for channel 1.
            var b = site.Admin();
            b.Get("admin/tags/tags_list.aspx");
            b.PostBack("ddlAdd", F("ddlAdd", type));
            Assert.Equal("/admin/tags/tags_edit_" + type + ".aspx", b.Url.AbsolutePath);
            Assert.Equal("?action=Add&type=" + TypeId(type) + "&channel=1", b.Url.Query);
            return b;
        }

        /// <summary>
        /// The edit address is built the way tags_list links it, so the same string serves both as
        /// the expected link and as the page to open.
        /// </summary>
        private string EditLink(Browser b, string type, XElement tag) =>
            "tags_edit_" + type + ".aspx?id=" + tag.Element("id").Value + "&type=" + TypeId(type) + "&channel=1&action=Edit";

        /// <summary>
        /// Each row holds an editor type, the form fields to save, and a fragment the saved tag's
        /// context must contain. For example, articlelist with tagTitleLen 12 must produce
        /// getTitle(...,12). The property builds new arrays and dictionaries on each read, so a
        /// test may change its own dictionary.
        /// </summary>
        public static IEnumerable<object[]> Editors => new[]
        {
            new object[] { "articlelist", F("tagMark", "al", "tagNum", "7", "tagTitleLen", "12", "tagTime", "MM-dd", "tagContent", "<li>#title</li>"),
                "<li><%write getTitle({strtoint({dr[id]})},12)%></li>" },
            new object[] { "classforarticlelist", F("tagMark", "ca", "tagNum", "7", "tagTitleLen", "12", "tagTime", "MM-dd",
                "tagsubContent", "<h2>#title</h2><ul> #inloop </ul>", "tagContent", "<li>#title</li>"),
                "<ul><%set DataTable cd_ca=get_article_list(channel_id, {strtoint({cdr[id]})}, 7, " },
            new object[] { "comment_add", F("tagMark", "cm", "tagContent", "<p>#valiCode</p>"), "<p><span>验证码：</span>" },
            new object[] { "comment_list", F("tagMark", "cl", "txtPgitem", "8", "tagTime", "MM-dd", "tagContent", "<li>#user_name #add_time #reply_time</li>",
                "txtReply", "<p>#reply_content</p>"), "<li>{dr[user_name]} <%datetostr({dr[add_time]},MM-dd)%> <%datetostr({dr[reply_time]},MM-dd)%></li>" },
            new object[] { "feedback", F("tagMark", "fb", "tagNum", "7", "tagType", "1", "tagTime", "MM-dd", "tagContent", "<li>#user_name #inloop</li>",
                "tagSubContent", "<p>#reply_content</p>"), "<%loop list fb%>" },
            new object[] { "navigation", F("tagNick", "nv", "tagCss", "nav", "tagLevel", "2", "tagContent", "<li>#title</li>", "tagSubContent", "<dd>#title</dd>"),
                "<%write get_navigation_list(nav_Tag_nv,nav_subTag_nv,nav_Para_nv,channel_id,category_id)%>" },
            new object[] { "pagelist", F("tagMark", "pl", "tagTitleLen", "12", "tagContentLen", "50", "tagOrder", "add_time desc", "tagTime", "MM-dd", "tagContent", "<li>#title</li>"),
                "<%set DataTable pl = get_article_list(getUrlKey(channel_id), category_id, page, " },
            new object[] { "searchlist", F("tagSerachAttr", "<p>#keyword</p><ul>#searchloop</ul>", "tagNum", "7", "tagTime", "MM-dd", "tagContent", "<li>#title</li>"),
                "<p>{keyword}</p><ul><%foreach(DataRow dr in searchlist.Rows)%>" },
            new object[] { "slidelist", F("tagMark", "sl", "tagNum", "3", "tagOrder", "add_time desc", "tagTime", "MM-dd", "tagContent", "<li>#img_url</li>"), "<li><%write getSlide({strtoint({dr[id]})})%></li>" },
        };

        [Theory]
        [MemberData(nameof(Editors))]
        public void Editor_adds_a_tag_shows_it_again_for_edit_and_saves_the_edit_then_regenerates_the_pages(string type, Dictionary<string, string> fields, string context)
        {
            var b = Editor(type);
            // The name is added to the dictionary so that the edit page check below covers it too.
            fields["tagName"] = "t_" + type;
            b.Click("saveLabel", fields);
            Assert.Contains("新增标签信息成功", b.Html);
            XElement tag = Tag("_t_" + type + "}");
            Assert.Contains(context, tag.Element("context").Value);

            b.Get("admin/tags/tags_list.aspx");
            // Entities are decoded so that the list's "&amp;"-separated query matches the plain
            // link.
            Assert.Contains(EditLink(b, type, tag), b.Html.Replace("&amp;", "&"));
            b.Get("admin/tags/" + EditLink(b, type, tag));
            var shown = Browser.FormFields(b.Html);
            // Every field that was saved must come back as the editor's form value. Line breaks at
            // the start of a value are ignored because the editor's text areas can lead with them.
            foreach (var kv in fields) Assert.Equal(kv.Value, shown[kv.Key].TrimStart('\r', '\n'));

            // The one-second margin allows for coarse file timestamps. The edit must regenerate
            // index.aspx, so its write time is compared with this mark.
            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            // Only tagContent is overridden. Every other field is posted back as the edit page
            // showed it, so the original fragment must still be present.
            b.Click("saveLabel", F("tagContent", fields["tagContent"] + "<i>v2</i>"));
            Assert.Contains("修改标签信息成功", b.Html);
            tag = Tag("_t_" + type + "}");
            Assert.Contains("<i>v2</i>", tag.Element("context").Value);
            Assert.Contains(context, tag.Element("context").Value);
            Assert.True(File.GetLastWriteTimeUtc(Path.Combine(site.Www, "aspx", "main", "index.aspx")) >= before);
        }

        [Fact]
        public void Slide_list_editor_lists_the_home_areas_and_keeps_an_area_or_a_course_category_on_edit()
        {
            // Inserted straight into the database so that the slide editor can offer it as a
            // course category.
            site.Exec("insert into dt_article_category (id, channel_id, title, parent_id, class_list, class_layer) values (5101, 1, '幻灯课程', 0, ',5101,', 1)");
            var b = Editor("slidelist");
            // Switching tagClassID to "area" reloads ddlPointed with the home areas instead of
            // categories.
            b.PostBack("tagClassID", F("tagClassID", "area"));
            Assert.Contains("<option value=\"#area3#\">区域3</option>", b.Html);
            b.Click("saveLabel", F("tagName", "t_slidearea", "tagMark", "sa", "ddlPointed", "#area2#", "tagContent", "<li>#title</li>"));
            b.Get("admin/tags/" + EditLink(b, "slidelist", Tag("_t_slidearea}")));
            Assert.Equal("#area2#", Browser.FormFields(b.Html)["ddlPointed"]);
            // The Add page is opened directly here, without going through tags_list.
            b.Get("admin/tags/tags_edit_slidelist.aspx?action=Add&type=" + TypeId("slidelist") + "&channel=1");
            b.Click("saveLabel", F("tagName", "t_slidecourse", "tagMark", "sc", "ddlPointed", "5101", "tagContent", "<li>#title</li>"));
            b.Get("admin/tags/" + EditLink(b, "slidelist", Tag("_t_slidecourse}")));
            Assert.Equal("5101", Browser.FormFields(b.Html)["ddlPointed"]);
            // Saving the unchanged edit form must regenerate the context from the kept category
            // 5101.
            b.Click("saveLabel");
            Assert.Contains("get_article_list(channel_id,5101, 5,", Tag("_t_slidecourse}").Element("context").Value);
        }

        [Theory]
        [InlineData("navigation", "tagNick", "bad-nick", "标签别名只能包含字母、数字或下划线")]
        [InlineData("feedback", "tagMark", "bad-mark", "标签别名只能包含字母、数字或下划线")]
        [InlineData("feedback", "tagNum", "7 条", "条数和长度只能是数字")]
        public void Editors_refuse_a_nick_other_than_letters_digits_and_underscores_and_numbers_that_are_not_digits(string type, string field, string value, string message)
        {
            var b = Editor(type);
            // F keeps the last value for a repeated key. In the tagMark row, "bad-mark" replaces
            // "okmark", so only the field under test is invalid.
            b.Click("saveLabel", F("tagName", "bad" + field, "tagMark", "okmark", field, value, "tagContent", "<li>#title</li>"));
            Assert.Contains(message, b.Html);
            // A refused save must leave no tag in tags.config.
            Assert.Null(Tag("_bad" + field + "}"));
        }

        [Fact]
        public void Tags_list_lists_newest_first_filters_by_type_opens_editors_deletes_and_switches_site()
        {
            var b = Editor("comment_add");
            b.Click("saveLabel", F("tagName", "older", "tagMark", "o1", "tagContent", "<p>1</p>"));
            b = Editor("comment_add");
            b.Click("saveLabel", F("tagName", "newer", "tagMark", "n1", "tagContent", "<p>2</p>"));
            b.Get("admin/tags/tags_list.aspx");
            // Both tags are of the same type, so their order in the list shows that it is newest
            // first.
            Assert.True(b.Html.IndexOf("{$ltcms_newer}") < b.Html.IndexOf("{$ltcms_older}"));
            // Collapsing whitespace lets one non-greedy pattern match across the row's lines, from
            // the tag name through its type label to the manage link.
            Assert.Matches("{\\$ltcms_newer}.*?评论表单.*?管理", Regex.Replace(b.Html, "\\s+", " "));

            // Filtering by type reloads the list with the type in the query.
            b.PostBack("ddlTagType", F("ddlTagType", TypeId("comment_add")));
            Assert.Equal("?type=" + TypeId("comment_add") + "&channel=1", b.Url.Query);
            Assert.Contains("{$ltcms_newer}", b.Html);
            b.PostBack("ddlTagType", F("ddlTagType", TypeId("slidelist")));
            Assert.DoesNotContain("{$ltcms_newer}", b.Html);

            b.Get("admin/tags/tags_list.aspx");
            b.PostBack("ddlAdd", F("ddlAdd", "page"));
            Assert.Equal("/admin/tags/tags_edit_page.aspx", b.Url.AbsolutePath);
            Assert.Contains("单页标签", b.Html);

            b.Get("admin/tags/tags_list.aspx");
            // Takes the name of the nearest self-closing input before "{$ltcms_older}". The
            // tempered (?:(?!<tr).)*? keeps the match within that tag's row, so the checkbox of
            // another row is never picked.
            string box = Regex.Match(b.Html, "name=\"([^\"]+)\"[^>]*/>(?:(?!<tr).)*?\\{\\$ltcms_older\\}", RegexOptions.Singleline).Groups[1].Value;
            // btnDel is raised as the event target rather than sent as a button, with only the
            // older tag's box checked. One deletion must be reported.
            b.PostBack("btnDel", F(box, "on"));
            Assert.Contains("删除成功1条", b.Html);
            Assert.Null(Tag("{$ltcms_older}"));
            Assert.NotNull(Tag("{$ltcms_newer}"));

            // a second site with its own skin: its tags are listed once it is chosen, and the choice is kept
            site.Exec("insert into dt_channel_category (id, title, build_path, templet_path) values (7, '第二站点', 'second', 'second');"
                + "insert into dt_channel (id, category_id, name, title) values (7, 7, 'second', '第二频道')");
            Directory.CreateDirectory(Path.GetDirectoryName(Skin("tags.config", "second")));
            File.WriteAllText(Skin("tags.config", "second"), "<tags><tag><id>1</id><name>{$ltcms_other}</name><type>3</type><addtime>2024-01-01T00:00:00</addtime></tag></tags>");
            try
            {
                b.Get("admin/tags/tags_list.aspx");
                // After choosing channel 7, the list shows only that skin's tags. Reloading the
                // list must keep the choice, and its links must carry channel=7.
                b.PostBack("ddlChannel", F("ddlChannel", "7"));
                Assert.Contains("{$ltcms_other}", b.Html);
                Assert.DoesNotContain("{$ltcms_newer}", b.Html);
                b.Get("admin/tags/tags_list.aspx");
                Assert.Contains("{$ltcms_other}", b.Html);
                Assert.Contains("channel=7", b.Html.Replace("&amp;", "&"));
            }
            finally
            {
                site.Exec("delete from dt_channel where id=7; delete from dt_channel_category where id=7");
            }
        }

        [Fact]
        public void Regenerated_pages_hold_the_tags_code_and_the_home_page_renders()
        {
            // news_list.html is replaced with a template using tag pt. finally copies the original
            // back from the source tree.
            File.WriteAllText(Skin("news_list.html"), "<div>{$ltcms_pt}</div>");
            try
            {
                var b = Editor("articlelist");
                b.Click("saveLabel", F("tagName", "pt", "tagMark", "pt", "tagContent", "<li>#title</li>"));
                // Saving the tag regenerates news_list.aspx, which must contain the tag's code,
                // and no "ltcms" tag marker may be left unreplaced.
                string news = File.ReadAllText(Path.Combine(site.Www, "aspx", "main", "news_list.aspx"));
                Assert.Contains("Inherits=\"ZendeLin.Web.UI.BasePage\"", news);
                Assert.Contains("foreach (DataRow dr in pt.Rows)", news);
                Assert.Contains("templateBuilder.Append(getTitle(Utils.StrToInt(dr[\"id\"].ToString(), 0),30));", news);
                Assert.DoesNotContain("ltcms", news);

                b.Get("aspx/main/index.aspx");
                Assert.Contains("<h1>首页</h1>", b.Html);
                Assert.Contains("&copy; " + DateTime.Now.Year, b.Html);
            }
            finally
            {
                File.Copy(Path.Combine(Site.Root, "ZendeLin.Web", "src", "templates", "default", "news_list.html"), Skin("news_list.html"), true);
            }
        }

        [Fact]
        public void Index_setting_binds_each_area_to_a_category_and_saves_the_chosen_banner()
        {
            // 5002 is a second-level child of 5001, so the area dropdowns show it indented under
            // its parent.
            site.Exec("insert into dt_article_category (id, channel_id, title, parent_id, class_list, class_layer) values "
                + "(5001, 1, '资讯', 0, ',5001,', 1), (5002, 1, '公司新闻', 5001, ',5001,5002,', 2)");
            var b = site.Admin();
            b.Get("admin/settings/index_setting.aspx");
            // The home page has three area dropdowns, whose posted names are read from the page.
            var areas = Regex.Matches(b.Html, "<select name=\"(rpt_area[^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(3, areas.Count);
            Assert.Contains(">　├ 公司新闻</option>", b.Html);

            // Choosing banner 2 loads its stored text, position, size, color, font and style into
            // the form.
            b.PostBack("ddlList", F("ddlList", "2"));
            var shown = Browser.FormFields(b.Html);
            Assert.Equal(new[] { "专业课程培训", "60", "40", "24", "#333333", "宋体", "normal" },
                new[] { "txtTitle", "txtLeft", "txtTop", "txtSize", "txtColor", "ddlFont", "ddlBold" }.Select(k => shown[k]));
            b.Click("btnSave", F(areas[0], "5002", areas[1], "5001", areas[2], "5002", "txtTitle", "新横幅", "txtLeft", "5", "txtTop", "6",
                "txtSize", "7", "txtColor", "#123456", "ddlFont", "黑体", "ddlBold", "italic"));
            Assert.Contains("修改信息成功", b.Html);

            // about.xml keeps one entry per area, in order, as category title and id. Only banner
            // 2 changes; banner 1 keeps its text.
            var about = XDocument.Load(Skin("about.xml")).Root;
            Assert.Equal(new[] { "公司新闻:5002", "资讯:5001", "公司新闻:5002" },
                about.Element("indexArea").Elements().Select(e => e.Attribute("name").Value + ":" + e.Attribute("value").Value));
            var banner = about.Element("banner").Elements().ToList();
            Assert.Equal("新横幅|5|6|7|#123456|黑体|italic", string.Join("|", new[] { "text", "left", "top", "size", "color", "font", "style" }.Select(a => banner[1].Attribute(a).Value)));
            Assert.Equal("欢迎光临", banner[0].Attribute("text").Value);

            b.Get("admin/settings/index_setting.aspx");
            var selected = Browser.FormFields(b.Html);
            Assert.Equal(new[] { "5002", "5001", "5002" }, areas.Select(a => selected[a]));

            // an area left at 请选择绑定栏目 keeps its category, and the rest is saved
            b.Click("btnSave", F(areas[0], "5001", areas[2], ""));
            Assert.Contains("修改信息成功", b.Html);
            Func<string> saved = () => string.Join(",", XDocument.Load(Skin("about.xml")).Root.Element("indexArea").Elements().Select(e => e.Attribute("value").Value));
            Assert.Equal("5001,5001,5002", saved());

            // a manager who may only view the settings cannot save them
            site.AddManager("settingviewer", "pw123456", 2);
            var viewer = site.Admin("settingviewer", "pw123456");
            viewer.Get("admin/settings/index_setting.aspx");
            viewer.Click("btnSave", F(areas[0], "5002"));
            Assert.Contains("您没有管理该页面的权限", viewer.Html);
            Assert.Equal("5001,5001,5002", saved());
        }
    }

    /// <summary>The conversion rules of PageTemplate for the forms the tag editors emit.</summary>
    public class PageTemplateTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so a GUID-based
        /// skin name gives every test its own folders.
        /// </summary>
        private readonly string skin = "rule" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Maps "templates" or "aspx" to that folder under the test base directory, e.g.
        /// bin/.../aspx/rule&lt;guid&gt;.
        /// </summary>
        private string Dir(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name, skin);

        /// <summary>
        /// Directory.Delete throws if a folder is missing, so the test has to produce both folders.
        /// </summary>
        public void Dispose() { Directory.Delete(Dir("templates"), true); Directory.Delete(Dir("aspx"), true); }

        [Fact]
        public void Tags_are_replaced_from_the_skin_and_every_emitted_form_becomes_code()
        {
            Directory.CreateDirectory(Dir("templates"));
            // The tag's context is stored XML-escaped; &lt; and &gt; must be read back as < and >
            // before conversion.
            File.WriteAllText(Path.Combine(Dir("templates"), "tags.config"),
                "<tags><tag><name>{$ltcms_fb}</name><context>&lt;%loop list fb%&gt;&lt;%if({list[reply_content]}!=\"\")%&gt;"
                + "&lt;%datetostr({list[add_time]},MM-dd)%&gt;&lt;%/if%&gt;&lt;%=(list__loop__id+10*(page-1))%&gt;&lt;%/loop%&gt;</context></tag></tags>");
            // The template uses one known tag, one unknown tag, a set, a function call, csharp
            // blocks on separate lines, {webpath}, a backslash and a closing script tag.
            File.WriteAllText(Path.Combine(Dir("templates"), "t.html"),
                "{$ltcms_fb}{$ltcms_unknown}<%set (DataTable)cl=get_comment_list(model.id, 8)%><%showLinkUrl({dr[category_id]},{dr[id]})%>"
                + "<%csharp%>if (x==1)<%/csharp%>\r\n<%csharp%>{<%/csharp%>\n<a href=\"{webpath}x\">\\</a></script>");
            // Reads t.html from the templates folder and writes t.aspx into the aspx folder;
            // "Some.Page" ends up as the page's Inherits attribute.
            PageTemplate.V2GetTemplate("/", "templates", skin, "t.html", "t.aspx", "Some.Page", skin, 1);
            string[] code = File.ReadAllLines(Path.Combine(Dir("aspx"), "t.aspx"));
            string[] expected = {
                "int list__loop__id = 0;", "foreach (DataRow list in fb.Rows)", "{", "list__loop__id++;",
                "if ((list[\"reply_content\"].ToString()!=\"\"))", "{",
                "templateBuilder.Append(Convert.ToDateTime(list[\"add_time\"].ToString()).ToString(\"MM-dd\"));", "}",
                "templateBuilder.Append((list__loop__id+10*(page-1)));", "}",
                "templateBuilder.Append(\"{$ltcms_unknown}\");",
                "DataTable cl=get_comment_list(model.id, 8);",
                "templateBuilder.Append(showLinkUrl(dr[\"category_id\"].ToString(),dr[\"id\"].ToString()));",
                "if (x==1)", "{",
                "templateBuilder.Append(\"<a href=\\\"\");", "templateBuilder.Append(webpath);", "templateBuilder.Append(\"x\\\">\\\\</a><\\u002Fscript>\");" };
            // Only the lines after the builder declaration are compared. If that line is missing,
            // IndexOf's -1 gives a start of 0.
            int start = Array.IndexOf(code, "StringBuilder templateBuilder = new StringBuilder();") + 1;
            Assert.Equal(expected, code.Skip(start).Take(expected.Length));
            Assert.StartsWith("<%@ Page Language=\"C#\" AutoEventWireup=\"true\" Inherits=\"Some.Page\"", code[0]);
        }
    }
}
