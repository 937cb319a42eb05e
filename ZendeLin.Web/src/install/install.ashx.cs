/*
 * Runs first-time site setup as an HTTP handler. It marks the install as done in web.config,
 * installs plugins not yet loaded, and then, for each channel_category site whose template has a
 * tags.config, seeds data. Seeding copies categories and articles from the sqlite source (channel
 * 1) into the site's channel, rebuilding the tree through the shared maxid, newid and level
 * fields. It also remaps about.xml index-area ids, adds link types and links through the Link
 * plugin by reflection, rebuilds aspx pages and saves the site config. insert_data must set
 * channel_id, skinname and indexarea before the later steps read them.
 */
namespace ZendeLin.Web.install
{
    using ZendeLin.BLL;
    using ZendeLin.Common;
    using ZendeLin.DBUtility;
    using ZendeLin.Model;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web;
    using System.Web.Configuration;
    using System.Xml;

    public class install : IHttpHandler
    {
        /// <summary>
        /// Form value install_data; only when it equals "install_data" does insert_data import the
        /// sample categories and articles.
        /// </summary>
        protected string action = "";
        /// <summary>
        /// Channel id of the site being seeded, set per site by insert_data and written into every
        /// copied category, article, link type and link.
        /// </summary>
        protected int channel_id = 0;
        /// <summary>
        /// Source category ids from about/indexArea in the current skin's about.xml; insert_article
        /// checks membership to know when an id must be remapped.
        /// </summary>
        protected List<string> indexarea = new List<string>();
        /// <summary>
        /// Set after a category that has children; the next row added then takes newid, that
        /// category's new id, as its parent and clears the flag.
        /// </summary>
        protected bool level = false;
        /// <summary>
        /// New id of the parent under which the current rows are added; 0 means the top level.
        /// </summary>
        protected int maxid = 0;
        /// <summary>
        /// Id returned by the last category Add, read right after by insert_article and, through
        /// level, by the next child row.
        /// </summary>
        protected int newid = 0;
        protected string default_plugin = "";
        /// <summary>
        /// Template folder of the site being seeded, used to find about.xml, images and template
        /// files.
        /// </summary>
        protected string skinname;
        /// <summary>
        /// Number of channel_category rows; above 1 each site gets its own role and shortcut entry,
        /// and at 1 the default plugin is skipped.
        /// </summary>
        protected int site_num = 1;

