// Stand-in for the MediaHub movie-notes web service (media.videocatalog.example), which cannot be
// had. It serves on 127.0.0.1, over plain HTTP, the requests that the app's MediaHubRequestUtility
// makes, and answers in the XML and namespace that MediaHubDataProvider reads, from mediahub.xml
// beside the program. Likes and votes change its data, in memory. See the README.
//
//   MediaHub.exe [port [seconds]]    (mono MediaHub.exe on Linux) port 8790 unless given, 0 for any
//                                    free one; it stops after the seconds given. It prints its address
//                                    first, then one line per request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

/// <summary>
/// The service's state: the data file's discs, contents, people and keywords, the sessions given
/// out and each session user's likes and votes.
/// </summary>
internal static class MediaHub
{
    /// <summary>
    /// The key the app is built with; the session token hashes the seed key with it.
    /// </summary>
    private const string SecurityKey = "<SECURITY_KEY_PLACEHOLDER>";

    private const string HubPath = "/openapi/service/mediahub/";

    private static readonly XNamespace Ns = "http://openapi.quavilor.com/api/1.0";
    private static readonly object Sync = new object();

    /// <summary>
    /// Session token to user id.
    /// </summary>
    private static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();

    /// <summary>
    /// "user|id" to the timestamp of the user's like, and to the score of the user's vote.
    /// </summary>
    private static readonly Dictionary<string, string> Likes = new Dictionary<string, string>();
    private static readonly Dictionary<string, int> Votes = new Dictionary<string, int>();

    private static XElement data;
    private static string baseUrl;
    private static Timer lifetime;

