using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Entity;
using Newtonsoft.Json;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// Asks the maker's support web service (SupportServiceUrl in Settings.xml) about this machine,
    /// by its serial number (Win32_BIOS) and machine type (the first four characters of
    /// Win32_ComputerSystem.Model), and keeps the answer in a cache file in app data.
    /// </summary>
    internal static class SupportService
    {
        public static T Cached<T>(string cacheFile, bool refresh, string resource, Func<T> notFound)
        {
            string file = Util.AppDataFile(cacheFile);
            if (!refresh && File.Exists(file))
                return Util.ReadXml<T>(file);

            InitialValuesInfo machine = new InitialValuesData().Read();
            string url = new SettingsData().Read().SupportServiceUrl + resource
                + "?serial=" + Uri.EscapeDataString(machine.SerialNumber) + "&machineType=" + Uri.EscapeDataString(new string(machine.Model.Take(4).ToArray()));
            using (var client = new HttpClient())
            using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
            {
                T info = response.StatusCode == HttpStatusCode.NotFound
                    ? notFound()
                    : JsonConvert.DeserializeObject<T>(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().GetAwaiter().GetResult());
                Util.WriteXml(file, info);
                return info;
            }
        }
    }
}
