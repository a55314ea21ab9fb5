using System.IO;

namespace MovieMaker.Common.Utls
{
    public static class PathUtils
    {
        /// <summary>
        /// The editor's folder of temporary files, created when missing.
        /// </summary>
        public static string TempFilesCachPath
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), "MovieMaker", "TempFiles");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
