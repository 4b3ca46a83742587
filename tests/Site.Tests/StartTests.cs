using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Site.Tests
{
    [Collection("site")]
    public class StartTests
    {
        // The start command builds again over a site/ that sending has used: the message folder and
        // files are literal names with backslashes (DESIGN "Video"), which the build must not glob.
        [Fact]
        public void BuildsAgainAfterASendLeftVideosInSite()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string targetDir = Path.Combine(root, "site/video") + "\\0\\Messages\\";
            Directory.CreateDirectory(targetDir);
            File.WriteAllText(targetDir + "sent.flv", "");
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("dotnet", "build Site.csproj -nologo -v q") { WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true };
                Process p = Process.Start(psi);
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, output);
            }
            finally
            {
                File.Delete(targetDir + "sent.flv");
                Directory.Delete(targetDir);
            }
        }
    }
}
