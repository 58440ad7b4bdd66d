// Stand-in for the game's HTTP time and score services: a small loopback server on 127.0.0.1:11148 (GetTimeAndDate, SetScore).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

static class Program
{
    static readonly List<JsonElement> Scores = new List<JsonElement>();

    static async Task Main()
    {
        var listener = new TcpListener(IPAddress.Loopback, 11148);
        listener.Start();
        Console.WriteLine("Services listening on http://127.0.0.1:11148/Service/UserService/");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    }

    static async Task Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = await reader.ReadLineAsync();
                if (string.IsNullOrEmpty(requestLine)) return;
                string line;
                while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync())) { }
                var parts = requestLine.Split(' ');
                var (status, type, body) = parts.Length < 2 ? (400, "text/plain", "") : Answer(parts[1]);
                Console.WriteLine(requestLine + " -> " + status);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request") +
                    "\r\nContent-Type: " + type + "; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                await stream.WriteAsync(bytes);
            }
            catch (IOException) { }
        }
    }

    static (int, string, string) Answer(string target)
    {
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        var query = new Dictionary<string, string>();
        if (q >= 0)
            foreach (var pair in target.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) query[Uri.UnescapeDataString(pair.Substring(0, eq).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
        switch (path)
        {
            case "/Service/UserService/GetTimeAndDate":
                return (200, "text/xml", Xml(DateTime.UtcNow.ToString("MM/dd/yyyy h:mm:ss tt", CultureInfo.InvariantCulture)));
            case "/Service/UserService/SetScore":
                JsonElement entry;
                try
                {
                    entry = JsonDocument.Parse(query.TryGetValue("ht", out var ht) ? ht : "").RootElement.Clone();
                    if (entry.ValueKind != JsonValueKind.Object || !entry.TryGetProperty("score", out _)) throw new JsonException();
                }
                catch (JsonException) { return (400, "text/xml", Xml("")); }
                int count;
                lock (Scores) { Scores.Add(entry); count = Scores.Count; }
                return (200, "text/xml", Xml("OK " + count));
            default:
                return (404, "text/plain", "");
        }
    }

    static string Xml(string s)
    {
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(s) + "</string>";
    }
}
