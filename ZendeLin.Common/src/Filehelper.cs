/*
 * Extracts a zip archive with SharpZipLib and finds a template's first index file as a
 * site-relative, HTML-encoded path. unzip streams entries to disk and uses IsUnderDirectory to
 * skip entries that resolve outside the target's parent directory. findIndexFile tries the folder,
 * then its immediate subfolders, through getFiles. getFiles hands the match to getfile, which
 * turns it into a URL-style path. findIndexFile reads HttpContext.Current, so it needs an ASP.NET
 * request.
 */
using System;
using System.Web;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Web.Hosting;
using System.Net.Sockets;
namespace ZendeLin.Common
{
	/// <summary>
	/// 文件管理
	/// </summary>
	public class Filehelper
	{
		#region 解压文件
		/// <summary>
		/// Returns false without extracting when unzip_path already exists. Failures are logged and
		/// rethrown, so false never means an error.
		/// </summary>
		public static bool unzip(string zip_path, string unzip_path)
		{
            bool isOk= false;
           

            if (!Directory.Exists(unzip_path))
            {
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInputStream = null;
                FileStream streamWriter = null;
                try
                {
                    zipInputStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zip_path));
                    ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                    while ((theEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        // The containment root is the parent of unzip_path as written: D:\t\a\
                        // gives D:\t\a, but D:\t\a gives D:\t.
                        string directoryName = Path.GetDirectoryName(unzip_path);
                        string fileName = Path.GetFileName(theEntry.Name);
                        //生成解压目录
                        Directory.CreateDirectory(directoryName);
                        // Directory entries, which have an empty file name, are skipped. Entries
                        // with zero compressed size are skipped too, so neither kind creates a
                        // file.
                        if (fileName != String.Empty)
                        {
                            if (theEntry.CompressedSize == 0) 
                            {
                                continue;
                            }
                            //解压文件到指定的目录
                            string targetPath = Path.GetFullPath(unzip_path + theEntry.Name);
                            // unzip_path is concatenated directly with the entry name, so it needs
                            // a trailing separator. With D:\t\a\, entry x/y.htm resolves to
                            // D:\t\a\x\y.htm and is written, while ../b.txt resolves to D:\t\b.txt
                            // and is skipped.
                            if (!IsUnderDirectory(directoryName, targetPath))
                            {
                                continue;
                            }
                            directoryName = Path.GetDirectoryName(targetPath);
                            Directory.CreateDirectory(directoryName);
                            // File.Create overwrites any existing file. The data is copied in
                            // 2048-byte chunks until Read returns 0.
                            streamWriter = File.Create(targetPath);
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                size = zipInputStream.Read(data, 0, data.Length);
                                if (size > 0)
                                    streamWriter.Write(data, 0, size);
                                else
                                    break;
                            }
                            streamWriter.Close();
                        }
                    }
                    zipInputStream.Close();

                    isOk = true;
                }
                catch (Exception)
                {
                    Log.Error("解压文件" + zip_path + "出错!");
                    throw;
                }
                finally
                {
                    //出错时也关闭压缩包和正在写的文件
                    if (streamWriter != null) streamWriter.Close();
                    if (zipInputStream != null) zipInputStream.Close();
                };
            }
            return isOk;
		}

        /// <summary>
        /// Compares absolute paths and ignores case. The appended separator stops D:\t\a from
        /// matching D:\t\ab\f.txt, and an empty base means the current directory.
        /// </summary>
        private static bool IsUnderDirectory(string baseDirectory, string fullPath)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
		#endregion

        /// <summary>
        /// 查找模版内的第一个文档为index,方便获取模版封面
        /// </summary>
        /// <param name="path"></param>
        /// <returns>包含后缀名</returns>
        public static string findIndexFile(string path) 
        {
            // Stays empty when path is missing or when no index.* file is found in it or its
            // immediate subdirectories. Subdirectories are tried in enumeration order until one
            // matches.
            string map = string.Empty;
            if (Directory.Exists(path)) 
            {
                map = getFiles(path);

                if (string.IsNullOrEmpty(map)) 
                {
                    string[] p = GetDirectories(path);
                    foreach (var item in p)
                    {
                        if (string.IsNullOrEmpty(map))
                        {
                            map = getFiles(item.ToString());
                        }
                        else 
                        {
                            break;
                        }
                    }
                }
            }

            return HttpContext.Current.Server.HtmlEncode(map);
        }

        public static string getFiles(string dir) 
        {
            string map = string.Empty;

            // Only the first match in enumeration order is used, whatever its extension.
            string[] p = Directory.GetFiles(dir, "index.*");
            foreach (var a in p)
            {
                map = getfile(a.ToString());
                break;
            }

            return map;
        }

        public static string getfile(string path)
        {
            // If Utils.GetMapPath("~/") returns D:\site\, then D:\site\tpl\index.htm becomes
            // /tpl\index.htm, and after the next line /tpl/index.htm.
            string _path = Utils.GetMapPath("~/");

            path= path.Replace(_path, "/");
           return path = path.Replace(@"\", "/");
            
        }

        public static string[] GetDirectories(string directoryPath)
        {
            try
            {
                // Lists only immediate subdirectories; IOExceptions reach the caller.
                return Directory.GetDirectories(directoryPath);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
    }
}
