namespace PELRORIO
{    
    #region BaseMessageEventArgs

    /// <summary>
    /// OUTPUT MESSAGE EVENT HANDLER DELEGATE.
    /// </summary>
    public delegate void OnMessageHandler(BaseMessageEventArgs fea);

    #endregion
        
    #region FTPTransferEventArgs

    /// <summary>
    /// TRANSFER EVENT HANDLER DELEGATE.
    /// </summary>
    public delegate void OnTransferHandler(FTPTransferEventArgs ftea);

    #endregion
        
}
