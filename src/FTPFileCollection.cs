/*
 * Keeps FTPFile entries in the list inherited from CollectionBase, with a typed indexer and an Add
 * that returns the new index, plus an OSType value that callers set and read.
 */
namespace PELRORIO
{
    public class FTPFileCollection : System.Collections.CollectionBase
    {
        private FTPFileOSType osType;
        public FTPFile this[int index]
        {
            get
            {
                return (FTPFile)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(FTPFile file)
        {
            return List.Add(file);
        }

        public FTPFileOSType OSType
        {
            get
            {
                return osType;
            }
            set
            {
                osType = value;
            }
        }
    }
}
