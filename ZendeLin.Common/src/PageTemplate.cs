/*
 * Compiles a skin's HTML template into an aspx page. GetTemplate reads the template file;
 * V2GetTemplate first replaces tag names with the code stored for them in tags.config. Both then
 * hand the text to Write. Write splits the text at code tags: literal text goes through Text and
 * Literal, and code goes through Vars and then Statement, or is copied as is for csharp blocks.
 * The generated C# appends to templateBuilder inside OnInit and writes the result to the response.
 * The page is saved under sitePath/aspx/buildPath/, and any existing page is overwritten.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZendeLin.Common
{
    /// <summary>
    /// 页面模板：把皮肤的HTML模板转换为aspx页面，模板语法转为输出到 templateBuilder 的C#代码
    /// </summary>
    public static class PageTemplate
    {
        //代码标签，其后的换行不输出
        private static readonly Regex tagReg = new Regex(@"(?:<%csharp%>([\s\S]*?)<%/csharp%>|<%([\s\S]*?)%>)(?:\r?\n)?");
        /// <summary>
        /// Matches output variables in literal text: {title}, {dr[title]} and dotted {user.name};
        /// an expression with parentheses such as {strtoint(x)} does not match.
        /// </summary>
        private static readonly Regex varReg = new Regex(@"\{\w+(?:\[\w+\]|(?:\.\w+)*)\}");

        /// <summary>
        /// 由 sitePath+tempPath/skinName/templet 生成 sitePath+aspx/buildPath/page，页面继承 inherit
        /// </summary>
        public static void GetTemplate(string sitePath, string tempPath, string skinName, string templet, string page, string inherit, string buildPath, int nest)
        {
            // For example, sitePath "/", tempPath "templates", skinName "green" and templet
            // "index.html" read /templates/green/index.html.
            Write(sitePath, buildPath, page, inherit, File.ReadAllText(Utils.GetMapPath(string.Format("{0}{1}/{2}/{3}", sitePath, tempPath, skinName, templet))));
        }

        /// <summary>
        /// 同 GetTemplate，模板中的每个标签名称(如{$ltcms_名称})先替换为皮肤 tags.config 中该标签的代码
        /// </summary>
        public static void V2GetTemplate(string sitePath, string tempPath, string skinName, string templet, string page, string inherit, string buildPath, int nest)
        {
            string skinPath = string.Format("{0}{1}/{2}/", sitePath, tempPath, skinName);
            string html = File.ReadAllText(Utils.GetMapPath(skinPath + templet));
            // Tags are applied in document order with plain string replacement, so a tag name that
            // appears in an earlier tag's context is also replaced.
            foreach (XmlNode tag in XmlHelper.LoadXmlDoc(Utils.GetMapPath(skinPath + "tags.config")).SelectNodes("tags/tag"))
            {
                html = html.Replace(tag["name"].InnerText, tag["context"].InnerText);
            }
            Write(sitePath, buildPath, page, inherit, html);
        }

        private static void Write(string sitePath, string buildPath, string page, string inherit, string html)
        {
            StringBuilder aspx = new StringBuilder();
            // The generated page inherits from inherit, which must name a page class that the
            // generated OnInit can override.
            aspx.AppendLine("<%@ Page Language=\"C#\" AutoEventWireup=\"true\" Inherits=\"" + inherit + "\" ValidateRequest=\"false\" %>");
            aspx.AppendLine("<%@ Import namespace=\"System.Data\" %>");
            aspx.AppendLine("<%@ Import namespace=\"System.Text\" %>");
            aspx.AppendLine("<%@ Import namespace=\"ZendeLin.Common\" %>");
            aspx.AppendLine("<script runat=\"server\">");
            aspx.AppendLine("override protected void OnInit(EventArgs e)\r\n{\r\nbase.OnInit(e);");
            aspx.AppendLine("StringBuilder templateBuilder = new StringBuilder();");
            int pos = 0;
            // pos marks the end of the previous code tag, so the text between tags is emitted in
            // order.
            foreach (Match m in tagReg.Matches(html))
            {
                Text(aspx, html.Substring(pos, m.Index - pos));
                // Vars runs before Statement, so statements see plain C#; for example, <%if
                // {page}>1%> becomes if (page>1) followed by an opening brace.
                aspx.AppendLine(m.Groups[1].Success ? m.Groups[1].Value : Statement(Vars(m.Groups[2].Value.Trim())));
                pos = m.Index + m.Length;
            }
            // Emits the text after the last code tag.
            Text(aspx, html.Substring(pos));
            aspx.AppendLine("Response.Write(templateBuilder.ToString());\r\n}\r\n</script>");
            string dir = Utils.GetMapPath(string.Format("{0}aspx/{1}/", sitePath, buildPath));
            // The directory is created when missing; an existing directory is left as it is.
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + page, aspx.ToString(), Encoding.UTF8);
        }

        //文本原样输出，其中的 {变量}、{dr[字段]} 输出其值
        private static void Text(StringBuilder aspx, string text)
        {
            int pos = 0;
            foreach (Match m in varReg.Matches(text))
            {
                // For example, "Hi {user.name}!" emits Append("Hi "), Append(user.name) and
                // Append("!").
                Literal(aspx, text.Substring(pos, m.Index - pos));
                aspx.AppendLine("templateBuilder.Append(" + Vars(m.Value) + ");");
                pos = m.Index + m.Length;
            }
            Literal(aspx, text.Substring(pos));
        }

        private static void Literal(StringBuilder aspx, string text)
        {
            if (text.Length > 0)
            {
                // Backslashes are escaped first so the later escapes are not doubled. "</script"
                // is written with an escaped slash so the literal cannot close the generated
                // script block, while the C# string still outputs "</script".
                aspx.AppendLine("templateBuilder.Append(\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n")
                    .Replace("</script", "<\\u002Fscript") + "\");");
            }
        }

        //代码中的 {dr[字段]} 为字段的字符串值，{变量} 为变量，{strtoint(x)} 为整数
        private static string Vars(string code)
        {
            // {dr[title]} becomes dr["title"].ToString().
            code = Regex.Replace(code, @"\{(\w+)\[(\w+)\]\}", "$1[\"$2\"].ToString()");
            // {user.name} becomes user.name; braces around names are simply removed.
            code = Regex.Replace(code, @"\{(\w+(?:\.\w+)*)\}", "$1");
            // {strtoint(id)} becomes Utils.StrToInt(id, 0).
            return Regex.Replace(code, @"\{strtoint\((.*?)\)\}", "Utils.StrToInt($1, 0)");
        }

        private static string Statement(string code)
        {
            Match m;
            // "set (int) i = 1" becomes "int i = 1;", and "set i = 2" becomes "i = 2;".
            if ((m = Regex.Match(code, @"^set\s+(?:\((\w+)\)\s*)?([\s\S]*)$")).Success)
            {
                return (m.Groups[1].Value + " " + m.Groups[2].Value).Trim() + ";";
            }
            // In "foreach (DataRow dr in dt.Rows)" the loop item is "DataRow dr", the collection
            // is "dt.Rows", and the counter is named after dt.
            if ((m = Regex.Match(code, @"^foreach\s*\((.+?)\s+in\s+(\w+)(.*)\)$")).Success)
            {
                return Loop(m.Groups[1].Value, m.Groups[2].Value + m.Groups[3].Value, m.Groups[2].Value);
            }
            // "loop dr dt" becomes foreach (DataRow dr in dt.Rows) with counter dr__loop__id; a
            // type in parentheses replaces DataRow.
            if ((m = Regex.Match(code, @"^loop\s+(?:\((\w+)\)\s*)?(\w+)\s+(\w+)$")).Success)
            {
                string type = m.Groups[1].Success ? m.Groups[1].Value : "DataRow";
                return Loop(type + " " + m.Groups[2].Value, m.Groups[3].Value + ".Rows", m.Groups[2].Value);
            }
            if ((m = Regex.Match(code, @"^if\b\s*([\s\S]+)$")).Success)
            {
                return "if (" + m.Groups[1].Value + ")\r\n{";
            }
            // else closes the if block and opens the else block.
            if (code == "else")
            {
                return "}\r\nelse\r\n{";
            }
            if (code == "/if" || code == "/foreach" || code == "/loop")
            {
                return "}";
            }
            // The first group is greedy, so the split falls at the last comma; datetostr(dr["t"],
            // yyyy-MM-dd) formats dr["t"] with "yyyy-MM-dd".
            if ((m = Regex.Match(code, @"^datetostr\(([\s\S]+),([^,]+)\)$")).Success)
            {
                return "templateBuilder.Append(Convert.ToDateTime(" + m.Groups[1].Value + ").ToString(\"" + m.Groups[2].Value.Trim() + "\"));";
            }
            // Any other code is an output expression; a leading "write " or "=" is removed, so
            // <%=title%> appends title.
            return "templateBuilder.Append(" + Regex.Replace(code, @"^(write\s+|=)", "") + ");";
        }

        //循环：集合(或 loop 的变量)名加 __loop__id 为从1起的序号
        private static string Loop(string item, string rows, string name)
        {
            // The counter is declared before the loop and incremented at the top of each pass, so
            // the first item sees 1.
            return "int " + name + "__loop__id = 0;\r\nforeach (" + item + " in " + rows + ")\r\n{\r\n" + name + "__loop__id++;";
        }
    }
}
