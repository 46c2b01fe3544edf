/*
 * Runs the web site as a child process for the tests, waits until it answers over HTTP, and gives
 * tests helpers to drive it and to write to its SQLite database directly. The constructor keeps
 * asking for the home page until it gets a success status. Dispose sends kill and then waits for
 * the process to exit. Go, Form and Upload build and send requests. Sql runs sqlite3 on the
 * database file under Root.
 */
using System.Diagnostics;

namespace Anime.Tests
{
    // Starts the site with the start command on port 8090, and stops it by its process id.
    public class Site : IDisposable
    {
        /// <summary>
        /// Four levels above the build output folder, such as tests/bin/Debug/framework, is the
        /// folder that holds the start script and src.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        readonly Process process;

        public Site()
        {
            process = Process.Start(new ProcessStartInfo("bash", "start") { WorkingDirectory = Root, Environment = { ["PORT"] = "8090" } });
            // Tries up to 300 times with a one-second sleep after each failure, which is about
            // five minutes before the timeout.
            for (var i = 0; i < 300; i++, Thread.Sleep(1000))
            {
                // A refused connection comes out of .Result as an AggregateException and is
                // swallowed, so the loop keeps waiting.
                try { if (Browser().GetAsync("/").Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
            }
            throw new TimeoutException("the site did not start");
        }

        public void Dispose()
        {
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit();
        }

        public static HttpClient Browser() => new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8090") };

        public static void Sql(string sql, params string[] values)
        {
            var sqlite = new ProcessStartInfo("sqlite3") { ArgumentList = { Path.Combine(Root, "src/App_Data/Anime.db") } };
            // Each value binds @1, @2 and so on in order as a text literal in single quotes, so
            // "abc" gives .param set @1 "'abc'"; the SQL argument is added last so it runs after
            // the bindings.
            for (var i = 0; i < values.Length; i++) sqlite.ArgumentList.Add($".param set @{i + 1} \"'{values[i]}'\"");
            sqlite.ArgumentList.Add(sql);
            Process.Start(sqlite).WaitForExit();
        }

        public static async Task<(string Path, string Body)> Go(HttpClient browser, string url, HttpContent form = null)
        {
            var response = form == null ? await browser.GetAsync(url) : await browser.PostAsync(url, form);
            response.EnsureSuccessStatusCode();
            // The URI of the final request, taken after any redirects the client followed, lets
            // tests check where a redirect landed.
            return (response.RequestMessage.RequestUri.PathAndQuery, await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Fields must come as alternating name and value, which Chunk(2) pairs up.
        /// </summary>
        public static HttpContent Form(params string[] fields) => new FormUrlEncodedContent(fields.Chunk(2).Select(f => KeyValuePair.Create(f[0], f[1])));

        public static HttpContent Upload(string file, string fileName, params string[] fields)
        {
            var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1 }), file, fileName } };
            foreach (var f in fields.Chunk(2)) form.Add(new StringContent(f[1]), f[0]);
            return form;
        }
    }
}