        [Exception]
        public bool add_link_plugin_data(string skinname, int channel_id)
        {
            // Any exception inside, such as a missing name, id or src attribute in about.xml,
            // lands here and returns false; link types and links already added stay in place.
            try
            {
                // This local maxid shadows the field and starts from the Link plugin's current max
                // type id, so new types take the ids after it; for example, max 4 and two linkArea
                // nodes give ids 5 and 6.
                int maxid = 0;
                int typeid = 0;
                try
                {
                    // If the plugin dll or GetMaxId can't be reached, numbering starts from 0 and
                    // the method goes on.
                    Assembly assembly = Assembly.LoadFrom(Utils.GetMapPath("~/bin/ZendeLin.Web.Plugin.Link.dll"));
                    Type type = assembly.GetType("ZendeLin.Web.Plugin.Link.BLL.linkType");
                    object linkTypeBll = type.Assembly.CreateInstance(type.ToString());
                    MethodInfo method = type.GetMethod("GetMaxId");
                    maxid = Convert.ToInt32(method.Invoke(linkTypeBll, null));
                }
                catch (Exception exception)
                {
                    Log.Error("添加友情链接类型出错!+" + exception.Message);
                    maxid = 0;
                }
                // Each about/linkArea node becomes one link type, and each of its child elements
                // becomes one link under that type.
                XmlNodeList nodes = XmlHelper.ReadNodes(Utils.GetMapPath("~/templates/" + skinname + "/about.xml"), "about/linkArea");
                if (nodes.Count > 0)
                {
                    foreach (XmlElement element in nodes)
                    {
                        maxid++;
                        // typeid comes from the node's own id attribute and is what the links
                        // point to, while maxid is the type's record id.
                        typeid = int.Parse(element.Attributes["id"].Value);
                        Assembly assembly = Assembly.LoadFrom(Utils.GetMapPath("~/bin/ZendeLin.Web.Plugin.Link.dll"));
                        Type linkTypeBllType = assembly.GetType("ZendeLin.Web.Plugin.Link.BLL.linkType");
                        object linkTypeBll = linkTypeBllType.Assembly.CreateInstance(linkTypeBllType.ToString());
                        Type linkTypeModelType = assembly.GetType("ZendeLin.Web.Plugin.Link.Model.linkType");
                        object linkType = linkTypeModelType.Assembly.CreateInstance(linkTypeModelType.ToString());
                        linkTypeModelType.GetProperty("id").SetValue(linkType, maxid, null);
                        linkTypeModelType.GetProperty("typeName").SetValue(linkType, element.Attributes["name"].Value, null);
                        linkTypeModelType.GetProperty("channel_id").SetValue(linkType, channel_id, null);
                        linkTypeModelType.GetProperty("typeid").SetValue(linkType, typeid, null);
                        linkTypeModelType.GetProperty("en_title").SetValue(linkType, "", null);
                        // Add is looked up by its single parameter type, so the overload that
                        // takes the model object is the one invoked.
                        linkTypeBllType.GetMethod("Add", new Type[] { linkTypeModelType }).Invoke(linkTypeBll, new object[] { linkType });
                        foreach (XmlElement linkElement in element.ChildNodes)
                        {
                            Type linkBllType = assembly.GetType("ZendeLin.Web.Plugin.Link.BLL.link");
                            object linkBll = linkBllType.Assembly.CreateInstance(linkBllType.ToString());
                            Type linkModelType = assembly.GetType("ZendeLin.Web.Plugin.Link.Model.link");
                            object link = linkModelType.Assembly.CreateInstance(linkModelType.ToString());
                            linkModelType.GetProperty("title").SetValue(link, linkElement.Attributes["name"].Value, null);
                            // A non-empty src makes an image link, and the file is copied from the
                            // skin's images folder into upload/link/<skin>/, overwriting any older
                            // copy. A missing source file is only logged, and the link is still
                            // added with that img_url.
                            if (!string.IsNullOrEmpty(linkElement.Attributes["src"].Value))
                            {
                                linkModelType.GetProperty("is_image").SetValue(link, 1, null);
                                linkModelType.GetProperty("img_url").SetValue(link, "upload/link/" + skinname + "/" + linkElement.Attributes["src"].Value, null);
                                if (!Directory.Exists(Utils.GetMapPath("~/upload/link/" + skinname + "/")))
                                {
                                    Directory.CreateDirectory(Utils.GetMapPath("~/upload/link/" + skinname + "/"));
                                }
                                try
                                {
                                    File.Copy(Utils.GetMapPath("~/templates/" + skinname + "/images/" + linkElement.Attributes["src"].Value), Utils.GetMapPath("~/upload/link/" + skinname + "/" + linkElement.Attributes["src"].Value), true);
                                }
                                catch (Exception exception)
                                {
                                    Log.Debug(linkElement.Attributes["src"].Value + "不存在!" + exception.Message);
                                }
                            }
                            else
                            {
                                linkModelType.GetProperty("is_image").SetValue(link, 0, null);
                                // Without src the link is a plain text link with an empty image
                                // path.
                                linkModelType.GetProperty("img_url").SetValue(link, "", null);
                            }
                            linkModelType.GetProperty("title").SetValue(link, linkElement.Attributes["name"].Value, null);
                            linkModelType.GetProperty("typeid").SetValue(link, typeid, null);
                            linkModelType.GetProperty("add_time").SetValue(link, DateTime.Now, null);
                            // sort_id is the element's id attribute parsed as an int, so a
                            // non-numeric id throws and ends the whole method with false.
                            linkModelType.GetProperty("sort_id").SetValue(link, int.Parse(linkElement.Attributes["id"].Value), null);
                            linkModelType.GetProperty("is_lock").SetValue(link, 0, null);
                            linkModelType.GetProperty("target").SetValue(link, "_self", null);
                            linkModelType.GetProperty("user_name").SetValue(link, "", null);
                            linkModelType.GetProperty("user_tel").SetValue(link, "", null);
                            linkModelType.GetProperty("email").SetValue(link, "", null);
                            linkModelType.GetProperty("site_url").SetValue(link, "", null);
                            linkModelType.GetProperty("channel_id").SetValue(link, channel_id, null);
                            linkModelType.GetProperty("en_title").SetValue(link, "", null);
                            linkBllType.GetMethod("Add", new Type[] { linkModelType }).Invoke(linkBll, new object[] { link });
                        }
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                Log.Debug("添加友情链接数据!" + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the direct children of parent_id from the sqlite source's channel 1 categories,
        /// sorted by sort_id and then id. intTop above 0 adds limit N offset 0, so 5 keeps the
        /// first five rows, while 0 returns them all.
        /// </summary>
        public DataTable GetChildList(int parent_id, int intTop = 0)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select id,channel_id,title,call_index,parent_id,class_list,class_layer,sort_id,link_url,img_url,content,seo_title,seo_keywords,seo_description,template_type,is_show,is_system,is_weike,pagesize from dt_article_category");
            builder.Append(" where channel_id=1 and parent_id=" + parent_id + " order by sort_id asc,id asc");
            if (intTop > 0)
            {
                builder.Append(" limit " + intTop.ToString() + " offset 0");
            }
            DataSet ds = sqlite.Query(builder.ToString());
            return ds.Tables[0];
        }

        /// <summary>
        /// Copies one source category row into a new category under parent_id in the current
        /// channel and stores the new id in newid, which the callers use for this row's articles
        /// and children.
        /// </summary>
        private void category_add(DataRow dr, int parent_id)
        {
            ZendeLin.Model.article_category _category = new ZendeLin.Model.article_category();
            ZendeLin.BLL.article_category categoryBll = new ZendeLin.BLL.article_category();
            _category.channel_id = this.channel_id;
            _category.call_index = dr["call_index"].ToString();
            _category.title = dr["title"].ToString();
            _category.parent_id = parent_id;
            // int.Parse throws on an empty or non-numeric sort_id or pagesize, which stops the
            // import.
            _category.sort_id = int.Parse(dr["sort_id"].ToString());
            _category.seo_title = dr["seo_title"].ToString();
            _category.seo_keywords = dr["seo_keywords"].ToString();
            _category.seo_description = dr["seo_description"].ToString();
            _category.link_url = dr["link_url"].ToString();
            _category.img_url = dr["img_url"].ToString();
            _category.content = dr["content"].ToString();
            _category.template_type = dr["template_type"].ToString();
            // is_show and is_system go through Utils.StrToInt with 1 and 0 as the second argument,
            // unlike the int.Parse columns.
            _category.is_show = Utils.StrToInt(dr["is_show"].ToString(), 1);
            _category.is_system = Utils.StrToInt(dr["is_system"].ToString(), 0);
            _category.pagesize = int.Parse(dr["pagesize"].ToString());
            this.newid = categoryBll.Add(_category);
        }

        /// <summary>
        /// Asks the source whether any category has this id as its parent; unlike GetChildList,
        /// this query does not filter on channel_id.
        /// </summary>
        public bool ExistsChild(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select count(1) from dt_article_category");
            builder.Append(" where parent_id=" + id);
            return sqlite.Exists(builder.ToString());
        }

        /// <summary>
        /// Collects the value attribute of each about/indexArea/item in the current skin's
        /// about.xml, so skinname must be set first.
        /// </summary>
        private List<string> get_index_area()
        {
            List<string> list = new List<string>();
            string file = Utils.GetMapPath("~/templates/" + this.skinname + "/about.xml");
            XmlDocument document = XmlHelper.LoadXmlDoc(file);
            XmlNodeList nodes = document.SelectNodes("about/indexArea/item");
            foreach (XmlElement element in nodes)
            {
                list.Add(element.Attributes["value"].Value);
            }
            return list;
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // The First_Install flag is saved to web.config before anything else runs, so it
                // stays false even when a later step fails.
                Configuration configuration = WebConfigurationManager.OpenWebConfiguration("~");
                AppSettingsSection section = (AppSettingsSection)configuration.GetSection("appSettings");
                section.Settings["First_Install"].Value = "false";
                configuration.Save();
                // This form value is read once here and decides, for every site, whether sample
                // data is imported.
                this.action = DTRequest.GetFormString("install_data");
                ZendeLin.BLL.channel_category categoryBll = new ZendeLin.BLL.channel_category();
                // site_num must be known before install_plugin, which uses it to skip the default
                // plugin when there is only one site.
                this.site_num = categoryBll.GetRecordCount("");
                this.install_plugin();
                // The default site comes first (is_default desc), followed by the others in
                // sort_id order.
                DataSet list = categoryBll.GetList(0, "", "is_default desc,sort_id asc");
                if (list.Tables[0].Rows.Count > 0)
                {
                    // One model object is reused for every row, with each field overwritten before
                    // use.
                    ZendeLin.Model.channel_category category = new ZendeLin.Model.channel_category();
                    DataTable table = list.Tables[0];
                    foreach (DataRow row in table.Rows)
                    {
                        category.id = int.Parse(row["id"].ToString());
                        category.title = row["title"].ToString();
                        category.build_path = row["build_path"].ToString();
                        category.templet_path = row["templet_path"].ToString();
                        category.domain = row["domain"].ToString();
                        category.is_default = int.Parse(row["is_default"].ToString());
                        category.sort_id = int.Parse(row["sort_id"].ToString());
                        // With several sites, each one gets a role, copied permissions and a
                        // shortcut entry in the Default plugin.
                        if (this.site_num > 1)
                        {
                            ZendeLin.Model.manager_role _role = new ZendeLin.Model.manager_role();
                            ZendeLin.Model.manager_role_value roleValue = new ZendeLin.Model.manager_role_value();
                            ZendeLin.BLL.manager_role roleBll = new ZendeLin.BLL.manager_role();
                            ZendeLin.BLL.manager_role_value roleValueBll = new ZendeLin.BLL.manager_role_value();
                            List<ZendeLin.Model.manager_role_value> roleValues = new List<ZendeLin.Model.manager_role_value>();
                            // The role name is the site id followed by the _管理员 suffix, so site 3
                            // gives 3_管理员.
                            _role.role_name = category.id + "_管理员";
                            _role.role_type = 2;
                            _role.is_sys = 0;
                            roleBll.Add(_role);
                            // maxId is read right after Add and is taken as the new role's id.
                            int maxId = roleBll.GetMaxId();
                            roleValue = new ZendeLin.Model.manager_role_value();
                            roleValueBll = new ZendeLin.BLL.manager_role_value();
                            // Role values of the type-3 role named channel_<build_path> and of the
                            // plugin role are moved onto the new role by changing their role_id,
                            // and a Show right on sys_contents is added.
                            _role = roleBll.GetModel(3, "channel_" + category.build_path);
                            roleValues = new List<ZendeLin.Model.manager_role_value>();
                            foreach (ZendeLin.Model.manager_role_value item in _role.manager_role_values)
                            {
                                item.role_id = maxId;
                                roleValues.Add(item);
                            }
                            _role = roleBll.GetModel(3, "plugin");
                            foreach (ZendeLin.Model.manager_role_value item in _role.manager_role_values)
                            {
                                item.role_id = maxId;
                                roleValues.Add(item);
                            }
                            roleValue.role_id = maxId;
                            roleValue.nav_name = "sys_contents";
                            roleValue.action_type = "Show";
                            roleValues.Add(roleValue);
                            roleValueBll.Add(roleValues);
                            // The shortcut is added through the Default plugin by reflection. Its
                            // name is the site title and its url is <build_path>/index.html, so
                            // build_path en gives en/index.html, with type_id 1 and sort_id 99.
                            Assembly assembly = Assembly.LoadFrom(Utils.GetMapPath("~/bin/ZendeLin.Web.Plugin.Default.dll"));
                            Type ydBllType = assembly.GetType("ZendeLin.Web.Plugin.Default.BLL.yd");
                            object ydBll = ydBllType.Assembly.CreateInstance(ydBllType.ToString());
                            Type ydModelType = assembly.GetType("ZendeLin.Web.Plugin.Default.Model.yd");
                            object yd = ydModelType.Assembly.CreateInstance(ydModelType.ToString());
                            string str = category.build_path + "/index.html";
                            ydModelType.GetProperty("name").SetValue(yd, category.title, null);
                            ydModelType.GetProperty("url").SetValue(yd, str, null);
                            ydModelType.GetProperty("ico").SetValue(yd, "", null);
                            ydModelType.GetProperty("type_id").SetValue(yd, 1, null);
                            ydModelType.GetProperty("sort_id").SetValue(yd, 99, null);
                            ydModelType.GetProperty("is_show").SetValue(yd, 1, null);
                            ydBllType.GetMethod("Add", new Type[] { ydModelType }).Invoke(ydBll, new object[] { yd });
                            /*加入默认模板处理*/
                            PageTemplate.GetTemplate(DTKeys.webpath, "plugins/Default", "templates/default01", "default.html", "default.aspx", "ZendeLin.Web.Plugin.Default.index", "plugin", 1);
                        }
                        // A site whose template folder lacks tags.config is skipped with a log
                        // entry, and the loop moves on to the next site.
                        if (Utils.FileExists("~/templates/" + category.templet_path + "/tags.config"))
                        {
                            this.insert_data(category);
                        }
                        else
                        {
                            Log.Error(category.templet_path + "模板不存在，生成[" + category.title + "]站点失败！");
                        }
                    }
                }
                // The client gets JSON status 1 unless an exception escapes to the catch below;
                // plugin and link failures caught inside are only logged.
                context.Response.Write("{\"status\": 1, \"msg\": \"网站初始化成功！\"}");
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message);
                context.Response.Write("{\"status\": 0, \"msg\": \"网站初始化失败！\"}");
            }
        }

        /// <summary>
        /// Installs each plugin under ~/plugins/ whose info has isload 0 and then sets isload to 1,
        /// so later runs skip it. An exception stops the loop and returns false, while plugins
        /// handled before it stay marked as loaded.
        /// </summary>
        public bool install_plugin()
        {
            try
            {
                List<Model.plugin> installedplugin = new List<Model.plugin>();
                BLL.plugin bll = new BLL.plugin();
                string pluginrootpath = Utils.GetMapPath("~/plugins/");
                installedplugin = bll.GetList(pluginrootpath);
                foreach (Model.plugin plugin in installedplugin)
                {
                    string dirctoryname = plugin.directory;
                    // With a single site, the plugin folder named default (ignoring case) is
                    // skipped.
                    if (site_num == 1 && dirctoryname.ToLower().Equals("default"))
                    {
                        continue;
                    }

                    string dirpath;
                    Model.plugin plugininfo = bll.GetInfo(pluginrootpath + dirctoryname + "\\");
                    if (plugininfo.isload == 0)
                    {
                        // Each .dll in the plugin's bin folder is copied into the site's bin,
                        // overwriting older copies, so the Assembly.LoadFrom below can find it.
                        dirpath = pluginrootpath + dirctoryname + "\\bin\\";
                        if (Directory.Exists(dirpath))
                        {
                            string[] files = Directory.GetFiles(dirpath);
                            foreach (string srcfilepath in files)
                            {
                                FileInfo fileInfo = new FileInfo(srcfilepath);
                                if (fileInfo.Extension.ToLower() == ".dll")
                                {
                                    string destfilepath = Utils.GetMapPath(DTKeys.webpath + @"bin\" + fileInfo.Name);
                                    File.Copy(fileInfo.FullName, destfilepath, true);
                                }
                            }
                        }

                        // Every file in the plugin's tags folder goes into admin\tags, with no
                        // filter on extension.
                        dirpath = pluginrootpath + dirctoryname + "\\tags\\";
                        if (Directory.Exists(dirpath))
                        {
                            string[] files = Directory.GetFiles(dirpath);
                            foreach (string srcfilepath in files)
                            {
                                FileInfo fileInfo = new FileInfo(srcfilepath);
                                string destfilepath = Utils.GetMapPath(DTKeys.webpath + @"admin\tags\" + fileInfo.Name);
                                File.Copy(fileInfo.FullName, destfilepath, true);
                            }
                        }
                        bll.ExeSqlStr(pluginrootpath + dirctoryname + "\\", "plugin/install");
                        bll.AppendNodes(pluginrootpath + dirctoryname + "\\", "plugin/urls");
                        string attachnavigationtype = DTEnums.NavigationEnum.ZeroNav.ToString();
                        // When selfnav is "1", the plugin gets its own navigation named after its
                        // folder, with no parent. Otherwise its menu goes under sys_plugins on the
                        // zero navigation. The cms_menu node is added under sys_plugins in both
                        // cases.
                        if (plugininfo.selfnav == "1")
                        {
                            attachnavigationtype = plugininfo.directory;
                            bll.AppendMenuNodes("", pluginrootpath + dirctoryname + "\\", "plugin/menu", "", attachnavigationtype);
                        }
                        else
                        {
                            bll.AppendMenuNodes(string.Format("../plugins/{0}/", dirctoryname), pluginrootpath + dirctoryname + "\\", "plugin/menu", "sys_plugins", attachnavigationtype);
                        }
                        bll.AppendMenuNodes(string.Format("../plugins/{0}/", dirctoryname), pluginrootpath + dirctoryname + "\\", "plugin/cms_menu", "sys_plugins", DTEnums.NavigationEnum.ZeroNav.ToString());
                        BLL.plugins bll_plugins = new BLL.plugins();
                        Model.plugins plugins = new Model.plugins { plugin_name = dirctoryname, plugin_desc = dirctoryname + "插件" };
                        bll_plugins.Add(plugins);
                        // The id is looked up by name right after Add, so the user menu is
                        // attached to this plugin's record.
                        int pluginsId = bll_plugins.GetPluginId(dirctoryname);
                        new BLL.plugins_menu().AddUserMenu("", pluginrootpath + dirctoryname + "\\", "plugin/user_menu", 0, pluginsId);
                        try
                        {
                            // The folder name with its first letter upper-cased gives the dll and
                            // type names, so link gives bin/ZendeLin.Web.Plugin.Link.dll and
                            // ZendeLin.Web.Plugin.Link.Plugin.
                            string name = dirctoryname.Substring(0, 1).ToUpper() + dirctoryname.Substring(1);
                            Assembly assembly = Assembly.LoadFrom(Utils.GetMapPath(DTKeys.webpath + "bin/ZendeLin.Web.Plugin." + name + ".dll"));
                            // If the type doesn't implement IPlugin, the as-cast yields null and
                            // Install throws. That error, like any load failure, is only logged,
                            // and the plugin is still marked as loaded below.
                            IPlugin pluginInstance = assembly.CreateInstance("ZendeLin.Web.Plugin." + name + ".Plugin") as IPlugin;
                            pluginInstance.Install();
                        }
                        catch (Exception exception)
                        {
                            Log.Error("插件没有继承接口：" + exception.Message);
                        }
                        bll.UpdateNodeValue(pluginrootpath + dirctoryname + "\\", "plugin/isload", "1");
                        bll.MarkTemplet(DTKeys.webpath, "plugins/" + dirctoryname, "templates", pluginrootpath + dirctoryname + "\\", "plugin/urls");
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                Log.Error("安装插件失败!" + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Seeds one site. channel_id, skinname and indexarea are set first because every later
        /// step reads them. get_index_area runs before get_category_list, so the ids in about.xml
        /// are still source ids when they are matched.
        /// </summary>
        private void insert_data(ZendeLin.Model.channel_category model)
        {
            this.channel_id = new ZendeLin.BLL.channel().GetChannelId(model.id);
            this.skinname = model.templet_path;
            this.indexarea = this.get_index_area();
            // Categories and articles are imported only when the form asked for install_data,
            // while link data, pages and config are set up either way.
            if (this.action.Equals("install_data"))
            {
                this.get_category_list();
            }
            this.add_link_plugin_data(this.skinname, this.channel_id);
            this.MarkTemplates(model.build_path, this.skinname);
            //替换成模板默认设置
            new ZendeLin.BLL.channel_category().UpdateField(model.build_path, "templet_path='" + (this.skinname ?? "").Replace("'", "''") + "'");
            // The site's config is saved with isfirst false, the skin as its template and static
            // pages switched on.
            BLL.siteconfig siteconfigbll = new BLL.siteconfig();
            Model.siteconfig siteconfigmodel = siteconfigbll.loadConfig(this.channel_id);
            siteconfigmodel.isfirst = false;
            siteconfigmodel.template = this.skinname;
            siteconfigmodel.staticstatus = 1; //开启静态化
            siteconfigbll.saveConifg(siteconfigmodel);
        }


        /// <summary>
        /// Rebuilds a site's aspx pages under aspx/&lt;buildPath&gt;/. Files there whose name
        /// matches no url_rewrite page, ignoring case, are deleted first. For example, index.aspx
        /// stays when a rewrite has page index.aspx, while old.aspx is removed.
        /// </summary>
        public void MarkTemplates(string buildPath, string skinName)
        {
            string astxpath = Utils.GetMapPath(string.Format("{0}aspx/{1}/", DTKeys.webpath, buildPath));
            DirectoryInfo dir = new DirectoryInfo(astxpath);
            ZendeLin.BLL.url_rewrite rewriteBll = new ZendeLin.BLL.url_rewrite();
            List<ZendeLin.Model.url_rewrite> rewriteList = rewriteBll.GetList("");
            //首先对现有aspx进行清理
            if (Directory.Exists(astxpath))
            {
                foreach (FileInfo file in dir.GetFiles())
                {
                    ZendeLin.Model.url_rewrite deleterewrite = rewriteList.Find(p => p.page.ToLower() == file.Name.ToLower());
                    if (deleterewrite == null)
                    {
                        file.Delete();
                    }
                }
            }

            // Each rewrite whose templet file exists in this skin gets its page generated for
            // buildPath, and rewrites without such a file produce nothing.
            foreach (ZendeLin.Model.url_rewrite rewrite in rewriteList)
            {
                string templetFile = Utils.GetMapPath(string.Format("{0}templates/{1}/{2}", DTKeys.webpath, skinName, rewrite.templet));
                if (File.Exists(templetFile))
                {
                    ZendeLin.Common.PageTemplate.V2GetTemplate(DTKeys.webpath, "templates",
                        skinName, rewrite.templet, rewrite.page, rewrite.inherit, buildPath, 1);
                }
            }
        }

        /// <summary>
        /// Copies the source category tree depth first, starting at the top level. maxid is the new
        /// parent id for the row being added, and newid is the id just created. When a category has
        /// children, level makes its first child take newid as its parent. For example, top row A
        /// (new id 10) with children B and C gives B and C parent 10, and the next top row D gets
        /// parent 0.
        /// </summary>
        private void get_category_list()
        {
            DataTable childList = this.GetChildList(0, 0);
            foreach (DataRow row in childList.Rows)
            {
                if (this.level)
                {
                    this.maxid = this.newid;
                    this.level = false;
                }
                this.category_add(row, this.maxid);
                int id = int.Parse(row["id"].ToString());
                this.insert_article(id, this.newid);
                if (this.ExistsChild(id))
                {
                    this.level = true;
                    this.get_child_list(id);
                }

                // Rows here always have parent_id 0 because GetChildList(0) filters on it, so
                // maxid goes back to 0 and the next top-level row is added at the top level again.
                var parent_id = int.Parse(row["parent_id"].ToString());
                if (parent_id == 0)
                {
                    this.maxid = 0;
                    this.level = false;
                }
            }
        }

        /// <summary>
        /// Adds the children of one source category and recurses into grandchildren. The caller
        /// sets level, so the first child picks up the parent's new id from newid.
        /// </summary>
        private void get_child_list(int parent_id)
        {
            DataTable childList = this.GetChildList(parent_id, 0);
            foreach (DataRow row in childList.Rows)
            {
                // Only the first row after a parent with children switches maxid; later siblings
                // reuse the same value.
                if (this.level)
                {
                    this.maxid = this.newid;
                    this.level = false;
                }
                this.category_add(row, this.maxid);
                int id = int.Parse(row["id"].ToString());
                this.insert_article(id, this.newid);
                if (this.ExistsChild(id))
                {
                    int upper_id = this.maxid; //下级处理完后，其后的同级仍属本级的上级
                    this.level = true;
                    this.get_child_list(id);
                    this.maxid = upper_id;
                }
            }
        }

        /// <summary>
        /// Copies every article of source category id (channel 1) into the new category cid of the
        /// current channel, after remapping the id in about.xml if it is an index-area id.
        /// int.Parse throws on any empty numeric column.
        /// </summary>
        private void insert_article(int id, int cid)
        {
            if (this.indexarea.Contains(id.ToString()))
            {
                this.update_index_setting(id, cid);
            }
            StringBuilder builder = new StringBuilder();
            builder.Append("select * from dt_article");
            builder.Append(" where channel_id=1 and category_id=" + id + " order by sort_id asc,id asc");
            DataSet ds = sqlite.Query(builder.ToString());
            if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                // One article object is reused across rows, with each field overwritten before
                // every Add.
                ZendeLin.Model.article article = new ZendeLin.Model.article();
                ZendeLin.BLL.article articleBll = new ZendeLin.BLL.article();
                foreach (DataRow row in table.Rows)
                {
                    article.channel_id = this.channel_id;
                    // category_id is the new category's id, not the source one.
                    article.category_id = cid;
                    article.call_index = row["call_index"].ToString();
                    article.title = row["title"].ToString();
                    article.link_url = row["link_url"].ToString();
                    article.img_url = row["img_url"].ToString();
                    article.seo_title = row["seo_title"].ToString();
                    article.seo_keywords = row["seo_keywords"].ToString();
                    article.seo_description = row["seo_description"].ToString();
                    article.zhaiyao = row["zhaiyao"].ToString();
                    article.content = row["content"].ToString();
                    article.sort_id = int.Parse(row["sort_id"].ToString());
                    article.click = int.Parse(row["click"].ToString());
                    article.status = int.Parse(row["status"].ToString());
                    article.is_top = int.Parse(row["is_top"].ToString());
                    article.is_red = int.Parse(row["is_red"].ToString());
                    article.is_hot = int.Parse(row["is_hot"].ToString());
                    article.is_slide = int.Parse(row["is_slide"].ToString());
                    article.is_sys = int.Parse(row["is_sys"].ToString());
                    article.is_msg = int.Parse(row["is_msg"].ToString());
                    article.user_name = row["user_name"].ToString();
                    article.add_time = DateTime.Now;
                    article.update_time = Utils.StrToDateTime(row["update_time"].ToString());
                    article.is_weike = int.Parse(row["is_weike"].ToString());
                    article.weike_url = row["weike_url"].ToString();
                    article.groupids_view = row["groupids_view"].ToString();
                    article.vote_id = int.Parse(row["vote_id"].ToString());
                    article.is_recyle = int.Parse(row["is_recyle"].ToString());
                    article.comm_id = int.Parse(row["comm_id"].ToString());
                    // fields gets one empty entry per attribute field of the channel, so extended
                    // fields exist with blank values.
                    article.fields = this.SetFieldValues(this.channel_id);
                    articleBll.Add(article);
                }
            }
        }

        /// <summary>
        /// Rewrites about.xml so that index-area items pointing at source category id point at its
        /// new id; for example, value 5 becomes 12 when category 5 was recreated as 12. indexarea
        /// still holds the old ids, so later matches still go by source ids. The file is saved even
        /// when nothing matched.
        /// </summary>
        private void update_index_setting(int id, int cid)
        {
            string file = Utils.GetMapPath("~/templates/" + this.skinname + "/about.xml");
            XmlDocument document = XmlHelper.LoadXmlDoc(file);
            XmlNodeList list = document.SelectNodes("about/indexArea/item");
            foreach (XmlElement element in list)
            {
                if (element.Attributes["value"].Value.Equals(id.ToString()))
                {
                    element.SetAttribute("value", cid.ToString());
                }
            }
            document.Save(file);
        }

        /// <summary>
        /// Maps each attribute field name of the channel to an empty string; a repeated name makes
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> SetFieldValues(int _channel_id)
        {
            DataTable table = new ZendeLin.BLL.article_attribute_field().GetList(_channel_id, "").Tables[0];
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (DataRow row in table.Rows)
            {
                dictionary.Add(row["name"].ToString(), "");
            }
            return dictionary;
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler per request, and the instance fields
        /// hold per-request state that relies on this.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
