using System;
using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// What WMI listed at one time: the devices, installed programs, start-up programs and automatic services.
    /// </summary>
    public class ConfigurationSnapshotInfo
    {
        public DateTime Date { get; set; }
        public List<string> Hardware { get; set; } = new List<string>();
        public List<string> Software { get; set; } = new List<string>();
        public List<string> Startup { get; set; } = new List<string>();
        public List<string> Service { get; set; } = new List<string>();
    }
}
