/*
 * Lets the user edit ten commands stored in the executable's configuration file, in the section
 * "customCommands". On load, each stored command fills the row whose number equals its Order,
 * setting a description box, a value box and a type combo. Saving runs Validar over all ten rows
 * first. It then reopens the configuration, replaces the whole command list with one entry per row
 * and writes the file back. The KeyPress handlers let ASCII rows take line breaks typed with
 * Enter. Load and save each open the configuration from disk, so no configuration object is kept
 * on the form between them.
 */
namespace PRILEDOR.TerminalSerie
{
    using System;
    using System.Configuration;
    using System.Windows.Forms;
    using PRILEDOR.Utils.Validations;

    public partial class Form2 : Form
    {
        /// <summary>
        /// InitializeComponent creates every control and attaches the Load, Click and KeyPress
        /// handlers below, so no control field may be used before it has run.
        /// </summary>
        public Form2()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Closes without writing anything, so edits made since load are dropped. Pressing Esc ends
        /// up here too, because the designer makes this button the form's CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each command goes into the row numbered by its Order. An Order outside 1 to 10 matches
        /// no case and is skipped. When two commands share an Order, the later one in the
        /// collection wins, because it overwrites the same three controls. A row that no command
        /// matches keeps its empty designer state.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            // The executable's configuration must declare a "customCommands" section of type
            // CommandSection, because the cast and the Commands loop below rely on it.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            CommandSection myCommandsSection = (CommandSection)config.GetSection("customCommands");
            foreach (Command command in myCommandsSection.Commands)
            {
                // The order of the cases carries no meaning: each Order value selects exactly one
                // row.
                switch (command.Order)
                {
                    case 10:
                        this.txtCommand10Desc.Text = command.Description;
                        this.txtCommand10.Text = command.Value;
                        // SelectedItem is looked up among the combo's four listed type names, so a
                        // stored Type only shows if it is written exactly like one of them. An
                        // empty Type selects nothing.
                        this.cboType10.SelectedItem = command.Type;
                        break;
                    case 1:
                        this.txtCommand1Desc.Text = command.Description;
                        this.txtCommand1.Text = command.Value;
                        this.cboType1.SelectedItem = command.Type;
                        break;
                    case 2:
                        this.txtCommand2Desc.Text = command.Description;
                        this.txtCommand2.Text = command.Value;
                        this.cboType2.SelectedItem = command.Type;
                        break;
                    case 3:
                        this.txtCommand3Desc.Text = command.Description;
                        this.txtCommand3.Text = command.Value;
                        this.cboType3.SelectedItem = command.Type;
                        break;
                    case 4:
                        this.txtCommand4Desc.Text = command.Description;
                        this.txtCommand4.Text = command.Value;
                        this.cboType4.SelectedItem = command.Type;
                        break;
                    case 5:
                        this.txtCommand5Desc.Text = command.Description;
                        this.txtCommand5.Text = command.Value;
                        this.cboType5.SelectedItem = command.Type;
                        break;
                    case 6:
                        this.txtCommand6Desc.Text = command.Description;
                        this.txtCommand6.Text = command.Value;
                        this.cboType6.SelectedItem = command.Type;
                        break;
                    case 7:
                        this.txtCommand7Desc.Text = command.Description;
                        this.txtCommand7.Text = command.Value;
                        this.cboType7.SelectedItem = command.Type;
                        break;
                    case 8:
                        this.txtCommand8Desc.Text = command.Description;
                        this.txtCommand8.Text = command.Value;
                        this.cboType8.SelectedItem = command.Type;
                        break;
                    case 9:
                        this.txtCommand9Desc.Text = command.Description;
                        this.txtCommand9.Text = command.Value;
                        this.cboType9.SelectedItem = command.Type;
                        break;
                }
            }                     
        }

        /// <summary>
        /// Nothing is written unless every row passes Validar. On failure, Validar has already
        /// shown a message, and the form stays open with the user's edits intact.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!Validar()) return;

