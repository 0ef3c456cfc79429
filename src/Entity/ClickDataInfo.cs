using System;

namespace Entity
{
    /// <summary>
    /// A click of the user on the front end.
    /// </summary>
    public class ClickDataInfo
    {
        public string Screen { get; set; }
        public string Control { get; set; }
        public DateTime Date { get; set; }
    }
}
