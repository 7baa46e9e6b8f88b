/*
 * UI tests for the client. One drives FormConfig through its buttons and reads back the JSON file
 * it writes. One checks the version label of FormInfo. One starts the built client as a separate
 * process and polls the X window tree until the main window and the configuration dialog both
 * appear. Find looks controls up by their designer names, so renaming a control breaks these
 * tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;
using obdeza.cu.client;
using obdeza.cu.DataProvider;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's windows; they need the X display that run.sh provides. ServerTests shows a
    /// window too, so both classes run one after another.
    /// </summary>
    [Collection("Windows")]
    public class FormTests
    {
        /// <summary>
        /// The search includes child controls, so controls inside the group box are found; a
        /// missing name gives an empty array and the index throws.
        /// </summary>
        internal static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        [Fact]
        public void FormConfig_ProposesPath_EditsLogins_AndSavesSettings()
        {
            // A fresh file name per run, so no earlier settings are read or overwritten.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            using (FormConfig fc = new FormConfig(file, new JsonSettings()))
            {
                // Showing the form makes the buttons selectable, which PerformClick needs before
                // it raises Click.
                fc.Show();
                // The empty JsonSettings has no path, so the box holds the system lookup result,
                // which is "iRacing" on the test machine.
                Assert.Equal("iRacing", Find<TextBox>(fc, "tbIRacingPath").Text);
                Find<TextBox>(fc, "tbIRacingPath").Text = "/sim";
                foreach (string user in new[] { "liga1", "liga2" })
                {
                    Find<TextBox>(fc, "tbUser").Text = user;
                    Find<TextBox>(fc, "tbPassword").Text = "pw";
                    Find<Button>(fc, "btAddLogin").PerformClick();
                }
                // Index 0 is "liga1", so after removal only "liga2" is left for the file.
                Find<ListBox>(fc, "lbLogins").SelectedIndex = 0;
                Find<Button>(fc, "btRemoveLogin").PerformClick();
                Find<Button>(fc, "btOK").PerformClick();
            }

            JsonSettings saved = JsonSerializer.Deserialize<JsonSettings>(File.ReadAllText(file));
            Assert.Equal("/sim", saved.IRacingPath);
            // A Login prints as user and password joined by " - ".
            Assert.Equal("liga2 - pw", Assert.Single(saved.Logins).ToString());
        }

        [Fact]
        public void FormInfo_ShowsGivenVersion()
        {
            using (FormInfo fi = new FormInfo("1.2.3"))
            {
                Assert.Equal("Version 1.2.3", Find<Label>(fi, "labelVersion").Text);
            }
        }

        [Fact]
        public void Start_OpensMainWindowWithVersion_AndConfigDialogWithoutSettings()
        {
            // The build output is copied into a new empty folder, so the client starts there with
            // no settings file of its own.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(typeof(FormMain).Assembly.Location)))
            {
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            }
            Version v = typeof(FormMain).Assembly.GetName().Version;
            string title = $"\"CarUpdater {v.Major}.{v.Minor}.{v.Build}\"";

            Process client = Process.Start(new ProcessStartInfo("mono", "CarUpdater.exe") { WorkingDirectory = dir, UseShellExecute = false });
            string windows = string.Empty;
            try
            {
                // Polls at most 60 times, 500 ms apart, so the client gets about 30 seconds to
                // show both windows.
                for (int i = 0; i < 60 && !(windows.Contains(title) && windows.Contains("\"Konfiguration\"")); i++)
                {
                    System.Threading.Thread.Sleep(500);
                    Process x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    windows = x.StandardOutput.ReadToEnd();
                    x.WaitForExit();
                }
            }
            finally
            {
                // The client is killed even if polling throws, so no process survives the test.
                client.Kill();
            }
            Assert.Contains(title, windows);
            Assert.Contains("\"Konfiguration\"", windows);
        }
    }
}
