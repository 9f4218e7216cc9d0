/*
 * Holds the details of one listing entry as plain read-write properties over private fields, with
 * no check on any value. A new instance has a null Name, Permission, OwnerID and OwnerGroup, Size
 * 0, Date equal to DateTime.MinValue and the default FTPFileType, so code that sets only some
 * values, as the upload entry in MAIN with just name and size, leaves the rest at these defaults.
 */
using System;

namespace PELRORIO
{
    public class FTPFile
    {
        public FTPFile()
        {

        }

        private string name;
        private long size;
        private DateTime date;
        private FTPFileType type;
        private FTPFilePermission permission;
        private string ownerID;
        private string ownerGroup;

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        public long Size
        {
            set { size = value; }
            get { return size; }
        }

        public DateTime Date
        {
            set { date = value; }
            get { return date; }
        }

        public FTPFileType Type
        {
            set { type = value; }
            get { return type; }
        }

        public FTPFilePermission Permission
        {
            set { permission = value; }
            get { return permission; }
        }

        public string OwnerID
        {
            set { ownerID = value; }
            get { return ownerID; }
        }

        public string OwnerGroup
        {
            set { ownerGroup = value; }
            get { return ownerGroup; }
        }
    }
}
