/*
 * Static helpers for the local side of the client: joining and splitting backslash paths,
 * deleting, moving and creating folders, and reading a folder into a LocalFileCollection of
 * LocalFile records. GetFileList fills each record from DirectoryInfo or FileInfo, lists
 * directories before files, and records the folder's parent path in the collection.
 * LocalFileCollection is a typed wrapper over CollectionBase, and LocalFile is a plain holder of
 * properties.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PELRORIO
{
    public class LocalFileController
    {
        /// <summary>
        /// Removes the last backslash segment. A two-part path such as C:\dir keeps its backslash
        /// and gives C:\, so a drive root stays a usable path, while C:\a\b gives C:\a. A path with
        /// no backslash makes Substring throw.
        /// </summary>
        static public string GetParentPath(string path)
        {
            char[] cs = { '\\' };
            string[] splitedPath = path.Split(cs);
            if (splitedPath.Length == 2)
            {
                return path.Substring(0, path.LastIndexOf("\\") + 1);
            }
            else
            {
                return path.Substring(0, path.LastIndexOf("\\"));
            }
        }

        static public string MakeFullPath(string path, string name)
        {            
            // Trailing backslashes are trimmed first so that a root joins cleanly: C:\ plus x
            // gives C:\x, not C:\\x.
            return path.TrimEnd(new char[] { '\\' }) + "\\" + name;
        }

        static public void MovePath(string oldpath, string newpath)
        {
            Directory.Move(oldpath, newpath);            
        }

        static public bool DeletePath(string path, LocalFile file)
        {
            try
            {
                // A directory is deleted together with all its contents. An entry of any other
                // type is left alone but still reports true, and any exception gives false.
                path = MakeFullPath(path, file.Name);
                if (file.FileType == LocalFileType.Directory)
                {
                    Directory.Delete(path, true);
                }
                else if (file.FileType == LocalFileType.File)
                {
                    File.Delete(path);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }            
        }

        static public bool CreateDirectory(string path)
        {
            // Returns false without changing anything when the folder already exists.
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
                return true;
            }
            return false;
        }

        static public LocalFileCollection GetFileList(string path)
        {        
            LocalFileCollection fileCollection = new LocalFileCollection();

            string[] files = Directory.GetFiles(path);
            string[] directories = Directory.GetDirectories(path);
            DirectoryInfo parent = Directory.GetParent(path);

            // GetParent returns null for a root, which leaves ParentPath unset.
            if (parent != null)
            {
                fileCollection.ParentPath = parent.FullName;
            }

            // Directories are added before files, so callers see folders first; a directory's size
            // is recorded as 0.
            foreach (string subDir in directories)
            {
                LocalFile file = new LocalFile();
                file.FileType = LocalFileType.Directory;
                DirectoryInfo dInfo = new DirectoryInfo(subDir);
                file.Name = dInfo.Name;
                file.Size = 0;
                file.CreateTime = dInfo.CreationTime;
                file.LastAccessTime = dInfo.LastAccessTime;
                file.LastWriteTime = dInfo.LastWriteTime;
                // Attributes are stored as the enum's text, such as Directory or ReadOnly,
                // Archive.
                file.Attribute = dInfo.Attributes.ToString();
                fileCollection.Add(file);
            }

            foreach (string file in files)
            {
                LocalFile ownFile = new LocalFile();
                ownFile.FileType = LocalFileType.File;
                FileInfo fInfo = new FileInfo(file);
                ownFile.Name = fInfo.Name;
                ownFile.Size = fInfo.Length;
                ownFile.CreateTime = fInfo.CreationTime;
                ownFile.LastAccessTime = fInfo.LastAccessTime;
                ownFile.LastWriteTime = fInfo.LastWriteTime;
                ownFile.Attribute = fInfo.Attributes.ToString();
                fileCollection.Add(ownFile);
            }

            return fileCollection;
        }

        static public void WriteStringToFile(string path, string content)
        {          
            // StreamWriter replaces any existing file and writes UTF-8.
            StreamWriter sw = new StreamWriter(path);
            sw.Write(content);
            sw.Close();
        }

        public LocalFileController()
        {

        }
    }

    /// <summary>
    /// Typed list of LocalFile entries; ParentPath stays null when the listed folder has no parent.
    /// </summary>
    public class LocalFileCollection : System.Collections.CollectionBase
    {
        private string parentPath;
        public LocalFile this[int index]
        {
            get
            {
                return (LocalFile)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(LocalFile lf)
        {
            return List.Add(lf);
        }

        public bool Contains(LocalFile lf)
        {
            return List.Contains(lf);
        }

        public void CopyTo(LocalFile[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(LocalFile lf)
        {
            return List.IndexOf(lf);
        }

        public void Insert(int index, LocalFile lf)
        {
            List.Insert(index, lf);
        }

        public void Remove(LocalFile lf)
        {
            List.Remove(lf);
        }

        public string ParentPath
        {
            get
            {
                return parentPath;
            }
            set
            {
                parentPath = value;
            }
        }
    }

   /// <summary>
   /// Record filled by GetFileList; Size is 0 for directories.
   /// </summary>
   public  class LocalFile
    {
        public LocalFile()
        {
            
        }

        private string name;
        private long size;
        private DateTime createTime;
        private DateTime lastAccessTime;
        private DateTime lastWriteTime;

        private LocalFileType fileType;
        private string attribute;

        public string Name
        {
            set { name = value; }
            get{ return name; }
        }

        public long Size
        {
            set { size = value; }
            get { return size; }
        }
       
        public DateTime CreateTime
        {
            set { createTime = value; }
            get { return createTime; }
        }

        public DateTime LastAccessTime
        {
            set { lastAccessTime = value; }
            get { return lastAccessTime; }
        }

        public DateTime LastWriteTime
        {
            set { lastWriteTime = value; }
            get { return lastWriteTime; }
        }

        public LocalFileType FileType
        {
            set { fileType = value; }
            get { return fileType; }
        }

        public string Attribute
        {
            set { attribute = value; }
            get { return attribute; }
        }
    }
}
