/*
 * Tests of the configuration form, driven through reflection. Ui reaches the form's private
 * controls and handlers, and runs an action while a WinForms timer closes each message box and
 * records its text. Each test builds a fresh database and clears the process-wide Setting so the
 * form reads it anew. It then sets fields, clicks OK, and checks the stored Setting row, the
 * shared Setting, the message texts or the registry Run key. Dispose puts back the Setting that
 * was in place when the test object was built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NtripCaster.DBEntitySQLite;
using Xunit;

namespace NtripCaster.Tests
{
    /// <summary>
    /// Reaches a form's designer controls and handlers, and closes the message boxes they show.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Reads a private instance field, such as a designer control, by name. A wrong name makes
        /// GetField return null, and the call then throws.
        /// </summary>
        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Invokes a private instance method, such as a click handler, with the given arguments. An
        /// exception inside it arrives wrapped in a TargetInvocationException.
        /// </summary>
        public static void Call(object form, string name, params object[] args)
        {
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        /// <summary>Runs act, closing every message box it shows; returns their texts.</summary>
        public static List<string> CloseBoxes(Action act)
        {
            List<string> texts = new List<string>();
            // The box is found by the name of a nested non-public type in the WinForms assembly.
            // If that type is absent the lookup gives null, and no box is matched or closed.
            Type boxType = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
            // A WinForms timer ticks on the UI thread, so it fires only while act pumps messages,
            // as a modal message box does.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == boxType).ToList())
                    {
                        texts.Add((string)boxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        // Closing ends the box's modal loop, so the MessageBox.Show call inside
                        // act returns and act carries on.
                        box.Close();
                    }
                };
                timer.Start();
                // NtripCasterMain.Dispose calls Application.Exit; quit messages left queued by
                // earlier tests would end the box's loop at once. Each DoEvents takes one.
                for (int i = 0; i < 50; i++)
                    Application.DoEvents();
                act();
            }
            return texts;
        }
    }

    public class ConfigFormTests : IDisposable
    {
        private const string RunKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// Setting keeps its one shared instance in a static field named set, which these tests
        /// read and write directly.
        /// </summary>
        private static readonly FieldInfo SharedSetting = typeof(Setting).GetField("set", BindingFlags.Static | BindingFlags.NonPublic);

        // The Setting these tests change is given back, so later tests see the one they had.
        private readonly object saved = SharedSetting.GetValue(null);

        public void Dispose()
        {
            SharedSetting.SetValue(null, saved);
        }

        private static ConfigForm Open()
        {
            // Setting is read once per process; forget the one read from an earlier database.
            SharedSetting.SetValue(null, null);
            return new ConfigForm();
        }

        private static List<string> ClickOk(ConfigForm form)
        {
            // The handler is called directly with the OK button as sender. Any box it shows is
            // closed and its text returned, so an empty list means the form raised no complaint.
            return Ui.CloseBoxes(() => Ui.Call(form, "btnConfigOk_Click", Ui.Get<Button>(form, "btnConfigOk"), EventArgs.Empty));
        }

        private static string StoredRow()
        {
            List<string> row = new List<string>();
            using (var conn = DBEntitySQLite.DBUtils.GetSQLiteConnection())
            using (var reader = DBEntitySQLite.DBUtils.ExecuteQuery(conn, "select count(*),IP,Port,UPort,WebPort,bUseRoverPassWord,BaseTimeOut from Setting;"))
            {
                reader.Read();
                for (int i = 0; i < reader.FieldCount; i++)
                    row.Add(reader[i].ToString());
            }
            return string.Join(" ", row);
        }

        [Fact]
        public void OkStoresTheChangedFieldsWhichTheServiceThenUses()
        {
            TestDb.Create();
            ConfigForm form = Open();
            // The port box starts at 2101, the value read from the fresh database.
            Assert.Equal("2101", Ui.Get<MaskedTextBox>(form, "mbListenPort").Text);

            Ui.Get<MaskedTextBox>(form, "mbIPAddress").Text = "192.168.1.5";
            Ui.Get<MaskedTextBox>(form, "mbListenPort").Text = "3101";
            Ui.Get<MaskedTextBox>(form, "mbUPort").Text = "3102";
            Ui.Get<MaskedTextBox>(form, "mbWebPort").Text = "9090";
            Ui.Get<MaskedTextBox>(form, "mbBaseTimeOut").Text = "30";
            Ui.Get<CheckBox>(form, "cbStartAuthen").Checked = true;

            Assert.Empty(ClickOk(form));
            // The ticked checkbox is stored as 1, and every changed field lands in the single row.
            Assert.Equal("1 192.168.1.5 3101 3102 9090 1 30", StoredRow());
            // The main window starts listening on the ports of this same shared Setting.
            Assert.Equal(3101, Setting.SingleSetting().Port);
        }

        [Fact]
        public void OkRefusesBadEntriesWithTheirMessageAndStoresNothing()
        {
            TestDb.Create();
            ConfigForm form = Open();
            // Expected texts come from the same language file the form reads, so the test does not
            // depend on the language.
            XMLCulture xml = new XMLCulture();
            MaskedTextBox ip = Ui.Get<MaskedTextBox>(form, "mbIPAddress");
            string ipError = xml.getSingleNodeValue("/Document/Config/IpFormatError");

            ip.Text = "300.1.1.1";
            // Validating is raised by hand. It sets the label, and OK then refuses with that same
            // text.
            Ui.Call(form, "mbIPAddress_Validating", ip, new CancelEventArgs());
            Assert.Equal(ipError, Ui.Get<Label>(form, "lblIPFormat").Text);
            Assert.Equal(new[] { ipError }, ClickOk(form));
            ip.Text = "10.0.0.1";
            Ui.Call(form, "mbIPAddress_Validating", ip, new CancelEventArgs());
            Assert.Equal("", Ui.Get<Label>(form, "lblIPFormat").Text);

            // Each case breaks one box and expects exactly one message with its text. It then puts
            // the good value back, so the next case fails only on its own box. The value 70000 is
            // above the highest TCP port, 65535.
            foreach (string[] c in new[] {
                new[] { "mbListenPort", "abc", "CheckPort" },
                new[] { "mbUPort", "70000", "PortOverRange" },
                new[] { "mbBaseTimeOut", "x", "ServerOverTime" } })
            {
                MaskedTextBox box = Ui.Get<MaskedTextBox>(form, c[0]);
                string good = box.Text;
                box.Text = c[1];
                Assert.Equal(new[] { xml.getSingleNodeValue("/Document/Config/" + c[2]) }, ClickOk(form));
                box.Text = good;
            }
            // After all the refusals, the row still holds the values it started with.
            Assert.Equal("1 127.0.0.1 2101 2102 8080 0 60", StoredRow());
        }

        [Fact]
        public void StartWithSystemSetsAndRemovesTheRunEntry()
        {
            TestDb.Create();
            ConfigForm form = Open();
            Ui.Get<CheckBox>(form, "cbBoot").Checked = true;
            ClickOk(form);
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Equal(Application.ExecutablePath + " -s", run == null ? null : run.GetValue("ntripcaster"));

            form = Open();
            // A form built after the first save shows the box still checked.
            Assert.True(Ui.Get<CheckBox>(form, "cbBoot").Checked);
            Ui.Get<CheckBox>(form, "cbBoot").Checked = false;
            ClickOk(form);
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Null(run == null ? null : run.GetValue("ntripcaster"));
        }
    }
}
