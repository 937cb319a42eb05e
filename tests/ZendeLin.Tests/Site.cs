/*
 * Runs the site for the tests and gives them ways to reach it. Site starts the project's start.sh
 * under bash on a free loopback port, with a fresh run folder, and polls the calendar handler
 * until the site answers. xUnit's "site" collection fixture shares one Site across every test
 * class that joins the collection and disposes it after them. Sql runs parameterised statements
 * straight against the run's SQLite file. Browser is a cookie-keeping HTTP client that remembers
 * the last page, so PostBack and Click can rebuild that page's WebForms form and send it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

namespace ZendeLin.Tests
{
    /// <summary>
    /// The site, started once for the test run by the README's start command, on a free port,
    /// with a fresh run folder and fresh databases.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// Computed once per test process by walking up from the test assembly's folder until a
        /// folder holding start.sh is found.
        /// </summary>
        public static readonly string Root = FindRoot();
        /// <summary>
        /// A new GUID ("N" format: 32 hex digits, no hyphens) per Site keeps concurrent runs apart.
        /// The folder is handed to the script as RUN_DIR and deleted recursively in Dispose.
        /// </summary>
        public readonly string RunDir = Path.Combine(Path.GetTempPath(), "zendelin-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The App_Data database and logs, the templates and the generated aspx pages that the
        /// tests inspect all live under this folder.
        /// </summary>
        public readonly string Www;
        public readonly string BaseUrl;
        private readonly Process process;

        public Site()
        {
            Www = Path.Combine(RunDir, "www");
            // The port is chosen before the script starts, because the script receives it through
            // PORT and BaseUrl is built from it.
            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // The script path is quoted so that a Root containing spaces still reaches bash as one
            // argument.
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "start.sh") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["PORT"] = port.ToString();
            psi.EnvironmentVariables["RUN_DIR"] = RunDir;
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            process = Process.Start(psi);
            // The empty handlers plus BeginOutputReadLine/BeginErrorReadLine drain both redirected
            // pipes in the background. A redirected pipe that nobody reads can fill up and block
            // the child process.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // This loop makes up to 240 attempts with a 500 ms pause between them, so about two
            // minutes of sleeping in all. Each request can also block for up to its 60 s timeout.
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(BaseUrl + "tools/getDate_ajax.ashx");
                    request.Timeout = 60000;
                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        // Only a 200 ends the wait. Error statuses surface as WebException, which
                        // is swallowed, so the loop retries.
                        if (response.StatusCode == HttpStatusCode.OK) return;
                    }
                }
                catch (WebException) { }
                // Once the script has exited, further polling cannot succeed, so the loop stops
                // early and goes on to the failure report.
                if (process.HasExited) break;
                Thread.Sleep(500);
            }
            // The message includes the run folder's fastcgi.log. If that file was never written,
            // ReadAllText throws FileNotFoundException instead of this exception.
            throw new InvalidOperationException("the site did not start: " + File.ReadAllText(Path.Combine(RunDir, "fastcgi.log")));
        }

        /// <summary>the site database of the run folder</summary>
        public string Db => Path.Combine(Www, "App_Data", "ZendeLin.db");

        public DataTable Query(string sql, params object[] args) => Sql.Query(Db, sql, args);

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows. A SQL
        /// NULL comes back as DBNull, not null.
        /// </summary>
        public object Scalar(string sql, params object[] args)
        {
            DataTable dt = Query(sql, args);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        public void Exec(string sql, params object[] args) => Sql.Exec(Db, sql, args);

        /// <summary>
        /// Each call returns a browser with its own empty cookie container, so signed-in sessions
        /// never leak between browsers.
        /// </summary>
        public Browser Browser() => new Browser(BaseUrl);

        /// <summary>a browser signed in at admin/login.aspx (the seeded administrator by default)</summary>
        public Browser Admin(string user = "admin", string password = "admin888")
        {
            // The login page is fetched first so that Click has its form (view state and
            // validation fields) to post. Nothing here checks that the sign-in worked; callers
            // find out from the next page.
            var b = Browser();
            b.Get("admin/login.aspx");
            b.Click("btnSubmit", Tests.Browser.F("txtUserName", user, "txtPassword", password));
            return b;
        }

        /// <summary>adds a manager with the given role; returns its id</summary>
        public int AddManager(string user, string password, int roleId, int isLock = 0)
        {
            // The row's salt column holds the same salt the password is encrypted with. role_type
            // is fixed at 2.
            Exec("insert into dt_manager(role_id,role_type,user_name,password,salt,is_lock) values (@p0,2,@p1,@p2,'SALT01',@p3)",
                roleId, user, Common.DESEncrypt.Encrypt(password, "SALT01"), isLock);
            // The id is read back by user name; if several rows share the name, the first returned
            // row's id is used.
            return Convert.ToInt32(Scalar("select id from dt_manager where user_name=@p0", user));
        }

        public void Dispose()
        {
            // The TERM signal goes to the bash process through the kill command, which is then
            // waited for. After that the process gets up to 10 s to exit. Failures are ignored so
            // that the folder delete below still runs.
            try
            {
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                process.WaitForExit(10000);
            }
            catch { }
            try { Directory.Delete(RunDir, true); } catch { }
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port. The listener is stopped
        /// straight away so that the site can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Climbs one parent folder at a time from the test assembly's location until start.sh is
        /// found there.
        /// </summary>
        private static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(Site).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>
    /// xUnit creates the single Site for every class marked [Collection("site")] and passes it to
    /// their constructors. Tests within one collection do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>SQL on a SQLite file, with @p0, @p1 ... for the arguments.</summary>
    public static class Sql
    {
        /// <summary>
        /// Every call opens and disposes its own connection. Pooling=false means disposing really
        /// closes the file, so nothing stays open between calls while the site uses the same
        /// database.
        /// </summary>
        public static DataTable Query(string db, string sql, params object[] args)
        {
            using (var conn = Open(db))
            using (var da = new SQLiteDataAdapter(Command(conn, sql, args)))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static void Exec(string db, string sql, params object[] args)
        {
            // Used with several ';'-separated statements in one string, for example the channel
            // inserts and deletes in the tag tests.
            using (var conn = Open(db)) Command(conn, sql, args).ExecuteNonQuery();
        }

        private static SQLiteConnection Open(string db)
        {
            var conn = new SQLiteConnection("Data Source=" + db + ";Pooling=false");
            conn.Open();
            return conn;
        }

        private static SQLiteCommand Command(SQLiteConnection conn, string sql, object[] args)
        {
            var cmd = new SQLiteCommand(sql, conn);
            // Argument i is bound to @p{i}. For example, args ("x", 3) become @p0 = "x" and @p1 =
            // 3.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }
    }

    /// <summary>
    /// A visitor with cookies. Keeps the last page, so that PostBack can send its form back
    /// (its fields, __VIEWSTATE and __EVENTVALIDATION) with an event target or a button.
    /// </summary>
    public class Browser
    {
        private readonly string baseUrl;
        /// <summary>
        /// Shared by every request this browser sends, including redirect hops, so a sign-in cookie
        /// set on a redirect response is kept.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Html, Url, Status and Location describe the last response received, which is the end of
        /// any redirect chain that was followed.
        /// </summary>
        public string Html { get; private set; } = "";
        public Uri Url { get; private set; }
        public HttpStatusCode Status { get; private set; }
        public string Location { get; private set; }
        public bool FollowRedirects = true;

        public Browser(string baseUrl) { this.baseUrl = baseUrl; }

        /// <summary>form fields from name, value pairs</summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            // Takes key, value, key, value… A later duplicate key overwrites an earlier one. An
            // odd-length list throws IndexOutOfRangeException on the unpaired key.
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        public string Get(string url) => Send(url, null);

        public string Post(string url, IDictionary<string, string> form) => Send(url, Encode(form));

        /// <summary>
        /// Posts the last page's form back. target: a control's UniqueID (its name), raised as __EVENTTARGET,
        /// or a button's name, sent as a button. fields: values that replace the form's own.
        /// </summary>
        public string PostBack(string target, IDictionary<string, string> fields = null, bool isButton = false)
        {
            // Starts from the fields of the page held in Html, then applies the caller's
            // overrides. A null value removes that field from the post instead of sending it
            // empty.
            var form = FormFields(Html);
            if (fields != null) foreach (var kv in fields) { if (kv.Value == null) form.Remove(kv.Key); else form[kv.Key] = kv.Value; }
            // For a button, __EVENTTARGET is blanked and the button's own name is sent. FormFields
            // skips submit inputs, so the value is "submit" unless the caller supplied one.
            // Otherwise the name is raised as the postback's event target.
            if (isButton)
            {
                form["__EVENTTARGET"] = "";
                form[target] = form.ContainsKey(target) ? form[target] : "submit";
            }
            else form["__EVENTTARGET"] = target;
            // Only the first <form> tag that has an action attribute counts. Its value is
            // HTML-decoded (so "&amp;" becomes "&") and resolved against the current Url. Without
            // one, the form posts back to the current Url.
            var action = Regex.Match(Html, "<form[^>]*\\saction=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            string url = action.Success ? new Uri(Url, HttpUtility.HtmlDecode(action.Groups[1].Value)).ToString() : Url.ToString();
            return Send(url, Encode(form));
        }

        public string Click(string button, IDictionary<string, string> fields = null) => PostBack(button, fields, true);

        /// <summary>The successful controls of the page's form: inputs, checked boxes, selected options, text areas.</summary>
        public static Dictionary<string, string> FormFields(string html)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input with no type attribute is treated as "text".
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
                // Unnamed inputs and button-like or file inputs are left out of the form.
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                // Checkboxes and radios are only included when their tag carries checked. A
                // checked one without a value sends "on".
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked", RegexOptions.IgnoreCase)) continue;
                form[name] = Attr(m.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            // The non-greedy body stops at the first </select>. Without a selected option the
            // first option is used; if several are marked selected, the last one wins.
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null) continue;
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase);
                if (options.Count == 0) continue;
                Match chosen = options[0];
                foreach (Match o in options) if (Regex.IsMatch(o.Value, "\\sselected", RegexOptions.IgnoreCase)) chosen = o;
                // An option without a value attribute contributes an empty string.
                form[name] = Attr(chosen.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                // The single newline right after <textarea> is dropped, as HTML parsing does, and
                // the rest is HTML-decoded.
                if (name != null) form[name] = HttpUtility.HtmlDecode(m.Groups[2].Value.StartsWith("\n") ? m.Groups[2].Value.Substring(1) : m.Groups[2].Value);
            }
            return form;
        }

        public static string Attr(string tag, string name)
        {
            // Finds name only after whitespace and only with a quoted value, e.g. name="a" or
            // name='a'. An unquoted attribute returns null. The name is put into the pattern
            // unescaped.
            var m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            // Group 2 holds a double-quoted value and group 3 a single-quoted one. The value is
            // HTML-decoded.
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        private static string Encode(IDictionary<string, string> form)
        {
            var sb = new StringBuilder();
            // Builds key=value pairs joined by '&'. Both parts are URL-encoded, so a space becomes
            // '+', and a null value is sent as empty.
            foreach (var kv in form)
                sb.Append(sb.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(kv.Key)).Append('=').Append(HttpUtility.UrlEncode(kv.Value ?? ""));
            return sb.ToString();
        }

        private string Send(string url, string body)
        {
            // Relative paths lose their leading '/' and are resolved against baseUrl, so
            // "/admin/x" and "admin/x" reach the same page.
            Uri uri = url.StartsWith("http") ? new Uri(url) : new Uri(new Uri(baseUrl), url.TrimStart('/'));
            for (int hop = 0; ; hop++)
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.CookieContainer = Cookies;
                // Redirects are followed by hand, so that each hop's status and Location are
                // recorded and FollowRedirects can stop at the first one.
                request.AllowAutoRedirect = false;
                request.Timeout = 120000;
                if (body != null)
                {
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    using (var s = request.GetRequestStream()) s.Write(data, 0, data.Length);
                }
                HttpWebResponse response;
                try { response = (HttpWebResponse)request.GetResponse(); }
                catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    Status = response.StatusCode;
                    Location = response.Headers["Location"];
                    Html = reader.ReadToEnd();
                    Url = uri;
                }
                // Hops 0 to 9 follow their redirect, so at most ten redirects are followed. An
                // eleventh redirect response is returned as the page.
                if (FollowRedirects && Location != null && (int)Status >= 300 && (int)Status < 400 && hop < 10)
                {
                    uri = new Uri(uri, Location);
                    // Each redirected request is sent as a GET without the form body.
                    body = null;
                    continue;
                }
                return Html;
            }
        }
    }
}
