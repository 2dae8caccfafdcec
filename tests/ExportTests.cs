using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iikoNet.Service.Contracts.Front.Data.Guests;
using Resto.Data;
using Resto.Export;
using Resto.Export.Example;
using Resto.Framework.Data;
using Xunit;

public class ExportTests
{
  // Shows the dialog, presses Export and returns the text of the message that comes, which it closes.
  private static string Export()
  {
    string message = null;
    var deadline = DateTime.Now.AddSeconds(20);
    var form = new ExportToIikoNet();
    var timer = new Timer { Interval = 100, Enabled = true };
    timer.Tick += (sender, e) =>
    {
      foreach (var open in Application.OpenForms.Cast<Form>().ToList())
      {
        var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        if (text != null || open is ThreadExceptionDialog)
          message = (string)text?.GetValue(open) ?? open.GetType().Name;
        if (text != null || open is ThreadExceptionDialog || DateTime.Now > deadline)
          open.Close();
      }
    };
    form.Shown += (sender, e) => form.BeginInvoke(new MethodInvoker(form.AcceptButton.PerformClick));
    form.ShowDialog();
    timer.Dispose();
    return message;
  }

  [Fact]
  public void ExportSendsQualifyingCardsAsGuestsAndDeletesThem()
  {
    var service = Program.Setup();
    var guests = service.Organizations["org1"];
    guests["1002"] = new IikoNetImportGuestInfo { MagnetCardTrack = "1002" };
    Assert.Equal("Sent: 2, imported: 1, already there: 1, errors: 0.", Export());
    Assert.Equal(2, guests.Count);
    var anna = guests["1001"];
    Assert.Equal(new object[] { "1001", 0.1m, "Anna" }, new object[] { anna.MagnetCardTrack, anna.MinDiscountRatio, anna.NickName });
    Assert.Equal("Zero", Assert.Single(EntityManager.INSTANCE.Entities.OfType<DiscountCard>()).NameLocal);
  }

}
