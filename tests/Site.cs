/*
 * Starts the application once for all tests in the "Site" collection and gives each test a Browser
 * that drives it over HTTP. Site runs start.sh with its own ports and a new data directory, polls
 * the logon page until it answers, and kills the process when the collection ends. Each Browser
 * keeps its own cookies and records the path and body of its last response. Its helpers read ids
 * and form fields out of that page and post forms back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Teldazo.Tests
{
    /// <summary>
    /// The site, started with the README's start command on its own ports and a fresh database.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Every request path is appended to this root, so Browser.Path values start with
        /// "/Manager/".
        /// </summary>
        public const string Root = "http://127.0.0.1:18080/Manager/";
        readonly Process process;

        public Site()
        {
            // The script path is four directory levels above the test output directory.
            var start = new ProcessStartInfo("bash", Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../../../start.sh")) { UseShellExecute = false };
            start.EnvironmentVariables["TELDAZO_PORT"] = "18080";
            start.EnvironmentVariables["TELDAZO_FASTCGI_PORT"] = "19000";
            // A new directory under the temp folder for each run gives the site a fresh database.
            start.EnvironmentVariables["TELDAZO_DATA"] = Path.Combine(Path.GetTempPath(), "teldazo-site-" + Guid.NewGuid().ToString("N"));
            process = Process.Start(start);
            // Get returns "" while the site refuses connections, so this waits up to 300
            // one-second polls for the logon form. It goes on without an error if the form never
            // appears.
            for (int i = 0; i < 300 && !new Browser().Get("Logon").Contains("Log on"); i++)
                Thread.Sleep(1000);
        }

        public void Dispose()
        {
            // Runs the system kill command on the started process's id and waits only for kill to
            // finish.
            Process.Start("kill", process.Id.ToString()).WaitForExit();
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> {}

    public class Browser
    {
        /// <summary>
        /// The handler shares this container, so cookies persist between requests, and tests can
        /// read them or add cookies to it.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Both are overwritten by every Get and Post and describe only the last response.
        /// </summary>
        public string Page, Path;
        readonly HttpClient client;

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
        }

        public static Browser LogOn(string username, string password)
        {
            var browser = new Browser();
            browser.Post("Logon", "Username=" + username, "Password=" + password);
            return browser;
        }

        public bool LoggedOn
        {
            get { return Page.Contains("/Manager/Logon/Logout"); }
        }

        public string Get(string path)
        {
            // A request that cannot connect surfaces from .Result as AggregateException. Get turns
            // it into an empty page and leaves Page and Path as they were, but Post lets it throw.
            try { return Read(client.GetAsync(Site.Root + path)); }
            catch (AggregateException) { return ""; }
        }

        public string Post(string path, params string[] fields)
        {
            // Each field must contain '=' and is split at the first one only, so "password=" posts
            // an empty value and a value may contain '='.
            var form = fields.Select(f => f.Split(new[] { '=' }, 2)).Select(f => new KeyValuePair<string, string>(f[0], f[1]));
            return Read(client.PostAsync(Site.Root + path, new FormUrlEncodedContent(form)));
        }

        string Read(Task<HttpResponseMessage> request)
        {
            var response = request.Result;
            // After automatic redirects, the response's request message is the final request, so
            // Path is where the response ended up.
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            return Page = response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The checked boxes, then the hidden fields of the last page, as name=value.
        /// </summary>
        public List<string> Hidden()
        {
            // Both patterns depend on the exact attribute order the pages render. A checked box
            // yields "name=true" and unchecked boxes yield nothing, so posting the result back
            // keeps the form's current state.
            return Regex.Matches(Page, "checked=\"checked\" id=\"[^\"]+\" name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value + "=true")
                .Concat(Regex.Matches(Page, "name=\"([^\"]+)\" type=\"hidden\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();
        }

        /// <summary>
        /// The id in the first link to the action after the table cell that holds the text.
        /// </summary>
        public string Id(string text, string action)
        {
            // The text is inserted into the pattern unescaped. The lazy match takes the first link
            // after the cell, and the result is "" when nothing matches.
            return Regex.Match(Page, "<td>" + text + "</td>.*?/" + action + "/(\\d+)\"", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>
        /// Gives the group the list right on the module with that title, keeping its other rights.
        /// </summary>
        public void GrantList(string group, string module)
        {
            Get("Acl/GroupAcl/" + group);
            var row = Regex.Match(Page, "AclItems\\[(\\d+)\\]\\.Module\\.title\" type=\"hidden\" value=\"" + module + "\"").Groups[1].Value;
            // The new List field comes first and is followed by the page's current boxes and
            // hidden fields, so the group's other rights are sent back unchanged.
            Post("Acl/GroupAcl/" + group, new[] { "AclItems[" + row + "].List=true" }.Concat(Hidden()).ToArray());
        }

        /// <summary>
        /// Creates a user with the password "secret1" and gives back its id.
        /// </summary>
        public string CreateUser(string name)
        {
            Post("User/Create", "username=" + name, "password=secret1");
            // The create post redirects to the list page, from which the new user's Edit id is
            // read.
            return Id(name, "Edit");
        }

        public static string NewName()
        {
            // This gives "t" plus eight hex digits, which is letters and digits only and so safe
            // to put in the regex in Id.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
