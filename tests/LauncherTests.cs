using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Africa_CosMosSEED;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose bracket every
    /// test.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        readonly Process server;
        readonly string folder = Application.StartupPath;

        // The update server's stand-in: stubs/update served on a free port of 127.0.0.1.
        public LauncherTests()
        {
            // Binding port 0 and stopping again yields a free port number that python3 can then
            // bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string files = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/update"));
            // Needs python3 on the PATH. The directory is resolved from the test binaries'
            // location.
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + files) { UseShellExecute = false });
            // Waits up to 10 s until a connection succeeds. If none does, the test goes on and
            // fails later.
            Pump(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
            Africa_CosMosSEED.Properties.Settings.Default["UpdateServer"] = "http://127.0.0.1:" + port;
            // piBitNum is static and survives between tests, so it is reset here each time.
            acsfMain.piBitNum = 64;
            // Cleaning before the test as well removes files left behind by an aborted run.
            Clean();
        }

        public void Dispose()
        {
            server.Kill();
            Clean();
        }

        // The program's folder is the test host's: leave no downloads or records behind in it.
        void Clean()
        {
            // The pattern matches downloads such as CosMos64Bit_12.exe.
            foreach (string file in Directory.GetFiles(folder, "CosMos*Bit_*.exe")) File.Delete(file);
            // File.Delete does not throw when the file is absent.
            File.Delete(Path.Combine(folder, "started.txt"));
        }

        string Started()
        {
            string log = Path.Combine(folder, "started.txt");
            // The stub writes its name followed by a newline, so a trailing newline means the line
            // is complete. Returns "" if nothing appears within 10 s.
            Pump(() => File.Exists(log) && File.ReadAllText(log).EndsWith(Environment.NewLine), 10);
            return File.Exists(log) ? File.ReadAllText(log).Trim() : "";
        }

        // Windows Forms wants its windows on one STA thread, pumping messages.
        static void OnUi(Action action)
        {
            Exception error = null;
            // The exception is stored and rethrown on the test thread. Otherwise a failed
            // assertion inside the action would be lost.
            var thread = new Thread(() => { try { action(); } catch (Exception ex) { error = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the window did not finish");
            if (error != null) throw new Exception("on the UI thread", error);
        }

        static void Pump(Func<bool> until, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                // DoEvents lets timer ticks and window messages run while waiting.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static Control Find(Form form, string name)
        {
            // The search is recursive. If no control has that name, indexing [0] throws.
            return form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void Start_ShowsVersionSystemInfoBitnessAndCountdown()
        {
            OnUi(() =>
            {
                var form = new acsfMain();
                form.Show();
                Assert.Equal("CosMos 최신 업데이트 v.57", form.Text);
                Assert.Contains(Environment.OSVersion.VersionString, Find(form, "lblMsg").Text);
                Assert.Equal(Environment.Is64BitOperatingSystem, ((RadioButton)Find(form, "rdoBit64")).Checked);

                // Waits up to 3 s for the countdown to appear, then expects it to begin at 3 and
                // reach 2.
                Pump(() => Find(form, "lblMsg").Text.Contains("초 후에"), 3);
                Assert.Equal("3초 후에 자동으로 시작됩니다.(^^*)", Find(form, "lblMsg").Text);
                Pump(() => Find(form, "lblMsg").Text.StartsWith("2"), 3);
                Assert.Equal("2초 후에 자동으로 시작됩니다.(^^*)", Find(form, "lblMsg").Text);
                form.Close();
            });
        }

        [Fact]
        public void Countdown_ReplacesOldVersion_StartsNewestAndCloses()
        {
            // A stale 64-bit download, which must be gone after the run.
            File.WriteAllText(Path.Combine(folder, "CosMos64Bit_3.exe"), "old");

            // Runs the program's own entry point. OnUi returns once the launcher exits.
            OnUi(() => typeof(acsfMain).Assembly.EntryPoint.Invoke(null, null));

            Assert.False(File.Exists(Path.Combine(folder, "CosMos64Bit_3.exe")));
            Assert.True(File.Exists(Path.Combine(folder, "CosMos64Bit_12.exe")));
            Assert.Equal("CosMos64Bit_12.exe", Started());
        }

        [Fact]
        public void ManualChoice_StopsCountdownAndRuns32Bit()
        {
            OnUi(() =>
            {
                var form = new acsfMain();
                form.Show();
                ((CheckBox)Find(form, "chkAuto")).Checked = false;
                // With no stop condition, this waits the full 1.5 s so the timer can react to the
                // unchecked box.
                Pump(() => false, 1.5);
                Assert.Equal("실행하기 버튼을 클릭해 주세요.", Find(form, "lblMsg").Text);
                Assert.True(Find(form, "btn실행하기").Visible);

                // The latest version depends on the selected bitness: 12 for 64-bit, 11 for
                // 32-bit.
                Assert.Equal("12", form.GetLastVersion());
                ((RadioButton)Find(form, "rdoBit32")).Checked = true;
                Assert.Equal("11", form.GetLastVersion());

                ((Button)Find(form, "btn실행하기")).PerformClick();
                // The download and start take time. The form disposing marks the end.
                Pump(() => form.IsDisposed, 20);
                Assert.True(form.IsDisposed);
            });
            // Checked after OnUi returns, when the UI thread has finished.
            Assert.True(File.Exists(Path.Combine(folder, "CosMos32Bit_11.exe")));
            Assert.Equal("CosMos32Bit_11.exe", Started());
        }
    }
}
