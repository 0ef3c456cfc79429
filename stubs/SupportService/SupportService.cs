// Stand-in for the maker's support web service (warranty and product registration), a small
// HttpListener that serves records from a JSON file shaped
// { "<serial number>": { "warranty": { ... }, "registration": { ... } } }.
// GET /warranty?serial=S&machineType=T and GET /registration?serial=S answer the record of that
// serial number as JSON, or 404 when there is none. Run it for a run with
// dotnet stubs/out/Debug/net10.0/Stubs.dll http://127.0.0.1:8085/ stubs/support-records.json
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs
{
    public sealed class SupportService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JsonNode records;

        public SupportService(string prefix, string recordsFile)
        {
            records = JsonNode.Parse(File.ReadAllText(recordsFile));
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string serial = context.Request.QueryString["serial"] ?? string.Empty;
                JsonNode record = records[serial]?[context.Request.Url.AbsolutePath.Trim('/')];
                byte[] body = Encoding.UTF8.GetBytes(record == null ? "{}" : record.ToJsonString());
                context.Response.StatusCode = record == null ? 404 : 200;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (new SupportService(args[0], args[1]))
            {
                Console.WriteLine("Support service stand-in listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
