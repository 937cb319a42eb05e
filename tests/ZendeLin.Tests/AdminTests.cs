/*
 * End-to-end tests against the shared site fixture, driven through a scripted browser. They cover
 * manager sign-in, the City control's postback cascade, institution registration with the stored
 * row read back, cache clearing, category rights and role refusal. They share one database, so
 * each test creates its managers and rows under its own names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZendeLin.Common;
using static ZendeLin.Tests.Browser;

namespace ZendeLin.Tests
{
    /// <summary>Admin sign-in, the manager screens, the institution registration and the City control.</summary>
    [Collection("site")]
    public class AdminTests
    {
        private readonly Site site;
        public AdminTests(Site site) { this.site = site; }

        [Fact]
        public void Administrator_signs_in_and_reaches_the_page_asked_for()
        {
            var b = site.Browser();
            // An anonymous request for a manager page is redirected to the login page, which keeps
            // the requested address as ReturnUrl.
            b.Get("admin/manager/manager_cache.aspx");
            Assert.Equal("/admin/login.aspx", b.Url.AbsolutePath);
            b.Click("btnSubmit", F("txtUserName", "admin", "txtPassword", "admin888"));
            // After sign-in the browser lands on the page first requested rather than the default
            // page.
            Assert.Equal("/admin/manager/manager_cache.aspx", b.Url.AbsolutePath);
            Assert.Contains("缓存管理", b.Html);
        }

        [Fact]
        public void Sign_in_refuses_wrong_password_locked_manager_and_empty_fields()
        {
            // The lock message is only reached once the password matches, so this manager needs a
            // valid password.
            site.AddManager("locked1", "pw123456", 2, isLock: 1);
            var cases = new[] {
                ("admin", "wrong", "用户名或密码有误"),
                ("locked1", "pw123456", "尚未审核或已被锁定"),
                ("", "", "请输入用户名和密码") };
            // Each case uses a fresh browser so no session carries over. A refused attempt must
            // leave the user on the login page and still unable to open a manager page.
            foreach (var (user, pw, message) in cases)
            {
                var b = site.Browser();
                b.Get("admin/login.aspx");
                b.Click("btnSubmit", F("txtUserName", user, "txtPassword", pw));
                Assert.Equal("/admin/login.aspx", b.Url.AbsolutePath);
                Assert.Contains(message, b.Html);
                b.Get("admin/manager/manager_cache.aspx");
                Assert.Equal("/admin/login.aspx", b.Url.AbsolutePath);
            }
        }

        /// <summary>
        /// Returns one select's options as value:text strings, e.g. "1001:中国", in page order.
        /// </summary>
        private static List<string> Options(string html, string select)
        {
            // Singleline lets .*? span lines, and its laziness stops at the first </select>, so
            // only the named select is searched. An absent select gives an empty match and so an
            // empty list.
            var m = Regex.Match(html, "<select name=\"" + Regex.Escape(select) + "\".*?</select>", RegexOptions.Singleline);
            return Regex.Matches(m.Value, "<option[^>]*value=\"(\\d+)\"[^>]*>([^<]*)</option>").Cast<Match>()
                .Select(o => o.Groups[1].Value + ":" + o.Groups[2].Value).ToList();
        }

        [Fact]
        public void City_control_cascades_by_postback_down_to_the_deepest_choice()
        {
            var b = site.Browser();
            b.Get("houtai.aspx");
            Assert.Equal(new[] { "0:--请选择--", "1001:中国", "1012:美国", "1015:日本" }, Options(b.Html, "City$ddlInternational"));
            // Each postback fills only the next level with the chosen item's children, e.g. 1001
            // 中国 yields 1002 广东省 and 1009 北京市.
            b.PostBack("City$ddlInternational", F("City$ddlInternational", "1001"));
            Assert.Equal(new[] { "0:--请选择--", "1002:广东省", "1009:北京市" }, Options(b.Html, "City$ddlProvince"));
            b.PostBack("City$ddlProvince", F("City$ddlProvince", "1002"));
            Assert.Equal(new[] { "0:--请选择--", "1003:广州市", "1007:深圳市" }, Options(b.Html, "City$ddlCity"));
            b.PostBack("City$ddlCity", F("City$ddlCity", "1003"));
            Assert.Equal(new[] { "0:--请选择--", "1004:天河区", "1006:越秀区" }, Options(b.Html, "City$ddlCounty"));
            b.PostBack("City$ddlCounty", F("City$ddlCounty", "1004"));
            Assert.Equal(new[] { "0:--请选择--", "1005:石牌街道" }, Options(b.Html, "City$ddlCountry"));
            // choosing another province clears the levels below it
            b.PostBack("City$ddlProvince", F("City$ddlProvince", "1009"));
            // Choosing 1009 refills the city list with its own children and leaves the county list
            // holding only the placeholder.
            Assert.Equal(new[] { "0:--请选择--", "1010:北京市辖区" }, Options(b.Html, "City$ddlCity"));
            Assert.Equal(new[] { "0:--请选择--" }, Options(b.Html, "City$ddlCounty"));
        }

        /// <summary>
        /// Picks 中国, 广东省 and 深圳市 (1007) before submitting, because each postback fills the list the
        /// next choice comes from; 1007 becomes the stored City.
        /// </summary>
        private Browser Register(string user, string password)
        {
            var b = site.Browser();
            b.Get("houtai.aspx");
            b.PostBack("City$ddlInternational", F("City$ddlInternational", "1001"));
            b.PostBack("City$ddlProvince", F("City$ddlProvince", "1002"));
            b.PostBack("City$ddlCity", F("City$ddlCity", "1007"));
            b.Click("Button1", F("username", user, "password", password, "password1", password,
                "mechanismName", "阳光培训学校", "legalPersonName", "张三", "txtLegalPersonCardId1", "440101199001011234",
                "txtLegalPersonCardId2", "440101199001015678", "txtLicense", "LIC-001", "address", "南山大道1号",
                "mobile", "13800000000", "phone1", "0755", "phone2", "12345678", "email", "school@example.com",
                "schooleScale", "500人", "chooleContent", "一所培训学校"));
            return b;
        }

        [Fact]
        public void Institution_registration_stores_a_locked_member_manager_with_every_field()
        {
            var b = Register("school1", "pass1234");
            Assert.Contains("alert('恭喜您注册成功，请等待管理员审核！');location.href='../admin/login.aspx';", b.Html);
            var row = site.Query("select * from dt_manager where user_name='school1'").Rows[0];
            // A registration becomes role 3, takes that role's role_type, and starts locked.
            Assert.Equal(3L, row["role_id"]);
            Assert.Equal(site.Scalar("select role_type from dt_manager_role where id=3"), row["role_type"]);
            Assert.Equal(1L, row["is_lock"]);
            // The salt is six characters, and the stored password is DES of the entered one under
            // it, which is what admin/login.aspx checks.
            Assert.Equal(6, row["salt"].ToString().Length);
            Assert.Equal(DESEncrypt.Encrypt("pass1234", row["salt"].ToString()), row["password"]);
            Assert.Equal("阳光培训学校", row["real_name"]);
            Assert.Equal("13800000000", row["telephone"]);
            Assert.Equal("school@example.com", row["email"]);
            Assert.Equal("张三", row["LegalPersonName"]);
            // The two card number boxes are joined with ^, and the two phone boxes are
            // concatenated: 0755 + 12345678 = 075512345678.
            Assert.Equal("440101199001011234^440101199001015678", row["LegalPersonCardId"]);
            Assert.Equal("LIC-001", row["License"]);
            Assert.Equal(1007L, row["City"]);
            Assert.Equal("南山大道1号", row["Address"]);
            Assert.Equal("075512345678", row["Phone"]);
            Assert.Equal("500人", row["SchooleScale"]);
            Assert.Equal("一所培训学校", row["ChooleContent"]);

            // the name is taken now: refused, nothing stored
            b = Register("school1", "other");
            // A duplicate user name gets the generic save error and leaves exactly one row.
            Assert.Contains("alert('保存过程中发生错误！');", b.Html);
            Assert.Equal(1L, site.Scalar("select count(*) from dt_manager where user_name='school1'"));
        }

        [Fact]
        public void Cache_screen_lists_deletes_checked_and_clears_all()
        {
            var b = site.Admin();
            b.Get("houtai.aspx"); // caches the site's settings
            b.Get("admin/manager/manager_cache.aspx");
            Assert.Contains("<td>dt_cache_site_config1</td>", b.Html);
            // Maps each cache key in a hidden field to the checkbox of the same row, whose name is
            // found by swapping hidKey for chkId.
            var keys = Regex.Matches(b.Html, "<input[^>]*\\$hidKey\"[^>]*>").Cast<Match>()
                .ToDictionary(m => Browser.Attr(m.Value, "value"), m => Browser.Attr(m.Value, "name").Replace("hidKey", "chkId"));
            Assert.True(keys.Count > 0, b.Html);
            string first = keys.Keys.First();
            // Ticking only the first key's box deletes exactly one entry, which then disappears
            // from the list.
            b.Click("btnDelete", F(keys[first], "on"));
            Assert.Contains("alert('删除缓存成功1条！');location.href='manager_cache.aspx';", b.Html);
            b.Get("admin/manager/manager_cache.aspx");
            Assert.DoesNotContain("value=\"" + first + "\"", b.Html);
            b.PostBack("btnClear");
            Assert.Contains("alert('删除缓存成功！');", b.Html);
            b.Get("admin/manager/manager_cache.aspx");
            Assert.DoesNotContain("hidKey", b.Html);
        }

        private static List<string> Checked(string html) =>
            Regex.Matches(html, "<input[^>]*type=\"checkbox\"[^>]*>").Cast<Match>()
                .Where(m => m.Value.Contains("checked")).Select(m => Browser.Attr(m.Value, "name")).ToList();

        [Fact]
        public void Category_rights_screen_replaces_the_managers_rows_for_the_site()
        {
            // Site 1 gets two roots and one child: 501 语言 with child 502 英语, and 503 艺术.
            site.Exec("insert into dt_article_category(id,channel_id,title,parent_id,class_layer,sort_id) values (501,1,'语言',0,1,1),(502,1,'英语',501,2,1),(503,1,'艺术',0,1,2)");
            int user = site.AddManager("rights1", "pw123456", 2);
            // The manager already holds 503 in site 1 and 999 in site 2, so the save must replace
            // only the site 1 rows.
            site.Exec("insert into dt_manager_category(user_id,category_id,channel_id) values (@p0,503,1),(@p0,999,2)", user);
            var b = site.Admin();

            b.Get("admin/manager/manager_category.aspx?channel=1");
            Assert.Contains("alert('参数不正确！');history.back();", b.Html);

            b.Get("admin/manager/manager_category.aspx?userid=" + user + "&channel=1");
            var ids = Regex.Matches(b.Html, "<input[^>]*\\$hidId\"[^>]*>").Cast<Match>()
                .ToDictionary(m => Browser.Attr(m.Value, "value"), m => Browser.Attr(m.Value, "name").Replace("hidId", "chkId"));
            // Categories come in tree order, with 502 shown indented under 501.
            Assert.Equal(new[] { "501", "502", "503" }, ids.Keys.ToArray());
            Assert.Contains("　├ 英语", b.Html);
            Assert.Equal(new[] { ids["503"] }, Checked(b.Html));

            // Turns 503's box off and turns on 502 and the whole-site root box.
            b.Click("btnSubmit", F(ids["503"], null, ids["502"], "on", "rptList$ctl00$chkRootId", "on"));
            Assert.Contains("alert('保存栏目权限成功！');", b.Html);
            var rows = site.Query("select category_id||'@'||channel_id from dt_manager_category where user_id=@p0 order by channel_id,category_id", user)
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString());
            // The root box is stored as category 0, 503 is gone, and the site 2 row 999 survives.
            Assert.Equal(new[] { "0@1", "502@1", "999@2" }, rows);
            Assert.Equal(1L, site.Scalar("select count(*) from dt_manager_log where action_type='Edit' and remark='保存栏目权限成功'"));

            b.Get("admin/manager/manager_category.aspx?userid=" + user + "&channel=1");
            Assert.Equal(new[] { "rptList$ctl00$chkRootId", ids["502"] }, Checked(b.Html));

            // changing the site reloads for it
            site.Exec("insert into dt_channel_category(id,title,build_path,templet_path) values (2,'分站','site2','default')");
            b.Get("admin/manager/manager_category.aspx?userid=" + user + "&channel=1");
            b.PostBack("ddlChannel", F("ddlChannel", "2"));
            // Changing ddlChannel reloads the screen with the new channel in the query string.
            Assert.Equal("?channel=2&userid=" + user, b.Url.Query);
            // Nothing is checked for site 2, although the 999@2 row exists.
            Assert.Empty(Checked(b.Html));
            // The extra site is removed so other tests again see a single site.
            site.Exec("delete from dt_channel_category where id=2");
        }

        [Fact]
        public void A_manager_without_the_role_value_is_refused_the_super_administrator_is_not()
        {
            site.AddManager("member1", "pw123456", 3);
            site.AddManager("siteadmin1", "pw123456", 2);
            var b = site.Admin("member1", "pw123456");
            b.Get("admin/manager/manager_category.aspx?userid=1&channel=1");
            // ChkAdminLevel ends the response after the alert, so the screen's save button is
            // never rendered.
            Assert.Contains("alert('您没有管理该页面的权限，请勿非法进入！');history.back();", b.Html);
            Assert.DoesNotContain("保存设置", b.Html);
            b = site.Admin("siteadmin1", "pw123456");
            b.Get("admin/manager/manager_category.aspx?userid=1&channel=1");
            Assert.Contains("保存设置", b.Html);
            b = site.Admin();
            b.Get("admin/manager/manager_category.aspx?userid=1&channel=1");
            Assert.Contains("保存设置", b.Html);
        }
    }
}
