namespace ObjectFactory.HardWareNS
{
    /// <summary>
    /// Hardware details that a device interface can report; nothing reads them yet.
    /// </summary>
    public interface HardWareDetailsI
    {
    }
}
