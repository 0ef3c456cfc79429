namespace Entity
{
    /// <summary>
    /// A shared folder or printer (Win32_Share).
    /// </summary>
    public class SharedObjectInfo
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Description { get; set; }
        public string Kind { get; set; }
    }
}
