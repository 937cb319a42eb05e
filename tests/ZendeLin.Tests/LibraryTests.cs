/*
 * Checks helper code without a running site: Filehelper.unzip unpacking a skin archive built here
 * with SharpZipLib, Paging building pager entries, and two PublicStatic text helpers.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZendeLin.Common;
using ZendeLin.Web;

namespace ZendeLin.Tests
{
    /// <summary>The first commit's library calls.</summary>
    public class LibraryTests
    {
        [Fact]
        public void Unzip_unpacks_nested_folders_past_an_empty_file_and_skips_entries_that_climb_out()
        {
            // A fresh temp folder per run, deleted at the end.
            string dir = Path.Combine(Path.GetTempPath(), "zendelin-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, "skin.zip");
            using (var zs = new ZipOutputStream(File.Create(zip)))
            {
                // A stored zero-length entry first, with size and CRC set so the writer accepts
                // it.
                zs.PutNextEntry(new ZipEntry("empty.txt") { CompressionMethod = CompressionMethod.Stored, Size = 0, Crc = 0 });
                // "../evil.txt" would land in dir beside the target if it were not skipped.
                foreach (var name in new[] { "index.html", "css/site.css", "images/icons/a.gif", "../evil.txt" })
                {
                    zs.PutNextEntry(new ZipEntry(name));
                    var data = System.Text.Encoding.UTF8.GetBytes("content of " + name);
                    zs.Write(data, 0, data.Length);
                }
            }
            // The target is passed with a trailing slash.
            string target = Path.Combine(dir, "out") + "/";

            Assert.True(Filehelper.unzip(zip, target));

            Assert.Equal("content of images/icons/a.gif", File.ReadAllText(Path.Combine(target, "images/icons/a.gif")));
            Assert.True(File.Exists(Path.Combine(target, "css/site.css")));
            Assert.True(File.Exists(Path.Combine(target, "index.html")));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            // an existing target is left alone
            Assert.False(Filehelper.unzip(zip, target));
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Renders the pager as text: plain page numbers, the current one in brackets, "..." for
        /// gaps and "type:index" for first, previous, next and last; 200 rows at 10 per page make
        /// 20 pages with 5 numbers shown.
        /// </summary>
        private static string Pages(int nowPage)
        {
            var paging = new Paging { NowPage = nowPage, PageSize = 10, Totalcount = 200, PageNumber = 5 };
            return string.Join(" ", paging.GetPaging().Select(p =>
                p.PageType == PageType.默认 ? p.PageIndex.ToString()
                : p.PageType == PageType.当前页 ? "[" + p.PageIndex + "]"
                : p.PageType == PageType.省略号 ? "..."
                : p.PageType + ":" + p.PageIndex));
        }

        [Fact]
        public void Paging_gives_first_previous_numbers_ellipsis_next_last()
        {
            // Page 10 shows 8 to 12 around it, with an ellipsis on either side.
            Assert.Equal("首页:1 上一页:9 ... 8 9 [10] 11 12 ... 下一页:11 末页:20", Pages(10));
            // The first page has no first or previous entry and shows 1 to 5.
            Assert.Equal("[1] 2 3 4 5 ... 下一页:2 末页:20", Pages(1));
            Assert.Equal("首页:1 上一页:19 ... 16 17 18 19 [20]", Pages(20));
            // A page past the end, 99, renders as the last page 20.
            Assert.Equal("首页:1 上一页:19 ... 16 17 18 19 [20]", Pages(99));
        }

        [Fact]
        public void Unicode_escapes_become_text_and_IPs_are_checked()
        {
            Assert.Equal("中文 ok", PublicStatic.Unicode2String("\\u4e2d\\u6587 ok"));
            Assert.True(PublicStatic.IsIP("192.168.0.255"));
            Assert.False(PublicStatic.IsIP("256.1.1.1"));
            Assert.False(PublicStatic.IsIP("1.2.3"));
        }
    }
}
