// Stand-in for the DevExpress editors: plain WinForms controls under their names.
namespace DevExpress.XtraEditors
{
  public class XtraForm : System.Windows.Forms.Form { }

  public class SimpleButton : System.Windows.Forms.Button { }

  public class LabelControl : System.Windows.Forms.Label { }
}
