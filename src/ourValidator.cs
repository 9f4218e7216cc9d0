/*
 * Checks local file names against the nine characters Windows forbids in names, either one
 * character at a time or for a whole name; a null or empty name is also invalid.
 */
namespace PELRORIO
{
    public class ourValidator
    {
        private static char[] unvalidFileChar = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        public ourValidator() { }

        public static bool IsValidFilename(char ch)
        {
            foreach (char c in unvalidFileChar)
            {
                if (ch == c)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 가능한 파일 이름인지 체크합니다.
        /// </summary>
        /// <param name="filename">파일 이름</param>
        /// <returns>가능한 이름이면 true, 아니면 false를 리턴합니다.</returns>
        public static bool IsValidFilename(string filename)
        {
            if (filename == null)
                return false;
            if (filename == "")
                return false;

            // The name is rejected at its first forbidden character, so a/b fails on the slash.
            foreach (char ch in filename.ToCharArray())
            {
                foreach (char check in unvalidFileChar)
                {
                    if (ch == check)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
