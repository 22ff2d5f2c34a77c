using System;
using System.Threading;
using System.Windows.Forms;
using Africa_CosMosSEED;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class LauncherTests
    {
        // Windows Forms wants its windows on one STA thread, pumping messages.
        static void OnUi(Action action)
        {
            Exception error = null;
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
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static Control Find(Form form, string name)
        {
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

                Pump(() => Find(form, "lblMsg").Text.Contains("초 후에"), 3);
                Assert.Equal("3초 후에 자동으로 시작됩니다.(^^*)", Find(form, "lblMsg").Text);
                Pump(() => Find(form, "lblMsg").Text.StartsWith("2"), 3);
                Assert.Equal("2초 후에 자동으로 시작됩니다.(^^*)", Find(form, "lblMsg").Text);
                form.Close();
            });
        }
    }
}
