// Stand-in for the DevExpress editors: plain WinForms controls under their names.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  public class XtraForm : Form { }

  public class SimpleButton : Button { }

  public class LabelControl : Label { }
}
