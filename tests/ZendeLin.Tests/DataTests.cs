using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using ZendeLin.DBUtility;

namespace ZendeLin.Tests
{
    /// <summary>Rules of the data access classes, on a fresh database of their own.</summary>
    [Collection("database")]
    public class DataTests : IDisposable
    {
        private readonly string db = Sql.NewDatabase();
        private readonly string saved = DbHelperSQLite.connectionString;

        public DataTests() { DbHelperSQLite.connectionString = "Data Source=" + db + ";Pooling=false"; }

        public void Dispose() { DbHelperSQLite.connectionString = saved; System.IO.File.Delete(db); }

        private int Category(string title, int parent, int weike = 1, int sort = 99) =>
            new BLL.article_category().Add(new Model.article_category { channel_id = 1, title = title, parent_id = parent, is_weike = weike, sort_id = sort });

        [Fact]
        public void Category_tree_lists_parents_before_children_with_their_depth_and_filters_course_categories()
        {
            int lang = Category("语言", 0, sort: 2), art = Category("艺术", 0, sort: 1);
            int en = Category("英语", lang), oral = Category("口语", en), plain = Category("普通", 0, weike: 0);
            var tree = new BLL.article_category().GetList(0, 1, 1).Rows.Cast<DataRow>().Select(r => r["title"] + "/" + r["class_layer"]);
            Assert.Equal(new[] { "艺术/1", "语言/1", "英语/2", "口语/3" }, tree);
            Assert.Equal(new[] { "普通" }, new BLL.article_category().GetList(0, 1, 0).Rows.Cast<DataRow>().Select(r => r["title"]));
            Assert.Equal(5, new BLL.article_category().GetList(0, 1, 2).Rows.Count);
            Assert.Equal(en, new BLL.article_category().GetParentId(oral));

            // deleting a category takes its sub-categories with it
            new BLL.article_category().Delete(en);
            Assert.Equal(new[] { "艺术", "语言", "普通" }, new BLL.article_category().GetList(0, 1, 2).Rows.Cast<DataRow>().Select(r => r["title"]));
        }

        [Fact]
        public void Articles_keep_their_fields_and_a_page_takes_sub_categories_and_field_conditions()
        {
            int lang = Category("语言", 0), en = Category("英语", lang), art = Category("艺术", 0);
            var bll = new BLL.article();
            for (int i = 1; i <= 5; i++)
            {
                bll.Add(new Model.article { channel_id = 1, category_id = i % 2 == 0 ? en : lang, title = "课程" + i, sort_id = i, is_weike = 1,
                    fields = new Dictionary<string, string> { { "sell_price", (i * 100).ToString() } } });
            }
            bll.Add(new Model.article { channel_id = 1, category_id = art, title = "绘画", is_weike = 1 });

            var model = bll.GetModel(1);
            Assert.Equal("100", model.fields["sell_price"]);
            Assert.Equal("", model.fields["author"]);
            Assert.Null(bll.GetModel(99));

            var page = bll.GetList(1, lang, 2, 2, "is_weike=1", "sort_id asc", out int total).Tables[0];
            Assert.Equal(5, total);
            Assert.Equal(new[] { "课程3", "课程4" }, page.Rows.Cast<DataRow>().Select(r => r["title"]));
            bll.GetList(1, 0, 10, 1, "cast(sell_price as integer)>=300", "id asc", out total);
            Assert.Equal(3, total);
            Assert.Equal(4, bll.GetList(0, "category_id=" + lang + " or title='绘画'", "id").Tables[0].Rows.Count);

            Assert.True(bll.boolUpdateField(2, "category_id=" + art));
            Assert.False(bll.boolUpdateField(99, "category_id=" + art));
            Assert.True(bll.Delete(2));
            Assert.False(bll.Delete(2));
            Assert.Equal(0L, Sql.Query(db, "select count(*) from dt_article_attribute_value where article_id=2").Rows[0][0]);
        }
    }
}
