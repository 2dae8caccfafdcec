/*
 * Tests drive the export dialog end to end against the in-memory service and entity list. Each
 * test first resets the static state with Program.Setup. Export then opens the dialog and clicks
 * its accept button once it is shown, while a timer collects and closes whatever message window
 * appears. The assertions check the reported text, the guests stored for the organization and how
 * many discount cards remain. Because the entities and hosts are static and shared, every result
 * depends on Setup running first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iikoNet.Service.Contracts.Front.Data.Guests;
using Resto.Data;
using Resto.Export;
using Resto.Export.Example;
using Resto.Framework.Data;
using Resto.Framework.Src.WcfCommon;
using Xunit;

public class ExportTests
{
  /// <summary>
  /// This stays the same list instance across tests, because Setup clears it rather than replacing
  /// it.
  /// </summary>
  static readonly List<object> Entities = EntityManager.INSTANCE.Entities;

  static int CardsLeft => Entities.OfType<DiscountCard>().Count();

  // Shows the dialog, presses Export, closes the window that comes and returns its text.
  static string Export()
  {
    string message = null;
    var deadline = DateTime.Now.AddSeconds(20);
    var form = new ExportToIikoNet();
    // A WinForms timer ticks on the UI thread every 100 ms, so it keeps running inside the modal
    // loop of ShowDialog.
    var timer = new Timer { Interval = 100, Enabled = true };
    timer.Tick += (sender, e) =>
    {
      foreach (var open in Application.OpenForms.Cast<Form>().ToList())
      {
        // A form with a private msgbox_text field gives that text, and a ThreadExceptionDialog
        // gives its type name. Any other form, including the export dialog, gives null.
        var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(open) ?? (open as ThreadExceptionDialog)?.GetType().Name;
        message = (string)text ?? message;
        // Forms without a text stay open until the 20-second deadline, after which every open form
        // is closed so a stuck test ends.
        if (text != null || DateTime.Now > deadline)
          open.Close();
      }
    };
    // BeginInvoke defers the click until the modal loop is running, so the timer can still reach
    // message boxes that the click opens.
    form.Shown += (sender, e) => form.BeginInvoke(new MethodInvoker(form.AcceptButton.PerformClick));
    form.ShowDialog();
    timer.Dispose();
    return message;
  }

  [Fact]
  public void ExportSendsQualifyingCardsAsGuestsAndDeletesThem()
  {
    var guests = Program.Setup().Organizations["org1"];
    guests["1002"] = new IikoNetImportGuestInfo { MagnetCardTrack = "1002" };
    // Cards 1001 and 1002 qualify, and 1003 with a percent of 0 does not, so 2 are sent. 1002 is
    // already seeded, giving 1 already there and 1 imported.
    Assert.Equal("Sent: 2, imported: 1, already there: 1, errors: 0.", Export());
    Assert.Equal(2, guests.Count);
    var anna = guests["1001"];
    // A Percent of 10 arrives as a MinDiscountRatio of 0.1.
    Assert.Equal("1001 0.1 Anna", $"{anna.MagnetCardTrack} {anna.MinDiscountRatio} {anna.NickName}");
    // Both sent cards are deleted, including the one that already existed.
    Assert.Equal("Zero", Assert.Single(Entities.OfType<DiscountCard>()).NameLocal);
  }

  [Fact]
  public void CardFailingAnyRuleIsNeitherSentNorDeleted()
  {
    var service = Program.Setup();
    Entities.RemoveAll(entity => entity is DiscountCard);
    // Each action breaks exactly one rule on a fresh card that has its own DiscountType, giving
    // eight cards that each fail a different rule.
    foreach (var fail in new Action<DiscountCard>[] { card => card.Percent = null, card => card.Percent = 0, card => card.PriceCategory = "VIP", card => card.Type.IsCategorisedDiscount = true,
      card => card.Type.IsDiscount = false, card => card.Type.Activated = false, card => card.Type.Sections = new List<string>(), card => card.Type.ApplyOnlyInPeriod = true })
    {
      var failing = new DiscountCard { Percent = 5, Type = new DiscountType { IsDiscount = true, Activated = true } };
      fail(failing);
      Entities.Add(failing);
    }
    Assert.Equal("No cards to export were found.", Export());
    Assert.Empty(service.Organizations["org1"]);
    Assert.Equal(8, CardsLeft);
  }

  [Fact]
  public void FailuresShowTheirMessageAndLeaveTheCards()
  {
    // With no organizations, the service throws a fault whose message the dialog shows.
    Program.Setup().Organizations.Clear();
    Assert.Equal("Export failed: Unknown organization org1", Export());
    Assert.Equal(3, CardsLeft);
    Program.Setup();
    // With no host registered, ServiceCaller throws EndpointNotFoundException.
    ServiceCaller.Hosts.Clear();
    Assert.Equal("No connection to the loyalty service.", Export());
    Assert.Equal(3, CardsLeft);
    Program.Setup();
    Entities.RemoveAll(entity => entity is IikoNetSettings);
    // Without settings, the exception form appears, recognised here by its type name.
    Assert.Equal("ThreadExceptionDialog", Export());
    Assert.Equal(3, CardsLeft);
    Program.Setup();
    // An empty track is counted as an error: 2 are sent, 1 is imported and 1 fails. All 3 cards
    // remain, so no card is deleted once any error occurs.
    Entities.OfType<DiscountCard>().First().Track = "";
    Assert.Equal("Sent: 2, imported: 1, already there: 0, errors: 1.", Export());
    Assert.Equal(3, CardsLeft);
  }
}
