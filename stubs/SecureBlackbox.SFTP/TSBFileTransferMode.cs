// Stand-in for the outside library's shared types, as the SFTP tasks use them.
namespace SBTypes
{
    /// <summary>How a download treats what the target already holds: overwrite replaces it.</summary>
    public enum TSBFileTransferMode
    {
        ftmOverwrite
    }

    /// <summary>Progress of a transfer: its size and the bytes done; setting cancel asks to stop.</summary>
    public delegate void TSBProgressEvent(object Sender, long Total, long Current, ref bool Cancel);
}
