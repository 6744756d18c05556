/*
 * Tests Form2 by finding its controls by name, setting their values, and pressing its buttons and
 * keys. They then read the configuration file that the form saves. The constructor copies
 * Commands.config over the running assembly's configuration file, so each test starts from the
 * same saved commands. Parallel execution is off because every test shares that one file.
 * Reflection reaches protected members (OnKeyPress, ProcessDialogKey) and the message box's
 * private text field. A timer closes the modal message box that would otherwise block the click.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PRILEDOR.TerminalSerie;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRILEDOR.Mono.Tests
{
    /// <summary>
    /// Form2 reads and writes the running program's config file, which here is this assembly's:
    /// each test starts it from a copy of TerminalSerie's App.config.
    /// </summary>
    public class Form2Tests
    {
        /// <summary>
        /// The current AppDomain's configuration file, which is the file Form2 loads and saves.
        /// </summary>
        readonly string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

        public Form2Tests()
        {
            // Overwrite is true so a save made by an earlier test does not carry over.
            File.Copy("Commands.config", config, true);
        }

        static Form2 Open()
        {
            // Show plus DoEvents lets the form's load handling run, so the rows are filled from
            // the file before a test reads them.
            Form2 form = new Form2();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Controls are named by row number: row 3 uses txtCommand3Desc, cboType3 and txtCommand3.
        /// </summary>
        static void Fill(Form form, int row, string description, string type, string value)
        {
            form.Controls["txtCommand" + row + "Desc"].Text = description;
            ((ComboBox)form.Controls["cboType" + row]).SelectedItem = type;
            form.Controls["txtCommand" + row].Text = value;
        }

        static void Click(Form form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
            // DoEvents processes what the click posted, such as the form closing, before the
            // caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks Guardar and returns the text of the message box it shows, which is then closed.
        /// </summary>
        static string SaveAndReadMessage(Form form)
        {
            // PerformClick does not return while the modal message box is open, so a timer ticking
            // inside its message loop captures the text and closes it.
            string text = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Copied into an ArrayList because closing a form changes Application.OpenForms
                // while it is enumerated.
                foreach (Form open in new ArrayList(Application.OpenForms))
                {
                    if (open.GetType().Name != "MessageBoxForm")
                        continue;
                    // The message box is found by its runtime type name, and its text is read from
                    // a private field of that type.
                    text = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                    open.Close();
                }
            };
            timer.Start();
            Click(form, "btnSave");
            // Reached only after the click returns, that is after the box was closed; text stays
            // null if no box appeared.
            timer.Stop();
            return text;
        }

        static void PressKey(Control control, char key)
        {
            // Invokes the protected OnKeyPress so the TextBox's KeyPress handlers run as if the
            // key had been typed.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyPressEventArgs(key) });
        }

        [Fact]
        public void SavedCommandsAreWrittenAndShownAgain()
        {
            Form2 form = Open();
            // Row 10's type comes from the copied configuration before anything is filled.
            Assert.Equal("ASCII", ((ComboBox)form.Controls["cboType10"]).SelectedItem);
            Fill(form, 1, "Reset", "ASCII", "AT+RST");
            Fill(form, 2, "Bytes", "Decimal", "1 255");
            Fill(form, 3, "Bits", "Binario", "1010 11111111");
            Fill(form, 10, "Hexa", "Hexadecimal", "0a FF");
            // A row with no type selected, as one without a saved entry is, is saved too.
            ((ComboBox)form.Controls["cboType4"]).SelectedIndex = -1;
            Click(form, "btnSave");
            // A valid save closes and disposes the form.
            Assert.True(form.IsDisposed);

            string saved = File.ReadAllText(config);
            Assert.Contains("<command order=\"2\" description=\"Bytes\" value=\"1 255\" type=\"Decimal\" />", saved);
            // An unselected type is written as an empty string, like the empty description and
            // value.
            Assert.Contains("<command order=\"4\" description=\"\" value=\"\" type=\"\" />", saved);
            // Splitting on "<command " gives one more part than there are elements, so this checks
            // that all ten rows were written.
            Assert.Equal(10, saved.Split(new[] { "<command " }, StringSplitOptions.None).Length - 1);

            // A new form rereads the saved file, so each row shows the values that were saved.
            form = Open();
            Assert.Equal("Bits", form.Controls["txtCommand3Desc"].Text);
            Assert.Equal("1010 11111111", form.Controls["txtCommand3"].Text);
            Assert.Equal("Binario", ((ComboBox)form.Controls["cboType3"]).SelectedItem);
            Assert.Equal("0a FF", form.Controls["txtCommand10"].Text);
            Assert.Equal("AT+RST", form.Controls["txtCommand1"].Text);
            form.Close();
        }

        [Fact]
        public void AnInvalidValueShowsItsMessageAndWritesNothing()
        {
            string before = File.ReadAllText(config);
            // Each triple holds a type, a value invalid in that type, and the word the message
            // uses for that type.
            foreach (string[] invalid in new[] { new[] { "Decimal", "256", "decimal" }, new[] { "Binario", "102", "binario" }, new[] { "Hexadecimal", "G1", "hexadecimal" } })
            {
                Form2 form = Open();
                Fill(form, 2, "Dos", "Decimal", "7");
                Fill(form, 5, "Cinco", invalid[0], invalid[1]);
                Fill(form, 8, "Ocho", invalid[0], invalid[1]);
                // Rows 5 and 8 are both invalid, but only row 5's description, Cinco, appears in
                // the message.
                Assert.Equal(string.Format("El valor {0} ingresado para el comando Cinco no es válido", invalid[2]), SaveAndReadMessage(form));
                Assert.False(form.IsDisposed);
                // Nothing is written when any row fails, even though row 2 holds a valid value.
                Assert.Equal(before, File.ReadAllText(config));
                form.Close();
            }
        }

        [Fact]
        public void CancelAndEscapeCloseWithoutWriting()
        {
            string before = File.ReadAllText(config);
            Form2 form = Open();
            Fill(form, 1, "Nuevo", "Decimal", "1");
            Click(form, "btnCancel");
            Assert.True(form.IsDisposed);

            form = Open();
            Fill(form, 1, "Nuevo", "Decimal", "1");
            // Escape is sent through ProcessDialogKey, the path a key press takes on a form, and
            // it closes the form as Cancel does.
            typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Keys.Escape });
            Application.DoEvents();
            Assert.True(form.IsDisposed);
            Assert.Equal(before, File.ReadAllText(config));
        }

        /// <summary>
        /// Row 3 gets Enter with no type selected; the test passes as long as that press throws
        /// nothing.
        /// </summary>
        [Fact]
        public void EnterAppendsANewLineOnlyInAsciiRows()
        {
            Form2 form = Open();
            Fill(form, 1, "", "ASCII", "AT");
            Fill(form, 2, "", "Decimal", "12");
            PressKey(form.Controls["txtCommand1"], '\r');
            PressKey(form.Controls["txtCommand2"], '\r');
            ((ComboBox)form.Controls["cboType3"]).SelectedIndex = -1;
            PressKey(form.Controls["txtCommand3"], '\r');
            // The carriage return becomes "\r\n" appended to the ASCII value; the Decimal row
            // keeps its text.
            Assert.Equal("AT\r\n", form.Controls["txtCommand1"].Text);
            Assert.Equal("12", form.Controls["txtCommand2"].Text);
            form.Close();
        }
    }
}
