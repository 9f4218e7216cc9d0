/*
 * Tests for the local side: LocalFileController for listing, creating, renaming, deleting and
 * writing files, ListViewComparer for sorting list rows, ourConverter for dates and sizes, and
 * ourValidator for file names. Each file test builds a fresh temp folder, and paths use '/', apart
 * from the Windows-style path cases.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PELRORIO.Tests
{
    /// <summary>The local folder, sorting, the converters and the validator.</summary>
    public class LocalTests
    {
        static string LocalFolder(string name)
        {
            // The "pelrorio-local-" prefix keeps these folders apart from the temp folders of the
            // FTP tests.
            string dir = Path.Combine(Path.GetTempPath(), "pelrorio-local-" + name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ListOpenAndGoUpInLocalFolders()
        {
            string dir = LocalFolder("list");
            File.WriteAllText(dir + "/a.txt", "abc");
            Directory.CreateDirectory(dir + "/zsub");

            LocalFileCollection files = LocalFileController.GetFileList(dir);

            // Folders are expected before files: "zsub" comes first even though it sorts after
            // "a.txt" by name.
            Assert.Equal("zsub", files[0].Name);
            Assert.Equal(LocalFileType.Directory, files[0].FileType);
            Assert.Equal("a.txt", files[1].Name);
            Assert.Equal(3, files[1].Size);
            LocalFile[] copy = new LocalFile[2];
            files.CopyTo(copy, 0);
            Assert.Equal("a.txt", copy[1].Name);
            // ParentPath is the temp folder without its trailing slash.
            Assert.Equal(Path.GetTempPath().TrimEnd('/'), files.ParentPath);
            LocalFileCollection sub = LocalFileController.GetFileList(LocalFileController.MakeFullPath(dir, "zsub"));
            Assert.Empty(sub);
            Assert.Equal(dir, sub.ParentPath);
            // The root folder has no parent, so ParentPath is null.
            Assert.Null(LocalFileController.GetFileList("/").ParentPath);
        }

        [Fact]
        public void NewFolderRenameAndDeleteLocally()
        {
            string dir = LocalFolder("edit");
            File.WriteAllText(dir + "/a.txt", "a");
            string folder = LocalFileController.MakeFullPath(dir, "new");

            Assert.True(LocalFileController.CreateDirectory(folder));
            // Creating a folder that already exists reports false.
            Assert.False(LocalFileController.CreateDirectory(folder));
            LocalFileController.MovePath(LocalFileController.MakeFullPath(dir, "a.txt"), LocalFileController.MakeFullPath(dir, "b.txt"));
            Assert.True(File.Exists(dir + "/b.txt"));

            LocalFileCollection files = LocalFileController.GetFileList(dir);
            // Folders list first, so files[0] is "new" and files[1] is b.txt. Both deletes must
            // succeed and leave the folder empty.
            Assert.True(LocalFileController.DeletePath(dir, files[0]));
            Assert.True(LocalFileController.DeletePath(dir, files[1]));
            Assert.Empty(Directory.GetFileSystemEntries(dir));
            // Deleting an entry that is already gone reports false.
            Assert.False(LocalFileController.DeletePath(dir, files[0]));
        }

        [Fact]
        public void WriteStringToFileSavesTheLog()
        {
            string path = LocalFolder("log") + "/log.txt";
            // The old text is longer than the log, so the exact-match check also proves the file
            // is cut to the new length.
            File.WriteAllText(path, "an older and longer text");

            LocalFileController.WriteStringToFile(path, ">> NOOP\r\n200 NOOP ok.");

            Assert.Equal(">> NOOP\r\n200 NOOP ok.", File.ReadAllText(path));
        }

        /// <summary>
        /// The row has name, size and date sub-items. Image 0 marks the folder row and 1 marks
        /// files in these tests.
        /// </summary>
        static ListViewItem Row(int image, string name, string size, string date)
        {
            ListViewItem item = new ListViewItem(new string[] { name, size, date });
            item.ImageIndex = image;
            return item;
        }

        [Fact]
        public void ListViewComparerKeepsFoldersFirstAndSortsByType()
        {
            ListViewItem folder = Row(0, "z", "", "2024-01-01 00:00");
            ListViewItem small = Row(1, "b", "9KB", "2024-03-01 10:00");
            ListViewItem big = Row(1, "a", "1,024KB", "2023-12-31 23:59");

            // "z" still sorts before "a" because the folder row comes first.
            Assert.True(new ListViewComparer(0, ListViewSortType.StringType).Compare(folder, big) < 0);
            Assert.True(new ListViewComparer(0, ListViewSortType.StringType).Compare(big, small) < 0);
            // Sizes compare by number, so "9KB" comes before "1,024KB" even though the strings
            // compare the other way.
            Assert.True(new ListViewComparer(1, ListViewSortType.FileSizeType).Compare(small, big) < 0);
            Assert.True(new ListViewComparer(2, ListViewSortType.DateTimeType).Compare(big, small) < 0);
            // Column 3 is past the last sub-item, and the test expects such rows to compare as
            // equal.
            Assert.True(new ListViewComparer(3, ListViewSortType.StringType).Compare(big, small) == 0);
        }

        [Fact]
        public void ConvertersReadAndWriteDatesAndSizes()
        {
            Assert.Equal(3, ourConverter.MonthStringToInt("MARCH"));
            Assert.Equal(7, ourConverter.MonthStringToInt("07"));
            Assert.Equal(0, ourConverter.MonthStringToInt("xyz"));

            Assert.Equal(new DateTime(2024, 1, 17), ourConverter.StringToDateTime("2024-01-17"));
            // Hour 24 is read as hour 0 of the same day.
            Assert.Equal(new DateTime(2024, 1, 17, 0, 5, 0), ourConverter.StringToDateTime("2024-01-17 24:05"));
            Assert.Equal(new DateTime(2024, 1, 17, 9, 5, 7), ourConverter.StringToDateTime("2024-01-17 AM 09:05:07"));

            DateTime date = new DateTime(2024, 1, 17, 9, 5, 7);
            Assert.Equal("To_Date('2024-01-17 09:05:07', 'YYYY-MM-DD HH24:MI:SS')", ourConverter.StringToOracleDateString(date, 1));
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Format 0 is checked under en-US, and the finally block restores the culture so later
            // tests are not affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                Assert.Equal("To_Date('2024-01-17', 'YYYY-MM-DD')", ourConverter.StringToOracleDateString(date, 0));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // The string overload doubles a single quote inside the literal.
            Assert.Equal("To_Date('x''y', 'YYYY-MM-DD')", ourConverter.StringToOracleDateString("x'y", 0));
            Assert.Equal("", ourConverter.StringToOracleDateString("2024-01-17", 2));

            // The comma is removed and the unit is not multiplied, so "1,234KB" reads as 1234.
            Assert.Equal(1234, ourConverter.StringByteToLongByte("1,234KB"));
            Assert.Equal(0, ourConverter.StringByteToLongByte(""));
            Assert.Equal("0KB", ourConverter.LongByteToStringByte(0, true));
            // The expected values round up: 500 / 1024 ≈ 0.49 gives 1KB, and 5,000,000 / 1024 ≈
            // 4,882.8 gives 4,883KB. With false, the bytes are printed as they are.
            Assert.Equal("1KB", ourConverter.LongByteToStringByte(500, true));
            Assert.Equal("500B", ourConverter.LongByteToStringByte(500, false));
            Assert.Equal("4,883KB", ourConverter.LongByteToStringByte(5000000, true));
            Assert.Equal("1,001MB", ourConverter.LongByteToStringByte(1001L * 1024 * 1024, true));
        }

        [Fact]
        public void ValidatorAndWindowsStylePaths()
        {
            Assert.True(ourValidator.IsValidFilename('a'));
            Assert.False(ourValidator.IsValidFilename('*'));
            Assert.True(ourValidator.IsValidFilename("new folder.txt"));
            Assert.False(ourValidator.IsValidFilename(""));
            // The cast picks the string overload, and null must be rejected.
            Assert.False(ourValidator.IsValidFilename((string)null));
            Assert.False(ourValidator.IsValidFilename("a:b"));

            // The parent of a child of a drive root keeps its trailing backslash, and MakeFullPath
            // does not add a second one.
            Assert.Equal("C:\\", LocalFileController.GetParentPath("C:\\dir"));
            Assert.Equal("C:\\a", LocalFileController.GetParentPath("C:\\a\\b"));
            Assert.Equal("C:\\x", LocalFileController.MakeFullPath("C:\\", "x"));
            Assert.Equal("C:\\a\\x", LocalFileController.MakeFullPath("C:\\a", "x"));
        }
    }
}
