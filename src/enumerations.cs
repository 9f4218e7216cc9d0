namespace PELRORIO
{
    #region FTPTransferResult

    /// <summary>
    /// RETURN TYPE FOR THE COMMON FILE LIST TRANSFER FUNCTION.
    /// </summary>
    public enum FTPTransferResult
    {
        /// <summary>
        /// Default value of the enum, so an uninitialized result reads as Nothing rather than
        /// Success.
        /// </summary>
        Nothing,
        Success,
        Abort,
    }

    #endregion

    #region FTPFileType

    /// <summary>
    /// FILE TYPE 
    /// </summary>
    public enum FTPFileType
    {
        /// <summary>
        /// Explicit numbers; persisted or compared values depend on them, so do not renumber.
        /// </summary>
        Directory = 0,
        File = 1,
        Block = 2,
        Character = 3,
        Door = 4,
        SimbolicLink = 5,
        NamedPipe = 6,
    }

    #endregion

    #region FTPFileOSType
    /// <summary>
    /// OS TYPE
    /// </summary>
    public enum FTPFileOSType
    {
        /// <summary>
        /// Explicit values are not contiguous; keep them as they are when adding systems.
        /// </summary>
        NT = 4,
        UNIX = 9,
    }

    #endregion
        
    #region  FTPFilePermissionType

    /// <summary>
    /// FILE PERMISSION 
    /// </summary>
    public enum FTPFilePermissionType
    {
        /// <summary>
        /// Permission values are bit flags meant to be combined with bitwise OR and tested with
        /// AND. Each class (user, group, other) keeps its own hex digit.
        /// </summary>
        UserRead = 0x0100,
        UserWrite = 0x0200,
        UserExcute = 0x0400,
        GroupRead = 0x0010,
        GroupWrite = 0x0020,
        GroupExcute = 0x0040,
        OtherRead = 0x0001,
        OtherWrite = 0x0002,
        OtherExcute = 0x0004,
    }

    #endregion
        
    #region LocalFileType

    /// <summary>
    /// LIST FILE TYPE
    /// </summary>
    public enum LocalFileType
    {
        Directory = 0,
        File = 1,
    }

    #endregion

    #region ListViewSortType

    /// <summary>
    /// LIST VIEW SORT TYPE
    /// </summary>
    public enum ListViewSortType
    {
        StringType = 0,
        FileSizeType = 1,
        DateTimeType = 2,
    }

    #endregion

}
