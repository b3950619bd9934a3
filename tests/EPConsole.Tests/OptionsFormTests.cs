/*
 * Drives OptionsForm through its named controls to check the settings it hands back. Each test
 * builds the form from an Options value and shows it so control events fire. It then changes check
 * boxes or clicks buttons, reads the result with GetOption(ref) and checks the fields. Values that
 * come from the controls are read before Close, and only the copies are asserted afterwards.
 */
using System.Windows.Forms;
using EPConsole;
using Xunit;

public class OptionsFormTests
{
    static OptionsForm Show(Options opt)
    {
        OptionsForm form = new OptionsForm(opt);
        form.Show();
        return form;
    }

    static CheckBox Box(Form form, string name)
    {
        // Find also searches child containers. A misspelt name throws when the empty result is
        // indexed.
        return (CheckBox)form.Controls.Find(name, true)[0];
    }

    static void Click(Form form, string name)
    {
        ((Button)form.Controls.Find(name, true)[0]).PerformClick();
    }

    [Fact]
    public void OKHandsBackTheEditedSettings()
    {
        Options opt = new Options();
        OptionsForm form = Show(opt);
        Box(form, "AutoVerifyCheckBox").Checked = false;
        Box(form, "showtx_checkBox").Checked = true;
        Click(form, "OKButton");
        Assert.Equal(DialogResult.OK, form.DialogResult);
        form.GetOption(ref opt);
        form.Close();
        Assert.False(opt.AutoVerify);
        Assert.True(opt.IsDisplayTx);
        // Only the display box for sent data was checked, yet saving sent data is expected to be
        // on as well.
        Assert.True(opt.IsSaveTx);
    }

    [Fact]
    public void CancelLeavesTheCallersOptions()
    {
        Options opt = new Options();
        OptionsForm form = Show(opt);
        Box(form, "AutoVerifyCheckBox").Checked = false;
        Box(form, "AutoProgCheckBox").Checked = true;
        Click(form, "CancelButton");
        form.Close();
        // DialogResult is still readable after Close. The caller's Options must keep their
        // defaults because GetOption is never called.
        Assert.Equal(DialogResult.Cancel, form.DialogResult);
        Assert.True(opt.AutoVerify);
        Assert.False(opt.AutoProgram);
    }

    [Fact]
    public void DefaultRestoresTheDefaults()
    {
        Options opt = new Options();
        opt.AutoVerify = false;
        opt.IsDisplayRx = false;
        opt.IsSaveRx = false;
        opt.IsDisplayTime = true;
        OptionsForm form = Show(opt);
        Click(form, "DefaultButton");
        Assert.True(Box(form, "AutoVerifyCheckBox").Checked);
        Assert.True(Box(form, "saverx_checkBox").Enabled);
        form.GetOption(ref opt);
        form.Close();
        Assert.True(opt.AutoVerify);
        Assert.True(opt.IsDisplayRx);
        Assert.True(opt.IsSaveRx);
        Assert.False(opt.IsDisplayTime);
    }

    [Fact]
    public void SaveReceivingDataFollowsItsDisplayBox()
    {
        OptionsForm form = Show(new Options());
        Box(form, "showrx_checkBox").Checked = false;
        CheckBox save = Box(form, "saverx_checkBox");
        bool saveChecked = save.Checked;
        bool saveEnabled = save.Enabled;
        form.Close();
        Assert.False(saveChecked);
        Assert.False(saveEnabled);
    }
}
