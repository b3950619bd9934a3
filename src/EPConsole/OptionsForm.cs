/*
 * Options dialog that edits a private Options object named settings, loads its values into the
 * controls, and hands it back to the caller through GetOption. Each control handler writes its new
 * value into settings as soon as it changes, so settings always matches the controls. The Default
 * button swaps in a fresh Options and reloads the controls from it. OK and Cancel only set
 * DialogResult, and GetOption does not check it, so the caller decides whether to keep the edits.
 */
using System;
using System.Windows.Forms;

namespace EPConsole
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// InitializeComponent must run first because InitSetting writes to the controls it
        /// creates.
        /// </summary>
        public OptionsForm(Options opt)
        {
            InitializeComponent();

            InitSetting(opt);
        }
        /// <summary>
        /// Every field of opt is copied into settings before any control is touched, because
        /// setting a checkbox's Checked raises its CheckedChanged handler when the value changes,
        /// and that handler writes the box's state back into settings.
        /// </summary>
        void InitSetting(Options opt)
        {
            settings.AutoProgram = opt.AutoProgram;
            settings.AutoStartConsole = opt.AutoStartConsole;
            settings.AutoVerify = opt.AutoVerify;
            settings.AutoClearConsole = opt.AutoClearConsole;
            settings.IsDisplayRx = opt.IsDisplayRx;
            settings.IsDisplayTx = opt.IsDisplayTx;
            settings.IsDisplayTime = opt.IsDisplayTime;
            settings.IsDisplayOperationTime = opt.IsDisplayOperationTime;
            settings.RxColor = opt.RxColor;
            settings.TxColor = opt.TxColor;
            settings.TimeColor = opt.TimeColor;
            settings.BGColor = opt.BGColor;
            settings.RxFont = opt.RxFont;
            settings.TxFont = opt.TxFont;
            settings.TimeFont = opt.TimeFont;
            settings.IsSaveRx = opt.IsSaveRx;
            settings.IsSaveTx = opt.IsSaveTx;

            AutoVerifyCheckBox.Checked = settings.AutoVerify;
            AutoProgCheckBox.Checked = settings.AutoProgram;
            AutoStartConsoleCheckBox.Checked = settings.AutoStartConsole;
            AutoClearConsolecheckBox.Checked = settings.AutoClearConsole;

            RxFontlabel.ForeColor = settings.RxColor;
            RxFontlabel.Font = settings.RxFont;
            // Label text shows name, point size and style, for example "Courier New,9pt,Regular",
            // drawn in the font it describes.
            RxFontlabel.Text = settings.RxFont.Name + "," + settings.RxFont.SizeInPoints + "pt," + settings.RxFont.Style;

            TxFontlabel.ForeColor = settings.TxColor;
            TxFontlabel.Font = settings.TxFont;
            TxFontlabel.Text = settings.TxFont.Name + "," + settings.TxFont.SizeInPoints + "pt," + settings.TxFont.Style;

            TimeFontlabel.ForeColor = settings.TimeColor;
            TimeFontlabel.Font = settings.TimeFont;
            TimeFontlabel.Text = settings.TimeFont.Name + "," + settings.TimeFont.SizeInPoints + "pt," + settings.TimeFont.Style;

            BGColorBox.BackColor = settings.BGColor;

            // Changing showrx or showtx here runs its handler, which forces the matching save box
            // to the display state, so the save boxes are set again from opt below.
            showrx_checkBox.Checked = opt.IsDisplayRx;
            showtx_checkBox.Checked = opt.IsDisplayTx;
            saverx_checkBox.Checked = opt.IsSaveRx;
            savetx_checkBox.Checked = opt.IsSaveTx;
            showtime_checkBox.Checked = opt.IsDisplayTime;
            show_operationtime.Checked = opt.IsDisplayOperationTime;


            // A save box is enabled only while its display box is checked, and its Checked value
            // is set after Enabled so the value from opt is the one kept.
            saverx_checkBox.Enabled = showrx_checkBox.Checked;
            saverx_checkBox.Checked = opt.IsSaveRx;
            savetx_checkBox.Enabled = showtx_checkBox.Checked;
            savetx_checkBox.Checked = opt.IsSaveTx;
            // The labels use the background color as their own back color, so they preview the
            // text color on that background.
            RxFontlabel.BackColor = opt.BGColor;
            TxFontlabel.BackColor = opt.BGColor;
            TimeFontlabel.BackColor = opt.BGColor;

        }
        /// <summary>
        /// Without InitSetting, settings keeps the values from new Options() and the controls keep
        /// the states set in InitializeComponent.
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Assigns the settings field to the caller's variable, with every edit made so far in the
        /// dialog.
        /// </summary>
        public void GetOption(ref Options opt)
        {
            opt = settings;
        }
        private void CancelButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
        /// return OK.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The checkbox handlers here and below write straight into settings and hold nothing back
        /// for the OK button.
        /// </summary>
        private void AutoVerifyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.AutoVerify = AutoVerifyCheckBox.Checked;
        }

        private void AutoProgCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.AutoProgram = AutoProgCheckBox.Checked;
        }

        private void AutoStartConsoleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.AutoStartConsole = AutoStartConsoleCheckBox.Checked;
        }
        private void AutoClearConsoleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.AutoClearConsole = AutoClearConsolecheckBox.Checked;
        }
        /// <summary>
        /// fontDialog is shared by all three font labels, so it is loaded with this label's font
        /// and color every time. On OK both are stored and the label is restyled. On cancel nothing
        /// changes.
        /// </summary>
        private void RxFontlabel_Click(object sender, EventArgs e)
        {
            fontDialog.Font = settings.RxFont;
            fontDialog.Color = settings.RxColor;
            if (DialogResult.OK == fontDialog.ShowDialog())
            {
                settings.RxColor = fontDialog.Color;
                settings.RxFont = fontDialog.Font;

                RxFontlabel.ForeColor = settings.RxColor;
                RxFontlabel.Font = settings.RxFont;
                RxFontlabel.Text = settings.RxFont.Name + "," + settings.RxFont.SizeInPoints + "pt," + settings.RxFont.Style;
            }
        }

        private void TxFontlabel_Click(object sender, EventArgs e)
        {
            fontDialog.Font = settings.TxFont;
            fontDialog.Color = settings.TxColor;
            if (DialogResult.OK == fontDialog.ShowDialog())
            {
                settings.TxColor = fontDialog.Color;
                settings.TxFont = fontDialog.Font;

                TxFontlabel.ForeColor = settings.TxColor;
                TxFontlabel.Font = settings.TxFont;
                TxFontlabel.Text = settings.TxFont.Name + "," + settings.TxFont.SizeInPoints + "pt," + settings.TxFont.Style;
            }
        }

        /// <summary>
        /// Unchecking display disables and unchecks the save box, whose own handler then clears
        /// IsSaveRx. Checking it enables and checks the save box again.
        /// </summary>
        private void showrx_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsDisplayRx = showrx_checkBox.Checked;
            saverx_checkBox.Enabled = showrx_checkBox.Checked;
            saverx_checkBox.Checked = showrx_checkBox.Checked;
        }

        /// <summary>
        /// Same rule as the receive boxes, applied to the transmit pair.
        /// </summary>
        private void showtx_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsDisplayTx = showtx_checkBox.Checked;
            savetx_checkBox.Enabled = showtx_checkBox.Checked;
            savetx_checkBox.Checked = showtx_checkBox.Checked;
        }

        private void showtime_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsDisplayTime = showtime_checkBox.Checked;
        }

        private void saverx_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsSaveRx = saverx_checkBox.Checked;
        }

        private void savetx_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsSaveTx = savetx_checkBox.Checked;
        }

        /// <summary>
        /// The new default Options is both the source and the target of InitSetting, which
        /// refreshes every control from it.
        /// </summary>
        private void DefaultButton_Click(object sender, EventArgs e)
        {
            settings = new Options();
            InitSetting(settings);
        }

        /// <summary>
        /// Same flow as the receive label, using the time font and color.
        /// </summary>
        private void TimeFontlabel_Click(object sender, EventArgs e)
        {
            fontDialog.Font = settings.TimeFont;
            fontDialog.Color = settings.TimeColor;
            if (DialogResult.OK == fontDialog.ShowDialog())
            {
                settings.TimeColor = fontDialog.Color;
                settings.TimeFont = fontDialog.Font;

                TimeFontlabel.ForeColor = settings.TimeColor;
                TimeFontlabel.Font = settings.TimeFont;
                TimeFontlabel.Text = settings.TimeFont.Name + "," + settings.TimeFont.SizeInPoints + "pt," + settings.TimeFont.Style;
            }
        }

        /// <summary>
        /// The dialog opens on the current background color. On OK the new color goes to settings,
        /// the swatch and the back color of all three font labels.
        /// </summary>
        private void BGColorBox_Click(object sender, EventArgs e)
        {
            colorDialog.Color = settings.BGColor;
            if (DialogResult.OK == colorDialog.ShowDialog())
            {

                settings.BGColor = colorDialog.Color;
                BGColorBox.BackColor = colorDialog.Color;
                RxFontlabel.BackColor = colorDialog.Color;
                TxFontlabel.BackColor = colorDialog.Color;
                TimeFontlabel.BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// The checkbox's field is show_operationtime, while this handler's name uses checkBox.
        /// </summary>
        private void showoperationtime_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            settings.IsDisplayOperationTime = show_operationtime.Checked;
        }
    }
}
