namespace ixroto.log
{
    /// <summary>
    /// A call that takes one value and returns a result, such as the message sender that
    /// IrcPingThread is given.
    /// </summary>
    public delegate TResult returnDelegate<TResult, T>(T arg);
}
