/*
 * Drives MainForm, LogfileForm and MainForm's nested RtfBuilder directly, reading non-public
 * fields and invoking non-public handlers through reflection in place of user input. DeviceTests
 * imports the Get and Call helpers. Forms are created and disposed inside each test. Values saved
 * by the closing handler are read back after Settings.Default.Reload, so the tests share state
 * through Settings.Default and the skin manager; that is why parallel runs are switched off.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using Selrotra;
using Selrotra.Properties;
using Selrotra.Universal;
using Xunit;

// The forms share Settings.Default and the skin manager: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selrotra.Desktop.Tests
{
    /// <summary>
    /// The desktop jobs that run without device and server, through MainForm's own handlers
    /// (needs a display: run under Xvfb).
    /// </summary>
    public class DesktopTests
    {
        /// <summary>
        /// Reads a non-public instance field of the form's runtime type by name and casts it to T;
        /// an unknown name gives a null FieldInfo and so a NullReferenceException.
        /// </summary>
        internal static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Invokes a non-public instance method by name and returns its result, null for void; an
        /// overloaded name throws AmbiguousMatchException.
        /// </summary>
        internal static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void RegistrationChecksNumbersAndMailAndSendsKwAndKm()
        {
            using (MainForm form = new MainForm())
            {
                // Horsepower and miles switch the unit suffixes to hp and mi, which the following
                // asserts check.
                Get<MaterialCheckbox>(form, "mCb_HP").Checked = true;
                Get<MaterialCheckbox>(form, "mCb_Miles").Checked = true;
                MaterialTextBox2 power = Get<MaterialTextBox2>(form, "mTB_Power");
                MaterialTextBox2 email = Get<MaterialTextBox2>(form, "mTB_EMail");
                MaterialButton send = Get<MaterialButton>(form, "mB_SendData");
                Assert.Equal("hp", power.PrefixSuffixText);
                Assert.Equal("mi", Get<MaterialTextBox2>(form, "mTB_km").PrefixSuffixText);

                // The oil fields complement each other against the total.
                Get<MaterialTextBox2>(form, "mTB_km").Text = "120000";
                Get<MaterialTextBox2>(form, "mTB_OilChangeAt").Text = "110000";
                // A total of 120000 less 110000 at the change gives 10000 driven since, formatted
                // with the current culture's group separator.
                Assert.Equal(string.Format("{0:n0}", 10000), Get<MaterialTextBox2>(form, "mTB_OilDrivenKm").Text);
                // A change at 130000, beyond the 120000 total, leaves the driven field empty and
                // disables sending; the value is restored afterwards.
                Get<MaterialTextBox2>(form, "mTB_OilChangeAt").Text = "130000";
                Assert.Equal("", Get<MaterialTextBox2>(form, "mTB_OilDrivenKm").Text);
                Assert.False(send.Enabled);
                Get<MaterialTextBox2>(form, "mTB_OilChangeAt").Text = "110000";

                // A negative power flags the field and blocks sending, while an empty power is
                // accepted.
                power.Text = "-5";
                Assert.True(power.GetErrorState());
                Assert.False(send.Enabled);
                power.Text = "";
                Assert.True(send.Enabled);
                power.Text = "150";
                Assert.True(send.Enabled);

                email.Text = "someone@";
                // The mail check runs when the field is left, so the handler is called after each
                // change.
                Call(form, "mTB_EMail_Leave", null, EventArgs.Empty);
                Assert.False(send.Enabled);
                email.Text = "someone@example.org";
                Call(form, "mTB_EMail_Leave", null, EventArgs.Empty);
                Assert.True(send.Enabled);

                // Engine oil, without starting a QR scan; the strip as a scan would have left it.
                form.GetType().GetField("skipScan", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                // With skipScan set, choosing the first test type starts no scan, and testStripID
                // is filled as a scan would fill it.
                Get<MaterialComboBox>(form, "mCB_TypeOfTest").SelectedIndex = 0;
                form.GetType().GetField("testStripID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "STRIP-1");
                // No server connection in this test: the prepared registration is what is checked.
                Call(form, "mB_SendData_Click", null, EventArgs.Empty);
                // The expected strings use N0 in the current culture: 150 × 0.735499 = 110.32
                // gives 110 kW, and 120000 × 1.60934 = 193120.8 gives 193,121 km in an English
                // culture.
                TestPreparation sent = Get<TestPreparation>(form, "testPreparation");
                Assert.Equal((150 * 0.735499).ToString("N0"), sent.field_car_power["value"]);
                Assert.Equal((120000 * 1.60934).ToString("N0"), sent.field_car_mileage["value"]);
                Assert.Equal((10000 * 1.60934).ToString("N0"), sent.field_car_mileagesinceoilchange["value"]);
                Assert.Equal("STRIP-1", sent.test_strip_id["value"]);
            }
        }

        [Fact]
        public void WindowPlaceThemeAndDarkModeSurviveARestartAndAboutShowsTheVersion()
        {
            using (MainForm form = new MainForm())
            {
                // The closing handler, called with null sender and args, is expected to store
                // place, size, theme and dark mode in Settings.Default.
                form.Location = new Point(40, 50);
                form.Size = new Size(900, 700);
                Get<MaterialComboBox>(form, "mCB_Theme").SelectedIndex = 2;
                Get<MaterialCheckbox>(form, "mCB_DarkMode").Checked = true;
                Call(form, "MainForm_FormClosing", null, null);
            }
            // Reload discards in-memory values and rereads the stored ones, so the second form
            // sees only what was saved.
            Settings.Default.Reload();
            // Settings left at their defaults keep them, too.
            Assert.Equal("en", Settings.Default.GuiLang);
            using (MainForm form = new MainForm())
            {
                // The load handler must restore location, size, theme index 2 with its green
                // primary colour, and the dark skin; unchecking dark mode switches the shared
                // manager to light at once.
                Call(form, "MainForm_Load", null, EventArgs.Empty);
                Assert.Equal(new Point(40, 50), form.Location);
                Assert.Equal(new Size(900, 700), form.Size);
                Assert.Equal(2, Get<MaterialComboBox>(form, "mCB_Theme").SelectedIndex);
                Assert.Equal(MaterialSkinManager.Themes.DARK, MaterialSkinManager.Instance.Theme);
                Assert.Equal(new ColorScheme(Primary.Green600, Primary.Green700, Primary.Green200, Accent.Red100, TextShade.WHITE).PrimaryColor,
                    MaterialSkinManager.Instance.ColorScheme.PrimaryColor);
                Get<MaterialCheckbox>(form, "mCB_DarkMode").Checked = false;
                Assert.Equal(MaterialSkinManager.Themes.LIGHT, MaterialSkinManager.Instance.Theme);
                // About: the program's version.
                Assert.Equal("  " + typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion,
                    Get<MaterialLabel>(form, "mLabel_VersionNr").Text);
                Call(form, "MainForm_FormClosing", null, null);
            }
        }

        [Fact]
        public void HelpTextKeepsCharactersFrom0x8000Up()
        {
            // RtfBuilder is a private nested type; passing true to CreateInstance also reaches a
            // non-public constructor.
            Type builder = typeof(MainForm).GetNestedType("RtfBuilder", BindingFlags.NonPublic);
            object rtf = Activator.CreateInstance(builder, true);
            builder.GetMethod("AppendLine").Invoke(rtf, new object[] { "\u8A9E \u4E2D", true, true });
            Assert.Contains(@"\u-30050? \u20013?", (string)builder.GetMethod("ToRtf").Invoke(rtf, null));
        }

        [Fact]
        public void LogViewerShowsNewEntriesOnRedraw()
        {
            using (LogfileForm form = new LogfileForm(MaterialSkinManager.Instance))
            {
                // The viewer's only TextBox; the new log line must not appear in it until redraw
                // runs.
                TextBox text = form.Controls.OfType<TextBox>().Single();
                Logger.Log("DesktopTests", "entry " + Guid.NewGuid());
                string last = Logger.GetText().Split('\n').Last();
                Assert.DoesNotContain(last, text.Text);
                form.redraw();
                Assert.EndsWith(last, text.Text);
            }
        }

        [Fact]
        public void UpdateDownloadGoesToTheDownloadsFolder()
        {
            // GetUninitializedObject builds a MainForm without running its constructor, so it has
            // no controls or window; only GetDownloadFolder is called on it.
            MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // Keeps the finalizer from running on this never-constructed form.
            GC.SuppressFinalize(form);
            // A non-ASCII folder name checks that the variable's value comes back unchanged.
            string dir = Path.Combine(Path.GetTempPath(), "Downloads-ä");
            Environment.SetEnvironmentVariable("XDG_DOWNLOAD_DIR", dir);
            try
            {
                Assert.Equal(dir, Call(form, "GetDownloadFolder"));
            }
            finally
            {
                // Clearing the variable in finally keeps it out of later tests even when the
                // assertion fails; the check afterwards expects Downloads under HOME.
                Environment.SetEnvironmentVariable("XDG_DOWNLOAD_DIR", null);
            }
            Assert.Equal(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Downloads"), Call(form, "GetDownloadFolder"));
        }
    }
}
