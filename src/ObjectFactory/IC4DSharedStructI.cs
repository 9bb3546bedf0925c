namespace ObjectFactory
{
    /// <summary>
    /// The public face of a detector entry, shared between C4D and RalvivoEvents.
    /// </summary>
    public interface IC4DSharedStructI
    {
        string Id();
        string Name();
        string ComPort();
    }
}
