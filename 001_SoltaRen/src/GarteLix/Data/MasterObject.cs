namespace GarteLix.Data
{
    /// <summary>
    /// Base of the master-data entities; Primarykey is the id of the SQLite row behind it.
    /// </summary>
    public abstract class MasterObject
    {
        public long Primarykey { get; set; }
    }
}
