// Stand-in for the back-office UI helpers: message boxes, the exception form and the long-task dialog.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Resto.UI.Common
{
  public static class GuiUtil
  {
    public static void ShowInfoMessage(IWin32Window owner, string text) => MessageBox.Show(owner, text, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

    public static void ShowErrorMessage(IWin32Window owner, string text) => MessageBox.Show(owner, text, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
  }
}

namespace Resto.UI.Common.Controls
{
  public class LongTaskDialog : Form
  {
    readonly Label label = new Label { Dock = DockStyle.Fill };
    readonly BackgroundWorker worker = new BackgroundWorker();
    DoWorkEventArgs running;

    public event DoWorkEventHandler DoWork;

    public string MessageText
    {
      set => label.Text = value;
    }

    public LongTaskDialog()
    {
      var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
      cancel.Click += (sender, e) => { if (running != null) running.Cancel = true; };
      Controls.AddRange(new Control[] { label, cancel });
      worker.DoWork += (sender, e) => DoWork(this, running = e);
      worker.RunWorkerCompleted += (sender, e) => Close();
      Shown += (sender, e) => worker.RunWorkerAsync();
    }
  }
}

namespace Resto.Windows.Forms.Helper
{
  public static class GuiExceptionHandler
  {
    public static void ShowExceptionForm(Exception exception, IWin32Window owner)
    {
      using (var form = new ThreadExceptionDialog(exception))
        form.ShowDialog(owner);
    }
  }
}
