using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Mono.Data.Sqlite;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Lays the built site/ out in a temp folder with a fresh database and mail folder, serves it
    /// with the start script (fastcgi-mono-server4 behind nginx on free loopback ports) and stops it after.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public readonly string SiteDir;
        public readonly string BaseUrl;
        readonly Process m_server;
        static int s_users;

        public SiteFixture()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            SiteDir = Path.Combine(Path.GetTempPath(), "site-tests-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(root, "site"), SiteDir);
            File.Delete(Path.Combine(SiteDir, "App_Data/site.db"));
            // The tests read the picture code as a person reads the picture: from the session, through a page of their own.
            File.WriteAllText(Path.Combine(SiteDir, "PictureCode.aspx"), "<%@ Page Language=\"C#\" %><%= Session[\"CaptchaImageText\"] %>");
            foreach (string f in Directory.GetFiles(Path.Combine(SiteDir, "App_Data/mail")))
            {
                File.Delete(f);
            }
            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(root, "start.sh"));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["SKIP_BUILD"] = "1";
            psi.EnvironmentVariables["SITE_DIR"] = SiteDir;
            psi.EnvironmentVariables["PORT"] = port.ToString();
            psi.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            m_server = Process.Start(psi);
            string line;
            while ((line = m_server.StandardOutput.ReadLine()) != null && !line.StartsWith("Site running"))
            {
            }
            Assert.NotNull(line);
        }

        public string MailDir { get { return Path.Combine(SiteDir, "App_Data/mail"); } }
        public string VideoDir { get { return Path.Combine(SiteDir, "video"); } }

        /// <summary>
        /// Runs SQL on the served site's database (values as @p0, @p1...) and returns the first value.
        /// </summary>
        public object Db(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(SiteDir, "App_Data/site.db")))
            {
                conn.Open();
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// An e-mail address no other test uses.
        /// </summary>
        public string NewEmail(string name)
        {
            return name + System.Threading.Interlocked.Increment(ref s_users) + "@example.com";
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
            {
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            }
            foreach (string d in Directory.GetDirectories(from))
            {
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
            }
        }

        public void Dispose()
        {
            // TERM lets the start script stop nginx and the Mono server.
            Process.Start("kill", m_server.Id.ToString()).WaitForExit();
            m_server.WaitForExit(20000);
            Directory.Delete(SiteDir, true);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
