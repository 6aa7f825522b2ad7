namespace CyvaVan.Util
{
    /// <summary>A log message sent over the network; its ToString() is the shown text.</summary>
    public interface INetworkString
    {
    }
}
