using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ZendeLin.Tests
{
    /// <summary>Attachment maintenance (tools/attach_ajax.ashx) with the Link plugin installed.</summary>
    [Collection("site")]
    public class AttachTests
    {
        private readonly Site site;
        public AttachTests(Site site) { this.site = site; }

        private string Upload => Path.Combine(site.Www, "upload");

        /// <summary>
        /// installs the Link plugin's tables as the install does (the start command put its dll into bin/),
        /// then fills upload/ afresh: files an article, its content, a category field and a link refer to,
        /// one that nothing refers to, a Thumbs.db and an empty folder; and an article cover, a field image and a link logo
        /// at outside addresses, which are not attachments. Returns the article, field and link ids.
        /// </summary>
        private long[] Prepare()
        {
            if ((long)site.Scalar("select count(*) from sqlite_master where name='dt_link'") == 0)
            {
                site.Exec(XDocument.Load(Path.Combine(site.Www, "plugins", "link", "plugin.config")).Root.Element("install").Value);
            }
            site.Exec("delete from dt_article where title='附件课程';delete from dt_category_fields;delete from dt_link");
            if (Directory.Exists(Upload)) Directory.Delete(Upload, true);
            foreach (string f in new[] { "a/img.jpg", "a/content.png", "b/logo.gif", "c/field.jpg", "d/orphan.txt", "d/Thumbs.db" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Upload, f)));
                File.WriteAllText(Path.Combine(Upload, f), "12345");
            }
            Directory.CreateDirectory(Path.Combine(Upload, "e", "empty"));
            site.Exec("insert into dt_article(channel_id,title,img_url) values (1,'附件课程','http://www.example.com/cover.jpg')");
            site.Exec("insert into dt_category_fields(category_id,title,img_url) values (1001,'外图','http://www.example.com/field.jpg')");
            site.Exec("insert into dt_link(title,is_image,img_url) values ('外链',1,'http://www.example.com/logo.gif')");
            site.Exec("insert into dt_article(channel_id,title,img_url,content) values (1,'附件课程','/upload/a/img.jpg','<p><img src=\"{webpath}upload/a/content.png\" /></p>')");
            site.Exec("insert into dt_category_fields(category_id,title,img_url) values (1001,'图标','upload/c/field.jpg')");
            site.Exec("insert into dt_category_fields(category_id,title,img_url) values (1001,'说明','')");
            site.Exec("insert into dt_link(title,is_image,img_url) values ('友情',1,'upload/b/logo.gif')");
            return new[] { "dt_article", "dt_category_fields where img_url<>''", "dt_link" }
                .Select(t => (long)site.Scalar("select max(id) from " + t)).ToArray();
        }

        private string Call(string action) => site.Admin().Get("tools/attach_ajax.ashx?action=" + action);

        [Fact]
        public void Update_attach_rebuilds_the_table_from_upload_and_what_refers_to_it()
        {
            long[] ids = Prepare();
            Assert.Equal("{\"status\":1, \"msg\":\"更新成功！\"}", Call("update_attach"));

            var rows = site.Query("select file_path,article_id,point,file_size,file_ext,file_name from dt_article_attach order by file_path")
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
            Assert.Equal(new[] {
                "upload/a/content.png|" + ids[0] + "|0|5|png|content.png",
                "upload/a/img.jpg|" + ids[0] + "|0|5|jpg|img.jpg",
                "upload/b/logo.gif|" + ids[2] + "|2|5|gif|logo.gif",
                "upload/c/field.jpg|" + ids[1] + "|1|5|jpg|field.jpg",
                "upload/d/orphan.txt|0|0|5|txt|orphan.txt" }, rows);
            Assert.False(File.Exists(Path.Combine(Upload, "d", "Thumbs.db")));
            Assert.False(Directory.Exists(Path.Combine(Upload, "e")));
            Assert.True(File.Exists(Path.Combine(Upload, "d", "orphan.txt")));
        }

        [Fact]
        public void Manager_clear_deletes_the_files_nothing_refers_to_and_keeps_the_others()
        {
            Prepare();
            // only a signed-in administrator may clear
            Assert.Equal("{\"status\":0, \"msg\":\"尚未登录或没有权限！\"}", site.Browser().Get("tools/attach_ajax.ashx?action=manager_clear"));
            Assert.True(File.Exists(Path.Combine(Upload, "d", "orphan.txt")));
            Assert.Equal("{\"status\":1, \"msg\":\"成功清除1个附件！\"}", Call("manager_clear"));
            var left = Directory.GetFiles(Upload, "*", SearchOption.AllDirectories).Select(f => f.Substring(Upload.Length + 1)).OrderBy(f => f);
            Assert.Equal(new[] { "a/content.png", "a/img.jpg", "b/logo.gif", "c/field.jpg" }, left);
            Assert.Equal(new[] { "a", "b", "c" }, Directory.GetDirectories(Upload).Select(Path.GetFileName).OrderBy(d => d));

            // what is gone is not counted again; a file whose article is deleted is no longer kept
            Assert.Equal("{\"status\":1, \"msg\":\"成功清除0个附件！\"}", Call("manager_clear"));
            site.Exec("delete from dt_article where title='附件课程'");
            Assert.Equal("{\"status\":1, \"msg\":\"成功清除2个附件！\"}", Call("manager_clear"));
            Assert.False(Directory.Exists(Path.Combine(Upload, "a")));
        }
    }
}
