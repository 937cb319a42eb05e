/*
 * Drives the member front pages under evrotor through a browser: a user is inserted with a
 * DES-encrypted password and signs in at Login.aspx, and each test then reads the rendered forms
 * and tables along with the dt_users, dt_orders and comment rows behind them. Article stores
 * course fields as name/value rows in dt_article_attribute_value, which supply price, region,
 * dates, points and stock. Rows flattens each table row that starts with a td into its cell texts
 * joined by "|", so a whole listing compares as short strings. Titles and order numbers are unique
 * per test, since the shared database keeps rows between tests.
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
    /// <summary>The evrotor front pages: member sign-in, profile, orders, points mall, courses and paging.</summary>
    [Collection("site")]
    public class MemberTests
    {
        /// <summary>
        /// Fixture handed in for the "site" collection, shared with the other classes of that
        /// collection.
        /// </summary>
        private readonly Site site;
        public MemberTests(Site site) { this.site = site; }

        /// <summary>adds a front user (password DES-encrypted with its salt); the other columns as name, value pairs</summary>
        private int AddUser(string user, string password, params string[] columns)
        {
            // The stored password is DESEncrypt.Encrypt(password, salt), with the same fixed salt
            // in the salt column, so the sign-in page can check it.
            site.Exec("insert into dt_users(user_name,password,salt) values (@p0,@p1,'SALT02')", user, DESEncrypt.Encrypt(password, "SALT02"));
            int id = Convert.ToInt32(site.Scalar("select id from dt_users where user_name=@p0", user));
            // Columns come in pairs: ("msn", "2", "area", "1003") runs two updates, each setting
            // one column as text.
            for (int i = 0; i < columns.Length; i += 2) site.Exec("update dt_users set " + columns[i] + "=@p0 where id=@p1", columns[i + 1], id);
            return id;
        }

        /// <summary>
        /// Returns the browser holding the session; after a correct password it stands on
        /// member.aspx.
        /// </summary>
        private Browser SignIn(string user, string password)
        {
            var b = site.Browser();
            b.Get("evrotor/Login.aspx");
            b.Click("btnSubmit", F("txtUserName", user, "txtPassword", password));
            return b;
        }

        private int Category(string title)
        {
            // A root category in channel 1 whose class_list is just ",id,", set in the same call
            // by last_insert_rowid.
            site.Exec("insert into dt_article_category(channel_id,title,is_weike) values (1,@p0,1);update dt_article_category set class_list=','||id||',' where id=last_insert_rowid()", title);
            return Convert.ToInt32(site.Scalar("select max(id) from dt_article_category"));
        }

        /// <summary>adds an article of channel 1 with its fields as name, value pairs</summary>
        private int Article(string title, int category, int weike, params string[] fields)
        {
            // Channel 1 article; each name/value pair in fields becomes one attribute row.
            site.Exec("insert into dt_article(channel_id,category_id,title,is_weike) values (1,@p0,@p1,@p2)", category, title, weike);
            int id = Convert.ToInt32(site.Scalar("select max(id) from dt_article"));
            for (int i = 0; i < fields.Length; i += 2)
                site.Exec("insert into dt_article_attribute_value(article_id,name,value) values (@p0,@p1,@p2)", id, fields[i], fields[i + 1]);
            return id;
        }

        /// <summary>
        /// Inner text of the element with that id up to its first tag, or "" when none matches.
        /// </summary>
        private static string Text(string html, string id) => Regex.Match(html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;

        /// <summary>
        /// "&lt;tr&gt;&lt;td&gt;B4&lt;/td&gt;&lt;td&gt;后加课程&lt;/td&gt;&lt;/tr&gt;" gives
        /// "B4&lt;/td&gt;&lt;td&gt;后加课程&lt;/td&gt;", then "B4|后加课程|" and, trimmed, "B4|后加课程";
        /// header rows of th cells do not match.
        /// </summary>
        private static List<string> Rows(string html) =>
            Regex.Matches(html, "<tr><td>(.*?)</tr>").Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, "(<[^>]+>)+", "|").Trim('|')).ToList();

        [Fact]
        public void Sign_in_opens_the_member_pages_and_refuses_a_wrong_password()
        {
            AddUser("login1", "pw123456", "nick_name", "小林");
            var b = site.Browser();
            // Member pages send an anonymous visitor to the login page.
            b.Get("evrotor/member.aspx");
            Assert.Equal("/evrotor/Login.aspx", b.Url.AbsolutePath);
            b.Click("btnSubmit", F("txtUserName", "login1", "txtPassword", "wrong"));
            Assert.Equal("/evrotor/Login.aspx", b.Url.AbsolutePath);
            Assert.Contains("用户名或密码有误，请重试！", b.Html);
            b.Get("evrotor/order.aspx");
            Assert.Equal("/evrotor/Login.aspx", b.Url.AbsolutePath);

            b.Click("btnSubmit", F("txtUserName", "login1", "txtPassword", "pw123456"));
            Assert.Equal("/evrotor/member.aspx", b.Url.AbsolutePath);
            // The profile form is filled from the user's row on arrival.
            Assert.Equal("小林", Browser.FormFields(b.Html)["nickName"]);
            b.Get("evrotor/order.aspx");
            Assert.Equal("/evrotor/order.aspx", b.Url.AbsolutePath);

            // the member header reaches the evrotor pages from them and from houtai.aspx at the site root
            foreach (string page in new[] { "houtai.aspx", "evrotor/member.aspx" })
            {
                b.Get(page);
                // Takes the header block and resolves each href against the current page, so
                // relative links from houtai.aspx and from evrotor compare alike.
                var links = Regex.Matches(Regex.Match(b.Html, "<div class=\"header\">.*?</div>", RegexOptions.Singleline).Value, "href=\"([^\"]+)\"")
                    .Cast<Match>().Select(m => new Uri(b.Url, m.Groups[1].Value)).ToList();
                Assert.Equal(6, links.Count);
                foreach (Uri link in links)
                {
                    Assert.StartsWith("/evrotor/", link.AbsolutePath);
                    // A new browser with no session must still get status OK for every header
                    // link.
                    var visitor = site.Browser();
                    visitor.Get(link.ToString());
                    Assert.Equal(System.Net.HttpStatusCode.OK, visitor.Status);
                }
            }
        }

        [Fact]
        public void Signing_out_at_loginaout_ends_the_session_and_clears_the_remembered_password()
        {
            AddUser("logout1", "pw123456");
            var b = SignIn("logout1", "pw123456");
            Assert.Equal("/evrotor/member.aspx", b.Url.AbsolutePath);
            // Planted so the sign-out can be seen to empty it.
            b.Cookies.Add(new Uri(site.BaseUrl), new System.Net.Cookie("dt_cookie_user_pwd_remember", "secret"));
            b.Get("evrotor/loginaout.aspx");
            Assert.Equal("/evrotor/index.aspx", b.Url.AbsolutePath);
            // The cookie is looked up under the evrotor path, and sign-out leaves it with an empty
            // value.
            Assert.Equal("", b.Cookies.GetCookies(new Uri(site.BaseUrl + "evrotor/"))["dt_cookie_user_pwd_remember"].Value);
            b.Get("evrotor/member.aspx");
            Assert.Equal("/evrotor/Login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void Member_page_shows_and_saves_the_profile_and_rewards_the_first_complete_save_once()
        {
            int id = AddUser("member1", "pw123456", "nick_name", "小王", "msn", "2", "area", "1003", "address", "天河路1号",
                "mobile", "13900000000", "telphone", "020-88886666");
            var b = SignIn("member1", "pw123456");
            var form = Browser.FormFields(b.Html);
            // The stored area comes back split over three region dropdowns and telphone split at
            // "-" into phone1 and phone2.
            Assert.Equal(new[] { "小王", "2", "1001", "1002", "1003", "天河路1号", "13900000000", "020", "88886666", "" },
                new[] { "nickName", "Shenfen$ddlShenfen", "City$ddlInternational", "City$ddlProvince", "City$ddlCity", "address", "mobile", "phone1", "phone2", "email" }.Select(k => form[k]));

            // without an email the profile is stored but earns nothing
            b.Click("btnSubmit", F("nickName", "王五"));
            Assert.Contains("alert('保存成功！');location.href='member1.aspx';", b.Html);
            Assert.Equal("王五", site.Scalar("select nick_name from dt_users where id=@p0", id));
            Assert.Equal(0L, site.Scalar("select point from dt_users where id=@p0", id));

            b.Get("evrotor/member.aspx");
            b.Click("btnSubmit", F("email", "w@example.com", "phone2", "12345678"));
            // A save that completes the profile adds 1000 points.
            Assert.Contains("alert('保存成功，系统赠送您1000积分奖励！');", b.Html);
            var row = site.Query("select * from dt_users where id=@p0", id).Rows[0];
            // telphone is rebuilt as phone1 + "-" + phone2, qq becomes "1", and exp and point both
            // reach 1000.
            Assert.Equal(new object[] { "w@example.com", "020-12345678", "1003", "2", "1", 1000L, 1000L },
                new[] { "email", "telphone", "area", "msn", "qq", "exp", "point" }.Select(c => row[c]));

            // Saving the complete profile again adds no points.
            b.Click("btnSubmit");
            Assert.Contains("alert('保存成功！');location.href='member1.aspx';", b.Html);
            Assert.Equal(1000L, site.Scalar("select point from dt_users where id=@p0", id));

            // reqtype=2 stores the avatar with the markup stripped and answers "success" instead
            // of a page.
            b.Get("evrotor/member.aspx?reqtype=2&avatar=" + Uri.EscapeDataString("<b>/upload/a.png</b>"));
            Assert.Equal("success", b.Html);
            Assert.Equal("/upload/a.png", site.Scalar("select avatar from dt_users where id=@p0", id));
        }

        [Fact]
        public void Member1_refuses_an_incomplete_profile_and_stores_a_complete_one()
        {
            int id = AddUser("member2", "pw123456", "nick_name", "小李", "address", "南山大道2号", "mobile", "13700000000",
                "telphone", "0755-1234567", "email", "l@example.com");
            var b = SignIn("member2", "pw123456");
            b.Get("evrotor/member1.aspx");
            // member1.aspx shows the stored values as text in the elements with these ids.
            Assert.Equal(new[] { "小李", "南山大道2号", "13700000000", "0755", "1234567", "l@example.com" },
                new[] { "nickName", "address", "mobile", "phone1", "phone2", "email" }.Select(k => Text(b.Html, k)));

            b.Click("btnSubmit");
            // Without region and Shenfen the save is refused and the empty area column is
            // untouched.
            Assert.Contains("alert('请输入完整数据！');", b.Html);
            Assert.Equal("", site.Scalar("select area from dt_users where id=@p0", id));

            // Each region post back fills the next dropdown, so they are chosen in order before
            // submitting.
            b.PostBack("City$ddlInternational", F("City$ddlInternational", "1001"));
            b.PostBack("City$ddlProvince", F("City$ddlProvince", "1002"));
            b.PostBack("City$ddlCity", F("City$ddlCity", "1007"));
            b.Click("btnSubmit", F("Shenfen$ddlShenfen", "3"));
            Assert.Contains("alert('保存成功，系统赠送您1000积分奖励！');", b.Html);
            var row = site.Query("select * from dt_users where id=@p0", id).Rows[0];
            Assert.Equal(new object[] { "1007", "3", "小李", "0755-1234567", 1000L }, new[] { "area", "msn", "nick_name", "telphone", "point" }.Select(c => row[c]));
        }

        [Fact]
        public void Order_page_lists_the_users_orders_with_course_and_status_paged()
        {
            int user = AddUser("buyer1", "pw123456"), other = AddUser("buyer2", "pw123456");
            int course = Article("订单课程", 0, 1, "sell_price", "990"), later = Article("后加课程", 0, 1, "sell_price", "500");
            // Order number, owner and status; B6 belongs to the other user, B7 gets no goods and
            // B4 gets two.
            var orders = new[] { ("B1", user, 1), ("B2", user, 2), ("B3", user, 3), ("B4", user, 3), ("B5", user, 5), ("B6", other, 1), ("B7", user, 1) };
            foreach (var (no, uid, status) in orders)
            {
                site.Exec("insert into dt_orders(order_no,user_id,status) values (@p0,@p1,@p2)", no, uid, status);
                if (no == "B4") site.Exec("insert into dt_order_goods(order_id,article_id) select max(id),@p0 from dt_orders", later);
                if (no != "B7") site.Exec("insert into dt_order_goods(order_id,article_id) select max(id),@p0 from dt_orders", course);
            }
            int b4 = Convert.ToInt32(site.Scalar("select id from dt_orders where order_no='B4'"));
            // a two-course order shows the course added first; only the user's own comment on that course and order counts
            site.Exec("insert into dt_article_comment(article_id,orderid,user_name,fen) values (@p0,@p1,'buyer1',4),(@p2,@p1,'buyer1',3),(@p2,@p3,'buyer2',5)",
                later, b4, course, b4 - 1);

            var b = SignIn("buyer1", "pw123456");
            b.Get("evrotor/order.aspx");
            // Order times are dropped so rows compare without the clock.
            var rows = Rows(b.Html).Select(r => Regex.Replace(r, @"\|\d{4}-\d\d-\d\d \d\d:\d\d", "")).ToList();
            // Newest first, and B6 is absent. Statuses 1 and 2 read 待审核, status 5 shows no status
            // text, and status 3 reads 待评价 for B3 but 已完成 with the score for B4, which has
            // buyer1's comment on its first course; B7 without goods shows no course or price.
            Assert.Equal(new[] { "B7|待审核", "B5|订单课程|990", "B4|后加课程|500|已完成 评分：4", "B3|订单课程|990|待评价", "B2|订单课程|990|待审核", "B1|订单课程|990|待审核" }, rows);

            // Two orders have status 3; with one per page B4, the newer, comes first.
            b.Get("evrotor/order.aspx?status=3&PageSize=1");
            Assert.Equal(new[] { "B4" }, Rows(b.Html).Select(r => r.Split('|')[0]));
            Assert.Contains("共2条", b.Html);
            Assert.Contains("<option value=\"3\" selected=\"selected\">已完成</option>", b.Html);
            b.Get(Regex.Match(b.Html, "href=\"([^\"]*PageIndex=2[^\"]*)\"").Groups[1].Value);
            Assert.Equal(new[] { "B3" }, Rows(b.Html).Select(r => r.Split('|')[0]));
        }

        [Fact]
        public void Points_page_lists_the_goods_with_point_market_price_and_stock_paged()
        {
            // Recycles existing point goods, so only the two added here are listed.
            site.Exec("update dt_article set is_recyle=1 where id in (select article_id from dt_article_attribute_value where name='point')");
            Article("水杯", 0, 0, "point", "300", "market_price", "59", "stock_quantity", "20");
            Article("雨伞", 0, 0, "point", "500", "market_price", "99", "stock_quantity", "5");
            Article("无积分课程", 0, 1, "sell_price", "100");
            var b = site.Browser();
            b.Get("evrotor/points.aspx?PageSize=1");
            // The later-added 雨伞 is on page 1; the course without a point attribute is not listed.
            Assert.Equal(new[] { "雨伞|500|99|5" }, Rows(b.Html));
            Assert.Contains("共2条", b.Html);
            b.Get("evrotor/points.aspx?PageSize=1&PageIndex=2");
            Assert.Equal(new[] { "水杯|300|59|20" }, Rows(b.Html));
        }

        [Fact]
        public void Product_page_lists_courses_with_price_region_and_days_filtered_by_category()
        {
            int cat = Category("产品分类"), other = Category("其他分类");
            Article("无地区课程", cat, 1, "sell_price", "300");
            Article("东京课程", cat, 1, "sell_price", "500", "city", "1017");
            Article("深圳课程", cat, 1, "sell_price", "800", "city", "1008");
            Article("广州课程", cat, 1, "sell_price", "1200", "city", "1003", "start_date", "2024-03-01", "end_date", "2024-03-10");
            Article("别的课程", other, 1, "sell_price", "1");
            var b = site.Browser();
            b.Get("evrotor/product.aspx?category_id=" + cat);
            // a course without a region shows none, and one in another country its own whole region, not the row before it
            Assert.Equal(new[] { "广州课程|1200|中国广东省广州市|10天", "深圳课程|800|中国广东省深圳市南山区|1天", "东京课程|500|日本东京都新宿区|1天", "无地区课程|300|1天" }, Rows(b.Html));
            // The current category link gets class "check", beside an 全部 link and links to the
            // other categories.
            Assert.Contains("<a href=\"product.aspx?category_id=" + cat + "\" class=\"check\">产品分类</a>", b.Html);
            Assert.Contains("<a href=\"product.aspx\">全部</a>", b.Html);
            Assert.Contains("<a href=\"product.aspx?category_id=" + other + "\">其他分类</a>", b.Html);
        }

        [Fact]
        public void Content_page_shows_the_course_its_fields_and_average_score()
        {
            int id = Article("详情课程", 0, 1, "sell_price", "1200", "sponsor", "阳光学校", "city", "1004",
                "start_date", "2024-05-01", "end_date", "2024-05-03");
            site.Exec("insert into dt_article_comment(article_id,user_name,fen,content) values (@p0,'a',4,'好'),(@p0,'b',5,'很好'),(@p0,'c',4,'')", id);
            var b = site.Browser();
            b.Get("evrotor/content.aspx?id=" + id);
            Assert.Contains("<h1>详情课程</h1>", b.Html);
            Assert.Contains("价格：1200", b.Html);
            Assert.Contains("主办方：阳光学校", b.Html);
            Assert.Contains("地区：中国广东省广州市天河区", b.Html);
            // Days 1 to 3 of the month count as 3 days, both ends included.
            Assert.Contains("共3天", b.Html);
            // Average of scores 4, 5 and 4: 13 / 3 shown as 4.33.
            Assert.Contains("平均评分：4.33", b.Html);
            Assert.Contains("b：5分 很好", b.Html);

            // An unknown id still answers OK with empty fields.
            b.Get("evrotor/content.aspx?id=999999");
            Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
            Assert.Contains("<h1></h1>", b.Html);
            Assert.Contains("平均评分：</p>", b.Html);
        }

        [Fact]
        public void Page_control_takes_paging_from_the_query_keeps_other_values_and_corrects_a_stale_count()
        {
            int cat = Category("分页分类");
            for (int i = 1; i <= 3; i++) Article("分页课程" + i, cat, 1);
            var b = site.Browser();
            b.Get("evrotor/product.aspx?category_id=" + cat + "&PageSize=2&PageIndex=2&DataCount=99");
            // The DataCount of 99 is replaced by the real count 3 in a redirect that keeps the
            // other query values.
            Assert.Equal("?category_id=" + cat + "&PageSize=2&PageIndex=2&DataCount=3", b.Url.Query);
            // With 2 per page, page 2 holds the one course left, 分页课程1.
            Assert.Equal(new[] { "分页课程1" }, Rows(b.Html).Select(r => r.Split('|')[0]));
            Assert.Contains("共3条", b.Html);
            Assert.Contains("/evrotor/product.aspx?category_id=" + cat + "&PageSize=2&PageIndex=1&DataCount=3\">上一页</a>", b.Html);
        }
    }
}
