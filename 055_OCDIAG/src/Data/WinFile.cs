using System;

namespace OCDIAG.Data
{
    /// <summary>
    /// Summary description for WinFile.
    /// </summary>
    [Serializable]
    public class WinFile
    {
        private Root.Folder _root;
        private string _file;

        public WinFile()
        {
            // The default root is IGNORE with an empty name.
            _root = OCDIAG.Data.Root.Folder.IGNORE;
            _file = "";
        }

        public WinFile(Root.Folder root, string f)
        {
            _root = root;
            _file = f;
        }

        public Root.Folder Root
        {
            get { return _root; }
            set { _root = value; }
        }

        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// Returns the root folder path joined directly with the name, with no separator added, or
        /// an empty string if the path lookup throws. Backslashes in the name become the
        /// platform's separator.
        /// </summary>
        public String getFile()
        {
            String result = "";
            try
            {
                result = OCDIAG.Data.Root.getPath(_root) + _file.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
