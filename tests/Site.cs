/*
 * Starts one copy of the site that every test in the "site" collection shares, and hands tests
 * HTTP clients to drive it. The constructor copies start.sh, src and stubs into a new temporary
 * folder, runs start.sh on a free loopback port and polls until Handle.aspx answers. Dispose kills
 * the process tree and deletes the folder. Sql reads and writes the copy's SQLite database
 * directly, and NewUser uses it to insert users that a Browser then signs in by cookie.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>The site, started by start.sh from a temporary copy of the checkout with a fresh database on a free port.</summary>
public sealed class Site : IDisposable
{
    /// <summary>
    /// The GUID gives each fixture its own folder, so separate runs never share files or a
    /// database.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "clipper-" + Guid.NewGuid().ToString("N"));
    readonly Process process;
    public readonly string BaseUrl;
    /// <summary>
    /// Counter behind NewUser's names, changed only through Interlocked so concurrent calls still
    /// get distinct names.
    /// </summary>
    int users;

    public Site()
    {
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "start.sh"))) repo = Path.GetDirectoryName(repo);
        Directory.CreateDirectory(root);
        File.Copy(Path.Combine(repo, "start.sh"), Path.Combine(root, "start.sh"));
        Copy(Path.Combine(repo, "src"), Path.Combine(root, "src"));
        Copy(Path.Combine(repo, "stubs"), Path.Combine(root, "stubs"));
        // Port 0 makes the OS choose a free port. The listener is stopped again so start.sh can
        // bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUrl = "http://127.0.0.1:" + port;
        process = Process.Start(new ProcessStartInfo("bash", "start.sh " + port) { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true });
        // The empty handlers and asynchronous reads keep draining the child's output pipes, so it
        // never blocks on a full buffer.
        process.OutputDataReceived += (s, e) => { };
        process.ErrorDataReceived += (s, e) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        var http = new HttpClient();
        // Polls every 500 ms for up to three minutes, and gives up early if start.sh exits.
        for (var until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500))
        {
            if (process.HasExited || DateTime.Now > until) throw new Exception("the site did not start");
            // A refused connection surfaces as an AggregateException from Result and is swallowed.
            // Both that and a non-success status keep the loop polling.
            try { if (http.GetAsync(BaseUrl + "/User/UserZone/Cut/Handle.aspx").Result.IsSuccessStatusCode) break; } catch (AggregateException) { }
        }
    }

    static void Copy(string from, string to)
    {
        // Skips bin and obj at every depth and skips .db files, so the copy starts without the
        // checkout's build output or database.
        foreach (string dir in Directory.GetDirectories(from))
            if (!new[] { "bin", "obj" }.Contains(Path.GetFileName(dir))) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from))
            if (!file.EndsWith(".db")) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
    }

    /// <summary>Runs SQL on the site's database with sqlite3 and returns what it prints.</summary>
    public string Sql(string sql)
    {
        // Passes the SQL as a single argument, so no shell quoting is involved.
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(root, "src/Web/App_Data/cut.db"), sql }) { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // Trimming drops sqlite3's trailing newline, which lets NewUser pass the output straight
        // to int.Parse.
        return output.Trim();
    }

    public Browser Visitor() => new Browser(BaseUrl, null, null);

    /// <summary>A user of its own, signed in as the stand-in sign-in page does.</summary>
    public Browser NewUser()
    {
        // The third call, for example, creates "user3" with password "pw".
        string name = "user" + Interlocked.Increment(ref users);
        Sql($"insert into ZL_User (UserName, UserPwd) values ('{name}', 'pw')");
        return new Browser(BaseUrl, name, "pw") { Uid = int.Parse(Sql($"select UserID from ZL_User where UserName='{name}'")) };
    }

    public void Dispose()
    {
        // Kill(true) ends the whole tree, including the server that bash started, not only bash
        // itself.
        process.Kill(true);
        process.WaitForExit();
        Directory.Delete(root, true);
    }
}

/// <summary>A browser: its own cookies, no automatic redirects, and Web Forms postbacks.</summary>
public sealed class Browser
{
    readonly HttpClient http;
    public readonly string Name;
    public int Uid;

    public Browser(string baseUrl, string name, string password)
    {
        Name = name;
        var cookies = new CookieContainer();
        if (name != null) cookies.Add(new Uri(baseUrl), new Cookie("UserState", "LoginName=" + name + "&Password=" + password, "/"));
        // Redirects are not followed, so tests can read the Location header.
        http = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(baseUrl) };
    }

    /// <summary>Opens Home and answers the id of the first tab it lists.</summary>
    public string FirstTab() => Regex.Match(Get("/User/UserZone/Cut/Home.aspx"), "Home.aspx\\?menuid=(\\d+)\"").Groups[1].Value;

    public HttpResponseMessage Response(string path) => http.GetAsync(path).Result;

    public string Get(string path)
    {
        var response = Response(path);
        string body = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, path + ": " + (int)response.StatusCode + " " + body);
        return body;
    }

    /// <summary>Posts the page's form back as a browser would: its inputs and selects, changed by <paramref name="fields"/> (null removes one).</summary>
    public string PostBack(string path, string page, params (string name, string value)[] fields)
    {
        var form = new Dictionary<string, string>();
        // Reads only double-quoted attributes. A missing type counts as text, and a checked
        // checkbox without a value sends "on". Other input types, such as submit buttons, are left
        // out, and a button's name can be added through fields.
        foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
        {
            var a = Regex.Matches(input.Value, "(\\w+)=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            string type = a.GetValueOrDefault("type", "text");
            if (a.ContainsKey("name") && (type == "hidden" || type == "text" || (type == "checkbox" && a.ContainsKey("checked"))))
                form[a["name"]] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
        }
        foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // Takes the option marked selected="selected"; if there is none, it takes the first
            // option that has a value.
            var selected = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!selected.Success) selected = Regex.Match(select.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
            if (selected.Success) form[select.Groups[1].Value] = selected.Groups[1].Value;
        }
        // Fields are applied last, so they override or remove anything read from the page.
        foreach (var (name, value) in fields)
            if (value == null) form.Remove(name); else form[name] = value;
        // The status is not checked, so an error or redirect body is returned as it is.
        var response = http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        return response.Content.ReadAsStringAsync().Result;
    }
}