            // The configuration is opened again instead of reusing one from load, so the save
            // works on what is on disk at this moment.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            CommandSection myCommandsSection = (CommandSection)config.GetSection("customCommands");
            // Clearing and then adding ten entries rebuilds the stored list from the rows alone,
            // Orders 1 to 10, including blank rows. A stored command with any other Order is
            // dropped.
            myCommandsSection.Commands.Clear();
            // Convert.ToString turns a null SelectedItem into an empty string, so a row with no
            // type chosen is stored with an empty Type. On the next load, that value selects no
            // combo item.
            myCommandsSection.Commands.Add(new Command { Order = 1, Description = txtCommand1Desc.Text, Value = this.txtCommand1.Text, Type = Convert.ToString(this.cboType1.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 2, Description = txtCommand2Desc.Text, Value = this.txtCommand2.Text, Type = Convert.ToString(this.cboType2.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 3, Description = txtCommand3Desc.Text, Value = this.txtCommand3.Text, Type = Convert.ToString(this.cboType3.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 4, Description = txtCommand4Desc.Text, Value = this.txtCommand4.Text, Type = Convert.ToString(this.cboType4.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 5, Description = txtCommand5Desc.Text, Value = this.txtCommand5.Text, Type = Convert.ToString(this.cboType5.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 6, Description = txtCommand6Desc.Text, Value = this.txtCommand6.Text, Type = Convert.ToString(this.cboType6.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 7, Description = txtCommand7Desc.Text, Value = this.txtCommand7.Text, Type = Convert.ToString(this.cboType7.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 8, Description = txtCommand8Desc.Text, Value = this.txtCommand8.Text, Type = Convert.ToString(this.cboType8.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 9, Description = txtCommand9Desc.Text, Value = this.txtCommand9.Text, Type = Convert.ToString(this.cboType9.SelectedItem) });
            myCommandsSection.Commands.Add(new Command { Order = 10, Description = txtCommand10Desc.Text, Value = this.txtCommand10.Text, Type = Convert.ToString(this.cboType10.SelectedItem) });
            // Modified mode writes back only the parts that changed. RefreshSection makes the next
            // ConfigurationManager read of "customCommands" in this process go back to the file,
            // so other code sees the new commands instead of a cached copy.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("customCommands");

            // The form closes only after the file has been written.
            this.Close();
        }

        /// <summary>
        /// Checks the rows in order from 1 to 10 and stops at the first value its row's validator
        /// rejects. The message names the row by its description text, so a row with an empty
        /// description gives a message with a blank name. For example, if row 3 is Hexadecimal and
        /// fails, rows 4 to 10 are never checked and false is returned.
        /// </summary>
        private bool Validar()
        {
            // "ASCII" has no case, so any text, including empty, passes for ASCII rows. The same
            // holds for a type string matching none of the cases, and for a row with no type
            // selected, which reads as an empty string.
            switch (Convert.ToString(this.cboType1.SelectedItem))
            {
                // Each row's switch has the same three cases. When changing one, keep the
                // validator and the wording of its message matched for every row.
                case "Decimal":
                    // Text accepted here is saved exactly as typed, because btnSave_Click copies
                    // the box's Text without reformatting it.
                    if (!TextValidator.DecimalValidator(this.txtCommand1.Text)) 
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand1Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand1.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand1Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand1.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand1Desc.Text));
                        return false;
                    }
                    break;
            }

            // Row 2 is reached only if row 1 passed or has a type with no case.
            switch (Convert.ToString(this.cboType2.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand2.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand2Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand2.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand2Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand2.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand2Desc.Text));
                        return false;
                    }
                    break;
            }

            // The same pattern repeats for each row, using that row's combo, value box and
            // description box.
            switch (Convert.ToString(this.cboType3.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand3.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand3Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand3.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand3Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand3.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand3Desc.Text));
                        return false;
                    }
                    break;
            }

            // Rows 4 to 10 keep the same layout. Adding an eleventh row would need a new switch
            // here, a new case in Form2_Load and a new Add in btnSave_Click.
            switch (Convert.ToString(this.cboType4.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand4.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand4Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand4.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand4Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand4.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand4Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType5.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand5.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand5Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand5.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand5Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand5.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand5Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType6.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand6.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand6Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand6.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand6Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand6.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand6Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType7.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand7.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand7Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand7.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand7Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand7.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand7Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType8.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand8.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand8Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand8.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand8Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand8.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand8Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType9.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand9.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand9Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand9.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand9Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand9.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand9Desc.Text));
                        return false;
                    }
                    break;
            }

            switch (Convert.ToString(this.cboType10.SelectedItem))
            {
                case "Decimal":
                    if (!TextValidator.DecimalValidator(this.txtCommand10.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor decimal ingresado para el comando {0} no es válido", this.txtCommand10Desc.Text));
                        return false;
                    }
                    break;
                case "Binario":
                    if (!TextValidator.BinaryValidator(this.txtCommand10.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor binario ingresado para el comando {0} no es válido", this.txtCommand10Desc.Text));
                        return false;
                    }
                    break;
                case "Hexadecimal":
                    if (!TextValidator.HexadecimalValidator(this.txtCommand10.Text))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("El valor hexadecimal ingresado para el comando {0} no es válido", this.txtCommand10Desc.Text));
                        return false;
                    }
                    break;
            }
            // Reached only when none of the ten rows failed its check.
            return true;
        }

        /// <summary>
        /// These boxes are single-line, so Enter by itself adds
        /// nothing to the text. For ASCII rows, a carriage return and line feed pair is appended
        /// instead, and it becomes part of the value that gets stored.
        /// </summary>
        private void txtCommand10_KeyPress(object sender, KeyPressEventArgs e)
        {
            // (char)Keys.Enter is character 13, the carriage return that Enter reports as KeyChar.
            // Assigning Text replaces the whole string, so the pair goes at the end of the text
            // whatever the caret position.
            if (Convert.ToString(this.cboType10.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand10.Text += "\r\n";
        }

        /// <summary>
        /// Works like the row 10 handler. The type is compared with the exact string "ASCII", so a
        /// row with no type or another type gets nothing added.
        /// </summary>
        private void txtCommand1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A null SelectedItem becomes an empty string here, so the test is false when no type
            // is chosen.
            if (Convert.ToString(this.cboType1.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand1.Text += "\r\n";
        }

        /// <summary>
        /// Row 2 version of the same Enter handling, reading row 2's combo.
        /// </summary>
        private void txtCommand2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType2.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand2.Text += "\r\n";
        }

        /// <summary>
        /// Row 3 version; each handler reads only its own row's combo and box.
        /// </summary>
        private void txtCommand3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType3.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand3.Text += "\r\n";
        }

        /// <summary>
        /// Row 4 version; e.Handled stays false, so the key still reaches the box's own handling
        /// after the text is changed.
        /// </summary>
        private void txtCommand4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType4.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand4.Text += "\r\n";
        }

        /// <summary>
        /// Row 5 version of the Enter handling.
        /// </summary>
        private void txtCommand5_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType5.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand5.Text += "\r\n";
        }

        /// <summary>
        /// Row 6 version of the Enter handling.
        /// </summary>
        private void txtCommand6_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType6.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand6.Text += "\r\n";
        }

        /// <summary>
        /// Row 7 version of the Enter handling.
        /// </summary>
        private void txtCommand7_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType7.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand7.Text += "\r\n";
        }

        /// <summary>
        /// Row 8 version of the Enter handling.
        /// </summary>
        private void txtCommand8_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType8.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand8.Text += "\r\n";
        }

        /// <summary>
        /// Row 9 version. Each press of Enter appends another pair, so two presses give "\r\n\r\n".
        /// </summary>
        private void txtCommand9_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Convert.ToString(this.cboType9.SelectedItem) == "ASCII" && e.KeyChar == (char)Keys.Enter)
                this.txtCommand9.Text += "\r\n";
        }
    }
}
