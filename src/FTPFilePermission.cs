/*
 * Turns a nine-character permission string into combined flags and back. The constructor walks the
 * string against order and sets the flag at each position whose character is not '-'. ToString
 * writes letters[i] where the flag for order[i] is present and '-' elsewhere.
 */
namespace PELRORIO
{
    /// <summary>
    /// "rwxr-xr-x" 의 아홉 글자를 FTPFilePermissionType 플래그로 가집니다.
    /// Windows NT 의 항목은 플래그가 없습니다.
    /// </summary>
    public class FTPFilePermission
    {
        private static FTPFilePermissionType[] order = {
            FTPFilePermissionType.UserRead, FTPFilePermissionType.UserWrite, FTPFilePermissionType.UserExcute,
            FTPFilePermissionType.GroupRead, FTPFilePermissionType.GroupWrite, FTPFilePermissionType.GroupExcute,
            FTPFilePermissionType.OtherRead, FTPFilePermissionType.OtherWrite, FTPFilePermissionType.OtherExcute };
        private static string letters = "rwxrwxrwx";

        private FTPFilePermissionType permission;

        /// <summary>
        /// No flags are set, so ToString gives "---------".
        /// </summary>
        public FTPFilePermission()
        {

        }

        public FTPFilePermission(string permission)
        {
            // For "rwxr-xr-x" only positions 4 and 7 are '-', so GroupWrite and OtherWrite stay
            // unset; a shorter string leaves the later flags unset, extra characters are ignored,
            // and a letter such as 's' at position 2 still sets UserExcute, which ToString writes
            // back as 'x'.
            for (int i = 0; i < order.Length && i < permission.Length; i++)
            {
                if (permission[i] != '-') this.permission |= order[i];
            }
        }

        public override string ToString()
        {
            string ret = "";
            for (int i = 0; i < order.Length; i++)
            {
                ret += ((permission & order[i]) != 0) ? letters[i] : '-';
            }
            return ret;
        }
    }
}
