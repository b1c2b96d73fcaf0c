using System.IO;
using System.Reflection;

namespace AlriLia
{
    /// <summary>
    /// Finds the files that ship in folders beside this assembly.
    /// </summary>
    public static class FileSearch
    {
        /// <summary>
        /// The full path of fileName in the folder of that name beside this assembly, or an empty
        /// string when there is no such file.
        /// </summary>
        public static string findFile(string folder, string fileName)
        {
            string startPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(iDordaZaUtilities)).Location);
            string fullPath = Path.Combine(startPath, folder, fileName);
            if (File.Exists(fullPath))
                return fullPath;
            else
                return "";
        }
    }
}
