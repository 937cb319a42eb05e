/*
 * Checks pages of the shared site that need no tag setup: the calendar handler's month grid, the
 * public home page and its identity dropdown postback, the logging of an exception thrown during
 * page init, and the HTML-encoding of query values in the template upload dialog.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ZendeLin.Tests
{
    /// <summary>The first pages: the calendar handler, the home page, the error log and the template upload dialog.</summary>
    [Collection("site")]
    public class SiteTests
    {
        private readonly Site site;
        public SiteTests(Site site) { this.site = site; }

        [Fact]
        public void Calendar_lists_this_month_with_today_marked_and_each_day_under_its_weekday()
        {
            var b = site.Browser();
            string html = b.Get("tools/getDate_ajax.ashx");
            DateTime now = DateTime.Now, first = new DateTime(now.Year, now.Month, 1);
            Assert.Contains("<caption>" + now.Year + "年" + now.Month + "月</caption>", html);
            Assert.Contains("<td id='today'>" + now.Day.ToString("00"), html);
            // The first <tr> is skipped as the heading row. Each remaining row becomes the list of
            // its trimmed cell texts.
            var rows = Regex.Matches(html, "<tr>(.*?)</tr>").Cast<Match>().Skip(1)
                .Select(r => Regex.Matches(r.Groups[1].Value, "<td[^>]*>(.*?)</td>").Cast<Match>().Select(c => c.Groups[1].Value.Trim()).ToList())
                .ToList();
            int days = DateTime.DaysInMonth(now.Year, now.Month);
            for (int d = 1; d <= days; d++)
            {
                // Cells run Sunday-first from the month's first weekday. For example, if the 1st
                // is a Wednesday (3), day 1 is cell 3 (row 0, column 3) and day 5 is cell 7 (row
                // 1, column 0).
                int cell = (int)first.DayOfWeek + d - 1;
                Assert.Equal(d.ToString("00"), rows[cell / 7][cell % 7]);
            }
            Assert.All(rows, r => Assert.Equal(7, r.Count));
        }

        [Fact]
        public void Home_page_renders_header_identity_dropdown_and_footer()
        {
            var b = site.Browser();
            string html = b.Get("evrotor/index.aspx");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("机构注册", html);
            Assert.Contains("name=\"Shenfen$ddlShenfen\"", html);
            Assert.Contains("<option value=\"1\">学生</option>", html);
            Assert.Contains("版权所有", html);
            // the identity dropdown posts back and keeps its choice
            b.PostBack("Shenfen$ddlShenfen", Browser.F("Shenfen$ddlShenfen", "3"));
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("<option selected=\"selected\" value=\"3\">教师</option>", b.Html);
        }

        [Fact]
        public void A_page_that_throws_leaves_the_exception_in_the_log()
        {
            var b = site.Admin();
            // This address makes the page throw a FormatException in Page_Init. Every file under
            // App_Data/logs is read and joined, so it does not matter which log file received the
            // entry.
            b.Get("admin/tags/tags_edit_pagelist.aspx?action=Add&type=8");
            Assert.Equal(HttpStatusCode.InternalServerError, b.Status);
            string log = string.Concat(System.IO.Directory.GetFiles(System.IO.Path.Combine(site.Www, "App_Data", "logs")).Select(System.IO.File.ReadAllText));
            Assert.Contains("System.FormatException", log);
            Assert.Contains("tags_edit_pagelist.Page_Init", log);
        }

        [Fact]
        public void Template_upload_dialog_shows_type_and_skin()
        {
            var b = site.Browser();
            // The skin name carries markup, which must come back HTML-encoded inside the span.
            string html = b.Get("admin/dialog/dialog_templet_upload.aspx?type=list&skinName=" + Uri.EscapeDataString("<b>x"));
            Assert.Contains("<span id=\"type\">list</span>", html);
            Assert.Contains("<span id=\"skinName\">&lt;b&gt;x</span>", html);
        }
    }
}