    private static void Main(string[] args)
    {
        data = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mediahub.xml"));
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8790);
        listener.Start();
        baseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        Console.WriteLine(baseUrl);
        if (args.Length > 1)
        {
            // Stopping the listener ends the loop below, and the program with it.
            lifetime = new Timer(state => listener.Stop(), null, int.Parse(args[1]) * 1000, Timeout.Infinite);
        }

        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(state => Serve(client));
            }
        }
        catch (SocketException)
        {
        }
    }

    /// <summary>
    /// One request on one connection: the request line, the headers, a body of Content-Length
    /// bytes (after a 100 Continue when asked for), then the answer, and the connection closes.
    /// </summary>
    private static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string[] lines = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
                string[] request = lines[0].Split(' ');
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string line in lines.Skip(1).Where(l => l.Contains(":")))
                {
                    headers[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
                }

                string body = string.Empty, value;
                if (headers.TryGetValue("Content-Length", out value) && int.Parse(value) > 0)
                {
                    if (headers.ContainsKey("Expect"))
                    {
                        Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    }

                    var bytes = new byte[int.Parse(value)];
                    for (int read = 0; read < bytes.Length; )
                    {
                        int n = stream.Read(bytes, read, bytes.Length - read);
                        if (n == 0)
                        {
                            throw new IOException("Body cut short");
                        }

                        read += n;
                    }

                    body = Encoding.UTF8.GetString(bytes);
                }

                int status = 200;
                XElement answer;
                try
                {
                    answer = Answer(request[0], request[1], headers, body);
                }
                catch (HttpException e)
                {
                    status = e.GetHttpCode();
                    answer = new XElement(Ns + "rsp", new XAttribute("stat", "fail"),
                        new XElement(Ns + "error", new XAttribute("code", status), new XAttribute("message", e.Message)));
                }

                Console.WriteLine("{0} {1}{2} -> {3}", request[0], request[1], body.Length > 0 ? " " + body : string.Empty, status);
                byte[] xml = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
                Write(stream, Encoding.ASCII.GetBytes(string.Format(
                    "HTTP/1.1 {0} {1}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    status, status == 200 ? "OK" : "Error", xml.Length)));
                Write(stream, xml);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("connection dropped: " + e.Message);
        }
    }

    private static string ReadHead(Stream stream)
    {
        var head = new StringBuilder();
        while (head.Length < 4 || head.ToString(head.Length - 4, 4) != "\r\n\r\n")
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                throw new IOException("Request cut short");
            }

            head.Append((char)b);
        }

        return head.ToString(0, head.Length - 4);
    }

    private static void Write(Stream stream, byte[] bytes)
    {
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// The answer to one request. The query and a PUT body are form-encoded UTF-8, the body with
    /// the form's Content-Type; every request but the authentication carries the AppKey and the
    /// MHToken of a session given out.
    /// </summary>
    private static XElement Answer(string method, string target, IDictionary<string, string> headers, string body)
    {
        int mark = target.IndexOf('?');
        string path = mark < 0 ? target : target.Substring(0, mark);
        NameValueCollection query = HttpUtility.ParseQueryString(mark < 0 ? string.Empty : target.Substring(mark + 1), Encoding.UTF8);
        if (method == "PUT")
        {
            string type;
            if (!headers.TryGetValue("Content-Type", out type) || !type.StartsWith("application/x-www-form-urlencoded"))
            {
                throw new HttpException(415, "A PUT body must be a form");
            }

            query = HttpUtility.ParseQueryString(body, Encoding.UTF8);
        }

        lock (Sync)
        {
            if (method == "GET" && path == "/openapi/service/allsearch/auth/seedkey")
            {
                return Authenticate(headers);
            }

            if (!path.StartsWith(HubPath))
            {
                throw new HttpException(404, "No such service");
            }

            string token, user;
            if (!headers.ContainsKey("AppKey") || !headers.TryGetValue("MHToken", out token) || !Sessions.TryGetValue(token, out user))
            {
                throw new HttpException(401, "No valid session token");
            }

            // browse/{kind}/{id}[/{part}]: the id is the third part of the path.
            string[] parts = path.Substring(HubPath.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
            string id = parts.Length > 2 ? parts[2] : query["TTID"] ?? query["NMID"];
            string route = parts.Length > 2 ? string.Join("/", parts[0], parts[1], "{id}") + (parts.Length > 3 ? "/" + parts[3] : string.Empty) : string.Join("/", parts);
            switch (method + " " + route)
            {
                case "GET browse/disc/{id}":
                    XElement disc = Find("disc", id);
                    return Rsp(E("disc", new XAttribute("id", id), Brief(Find("content", (string)disc.Attribute("content")), query)));
                case "GET browse/content/{id}":
                    return Rsp(Content(Find("content", id), query));
                case "GET browse/content/{id}/directors":
                    return Rsp(E("directors", Find("content", id).Elements("director").Select(d => Person(d, query))));
                case "GET browse/content/{id}/castings":
                    return Rsp(E("castings", Page(Find("content", id).Elements("cast"), query).Select(c => Person(c, query))));
                case "GET browse/content/{id}/photos":
                case "GET browse/person/{id}/photos":
                    return Rsp(Photos(Find(parts[1], id), query));
                case "GET browse/person/{id}":
                    return Rsp(Person(Find("person", id), query));
                case "GET browse/person/{id}/filmography":
                    return Rsp(E("filmography", Page(Filmography(Find("person", id)), query).Select(c => Credit(c, id, query))));
                case "GET user/like":
                    return Rsp(E("like", new XAttribute("id", id), Stamp(Likes, user, id)));
                case "PUT user/like":
                    return Rsp(E("like", new XAttribute("id", id), E("likecount", Like(user, Find(query["TTID"] != null ? "content" : "person", id), query["timestamp"]))));
                case "PUT user/vote":
                    return Rsp(E("vote", new XAttribute("id", id), E("rating", Vote(user, Find("content", id), query["score"]))));
                case "GET suggest/topsearch":
                    return Rsp(E("keywords", Page(data.Elements("keyword"), query).Select(k => E("keyword", k.Value))));
                case "GET search":
                    return Rsp(E("results", Search(query)));
                default:
                    throw new HttpException(404, "No such method: " + method + " " + route);
            }
        }
    }

    /// <summary>
    /// A new session for the device that the headers name; its token is the session id, the user
    /// id and the SHA-1 of "seed+key" in lowercase hex, joined by "+".
    /// </summary>
    private static XElement Authenticate(IDictionary<string, string> headers)
    {
        if (new[] { "AppKey", "DUID", "ModelID", "CountryCode" }.Any(h => !headers.ContainsKey(h)))
        {
            throw new HttpException(401, "AppKey, DUID, ModelID and CountryCode are needed");
        }

        string number = (Sessions.Count + 1).ToString("D4");
        string session = "S" + number, user = "U" + number, seed = Guid.NewGuid().ToString("N");
        byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(seed + "+" + SecurityKey));
        Sessions[session + "+" + user + "+" + string.Concat(hash.Select(b => b.ToString("x2")))] = user;
        return Rsp(E("session", new XAttribute("id", session), E("user", new XAttribute("id", user)), E("seedkey", seed),
            E("expired", DateTime.Now.AddDays(1).ToString("s", CultureInfo.InvariantCulture))));
    }

    private static XElement Find(string kind, string id)
    {
        XElement found = data.Elements(kind).FirstOrDefault(e => (string)e.Attribute("id") == id);
        if (found == null)
        {
            throw new HttpException(404, "No " + kind + " " + id);
        }

        return found;
    }

    private static IEnumerable<XElement> Page(IEnumerable<XElement> items, NameValueCollection query)
    {
        return items.Skip(int.Parse(query["start"] ?? "0")).Take(int.Parse(query["num"] ?? "10"));
    }

    private static XElement Rsp(object content)
    {
        return new XElement(Ns + "rsp", new XAttribute("stat", "ok"), content);
    }

    private static XElement E(string name, params object[] content)
    {
        return new XElement(Ns + name, content);
    }

    /// <summary>
    /// An image of the size asked for; the images themselves are not served.
    /// </summary>
    private static XElement Image(string wrapper, string name, NameValueCollection query)
    {
        string size = query["imagesize"] ?? "9";
        return E(wrapper, E("image", new XAttribute("size", size), new XAttribute("url", baseUrl + "/image/" + name + "-" + size + ".jpg")));
    }

    private static XElement Brief(XElement content, NameValueCollection query)
    {
        string id = (string)content.Attribute("id");
        return E("content", new XAttribute("id", id), new XAttribute("type", (string)content.Attribute("type")),
            E("title", (string)content.Attribute("title")), E("year", (string)content.Attribute("year")), Image("poster", id, query));
    }

    private static XElement Content(XElement content, NameValueCollection query)
    {
        XElement result = Brief(content, query);
        result.Add(
            E("summary", (string)content.Element("summary")),
            E("origin", (string)content.Attribute("origin")),
            E("runtime", (string)content.Attribute("runtime")),
            E("rating", (string)content.Attribute("rating")),
            E("votecount", (string)content.Attribute("votes")),
            E("likecount", (string)content.Attribute("likes")),
            E("genres", ((string)content.Attribute("genres")).Split(',').Select(g => E("genre", g))),
            Staff(content));
        return result;
    }

    private static IEnumerable<XElement> Staff(XElement content)
    {
        yield return E("directors", content.Elements("director").Select(d => E("director", new XAttribute("id", (string)d.Attribute("person")), E("name", Name(d)))));
        yield return E("castings", content.Elements("cast").Select(c => E("casting", new XAttribute("id", (string)c.Attribute("person")), E("name", Name(c)))));
    }

    private static string Name(XElement credit)
    {
        return (string)Find("person", (string)credit.Attribute("person")).Attribute("name");
    }

    /// <summary>
    /// A person in full, or as a director or cast entry of a content (with the role played).
    /// </summary>
    private static XElement Person(XElement entry, NameValueCollection query)
    {
        XElement person = entry.Name == "person" ? entry : Find("person", (string)entry.Attribute("person"));
        string id = (string)person.Attribute("id");
        var result = E("person", new XAttribute("id", id), E("name", (string)person.Attribute("name")), Image("face", id, query));
        if (entry.Name == "cast")
        {
            result.Add(E("role", (string)entry.Attribute("role")));
        }
        else if (entry.Name == "person")
        {
            result.Add(E("biography", (string)person.Element("biography")), E("birthdate", (string)person.Attribute("birthdate")),
                E("likecount", (string)person.Attribute("likes")));
        }

        return result;
    }

    private static XElement Photos(XElement owner, NameValueCollection query)
    {
        string id = (string)owner.Attribute("id");
        IEnumerable<XElement> photos = Enumerable.Range(1, (int)owner.Attribute("photos"))
            .Select(n => E("photo", new XAttribute("id", id + "-" + n), Image("photo", id + "-" + n, query).Element(Ns + "image")));
        return E("photos", new XAttribute("total", (int)owner.Attribute("photos")), Page(photos, query));
    }

    private static IEnumerable<XElement> Filmography(XElement person)
    {
        string id = (string)person.Attribute("id");
        return data.Elements("content").Where(c => c.Elements().Any(e => (string)e.Attribute("person") == id));
    }

    /// <summary>
    /// A content of a person's filmography with the person's credits in it: Director, or Actor
    /// with the role played.
    /// </summary>
    private static XElement Credit(XElement content, string personId, NameValueCollection query)
    {
        XElement result = Brief(content, query);
        result.Add(
            Staff(content),
            E("credits", content.Elements().Where(e => (string)e.Attribute("person") == personId).Select(e => e.Name == "director"
                ? E("credit", new XAttribute("type", "Director"))
                : E("credit", new XAttribute("type", "Actor"), (string)e.Attribute("role")))));
        return result;
    }

    private static XElement Stamp(Dictionary<string, string> marks, string user, string id)
    {
        string time;
        return marks.TryGetValue(user + "|" + id, out time) ? E("timestamp", time) : null;
    }

    /// <summary>
    /// A user's first like of a content or person adds one to its like count.
    /// </summary>
    private static int Like(string user, XElement liked, string timestamp)
    {
        string key = user + "|" + (string)liked.Attribute("id");
        if (!Likes.ContainsKey(key))
        {
            liked.SetAttributeValue("likes", (int)liked.Attribute("likes") + 1);
        }

        Likes[key] = timestamp;
        return (int)liked.Attribute("likes");
    }

    /// <summary>
    /// A score of 1 to 5 joins the content's rating, the average of its votes; a user's second
    /// vote replaces the first.
    /// </summary>
    private static string Vote(string user, XElement content, string score)
    {
        int value;
        if (!int.TryParse(score, out value) || value < 1 || value > 5)
        {
            throw new HttpException(400, "The score must be 1 to 5");
        }

        string key = user + "|" + (string)content.Attribute("id");
        int earlier;
        int votes = (int)content.Attribute("votes");
        double total = (double)content.Attribute("rating") * votes + value;
        if (Votes.TryGetValue(key, out earlier))
        {
            total -= earlier;
        }
        else
        {
            votes++;
        }

        Votes[key] = value;
        content.SetAttributeValue("votes", votes);
        content.SetAttributeValue("rating", (total / votes).ToString("0.##", CultureInfo.InvariantCulture));
        return (string)content.Attribute("rating");
    }

    /// <summary>
    /// Contents of the type asked for (movie or tv) by title, or people by name, whose words one
    /// begins with the keyword (its "*" at the end aside).
    /// </summary>
    private static IEnumerable<XElement> Search(NameValueCollection query)
    {
        string keyword = query["q"] ?? string.Empty, type = query["type"];
        Func<string, bool> matches = text => (" " + text).IndexOf(" " + keyword.TrimEnd('*'), StringComparison.OrdinalIgnoreCase) >= 0;
        if (type == "person")
        {
            return Page(data.Elements("person").Where(p => matches((string)p.Attribute("name"))), query)
                .Select(p => E("person", new XAttribute("id", (string)p.Attribute("id")), E("name", (string)p.Attribute("name")), Image("face", (string)p.Attribute("id"), query)));
        }

        return Page(data.Elements("content").Where(c => (string)c.Attribute("type") == type && matches((string)c.Attribute("title"))), query)
            .Select(c => Brief(c, query));
    }
}
