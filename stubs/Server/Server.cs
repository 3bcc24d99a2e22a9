// Stand-in for the maker's web servers (activation/licence, account deletion, update check,
// statistics upload, videos), which cannot be reached here. The engine stand-in redirects the
// code's fixed hosts to this one local server, keeping path and query.
// Usage: Server <port> <version> <videoFolder> <uploadFolder>
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class Server
{
    static void Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.WriteLine("usage: Server <port> <version> <videoFolder> <uploadFolder>");
            return;
        }
        Start(int.Parse(args[0]), args[1], args[2], args[3]);
        Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/ (version " + args[1] + ", videos from " +
            Path.GetFullPath(args[2]) + ", uploads to " + Path.GetFullPath(args[3]) + ")");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string version, string videoFolder, string uploadFolder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        var thread = new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // listener stopped
                try { Handle(ctx, version, videoFolder, uploadFolder); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); try { ctx.Response.Abort(); } catch { } }
            }
        });
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static void Handle(HttpListenerContext ctx, string version, string videoFolder, string uploadFolder)
    {
        var req = ctx.Request;
        string raw = req.RawUrl;
        int q = raw.IndexOf('?');
        string path = q < 0 ? raw : raw.Substring(0, q);
        Match m;

        if (req.HttpMethod == "POST" && path == "/reporting_YOUR_ENDPOINT_TOKEN")
        {
            byte[] body;
            using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            byte[] file = FilePart(body, req.ContentType);
            if (file == null) { Reply(ctx, 400, "no file part", null); return; }
            Directory.CreateDirectory(uploadFolder);
            File.WriteAllBytes(Path.Combine(uploadFolder, "user2.db"), file);
            Reply(ctx, 200, "ok", null);
        }
        else if (req.HttpMethod != "GET")
            Reply(ctx, 404, "not found", null);
        else if (path == "/public/register_email.php")
            // The activation server here refuses everything: no licence for the e-mail / wrong PIN.
            Reply(ctx, 200, req.QueryString["pin"] != null && !string.IsNullOrEmpty(req.QueryString["email"]) ? "status:4" : "status:3", null);
        else if (path == "/public/register_lic.php")
            Reply(ctx, 200, "status:3", null);
        else if (path.StartsWith("/send_sms/"))
            Reply(ctx, 200, "status:3", null);
        else if ((m = Regex.Match(path, "^/delete_account/([^/]*)/([^/]*)$")).Success)
        {
            string email = WebUtility.UrlDecode(m.Groups[1].Value);
            string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(email + "YOUR_DELETE_ACCOUNT_SALT"))).ToLowerInvariant();
            Reply(ctx, 200, m.Groups[2].Value == expected ? "rc:1" : "rc:0", null);
        }
        else if ((m = Regex.Match(path, @"^/latest/(\d+)\.txt$")).Success)
        {
            int asked = int.Parse(m.Groups[1].Value);
            int current = int.Parse(Regex.Replace(version, @"\D", ""));
            Reply(ctx, 200, asked < current ? "upgrade" : "latest", null);
        }
        else
        {
            string file = Path.Combine(videoFolder, WebUtility.UrlDecode(path).TrimStart('/'));
            if (File.Exists(file)) Reply(ctx, 200, null, File.ReadAllBytes(file));
            else Reply(ctx, 404, "not found", null);
        }
    }

    // Bytes of the multipart part whose headers have name="file", or null.
    static byte[] FilePart(byte[] body, string contentType)
    {
        if (contentType == null) return null;
        Match b = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
        if (!b.Success) return null;
        byte[] delim = Encoding.ASCII.GetBytes("--" + b.Groups[1].Value);
        byte[] crlf2 = Encoding.ASCII.GetBytes("\r\n\r\n");
        int pos = IndexOf(body, delim, 0);
        while (pos >= 0)
        {
            int headStart = pos + delim.Length;
            int headEnd = IndexOf(body, crlf2, headStart);
            if (headEnd < 0) return null;
            int next = IndexOf(body, delim, headEnd + 4);
            if (next < 0) return null;
            string headers = Encoding.UTF8.GetString(body, headStart, headEnd - headStart);
            if (Regex.IsMatch(headers, "[;\\s]name=\"?file\"?(;|\\s|$)", RegexOptions.IgnoreCase))
            {
                int start = headEnd + 4, end = next - 2; // minus the CRLF before the boundary
                if (end < start) return null;
                byte[] part = new byte[end - start];
                Array.Copy(body, start, part, 0, part.Length);
                return part;
            }
            pos = next;
        }
        return null;
    }

    static int IndexOf(byte[] hay, byte[] needle, int from)
    {
        for (int i = from; i <= hay.Length - needle.Length; i++)
        {
            int j = 0;
            while (j < needle.Length && hay[i + j] == needle[j]) j++;
            if (j == needle.Length) return i;
        }
        return -1;
    }

    static void Reply(HttpListenerContext ctx, int status, string text, byte[] bytes)
    {
        var res = ctx.Response;
        res.StatusCode = status;
        if (text != null) { res.ContentType = "text/plain; charset=utf-8"; bytes = Encoding.UTF8.GetBytes(text); }
        else res.ContentType = "application/octet-stream";
        res.ContentLength64 = bytes.Length;
        res.OutputStream.Write(bytes, 0, bytes.Length);
        res.Close();
        Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " " + status +
            (text != null ? " " + text : " (" + bytes.Length + " bytes)"));
    }
}
