namespace Entity
{
    /// <summary>
    /// The recovery media creator: where it lives and whether it has created media.
    /// </summary>
    public class RecoveryMediaInfo
    {
        public string RecoveryPath { get; set; }
        public bool MediaCreated { get; set; }
    }
}
