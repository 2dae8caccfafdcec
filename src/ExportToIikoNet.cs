/*
 * Sends qualifying discount cards to a remote guest service and, when that import reports no
 * errors, deletes them locally. Clicking export opens a long-task dialog that runs DoWork, which
 * selects the cards, maps each to a guest record and calls the service with the current
 * department's credentials from the settings. It then logs the counts and shows the outcome on the
 * form through Invoke. Failures are logged and shown by kind unless the dialog was cancelled.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using iikoNet.Service.Contracts.Front;
using iikoNet.Service.Contracts.Front.Data.Guests;
using iikoNet.Service.Contracts.Front.Exceptions;
using log4net;
using Resto.Common;
using Resto.Data;
using Resto.Framework.Common;
using Resto.Framework.Data;
using Resto.Framework.Src.WcfCommon;
using Resto.UI.Common;
using Resto.UI.Common.Controls;
using Resto.Windows.Forms.Helper;

namespace Resto.Export
{
  public partial class ExportToIikoNet : XtraForm
  {
    private ILog Log
    {
      get
      {
        return logWrapper.Log;
      }
    }

    private readonly LogWrapper logWrapper = new LogWrapper(typeof(ExportToIikoNet));

    public ExportToIikoNet()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The dialog runs DoWork while it is shown and is disposed once it closes.
    /// </summary>
    private void buttonExport_Click(object sender, EventArgs e)
    {
      using (var longTaskDialog = new LongTaskDialog {MessageText = Properties.Resources.ExportToIikoNetLongTaskDialogMessageText})
      {
        longTaskDialog.DoWork += DoWork;
        longTaskDialog.ShowDialog();
      }
    }

    /// <summary>
    /// Every message to the user is passed to the form through Invoke.
    /// </summary>
    private void DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        var settings = EntityManager.INSTANCE.GetSingleton<IikoNetSettings>();

        // A missing settings entity is thrown here and handled in the catch below, where it opens
        // the general exception form.
        if (settings == null)
          throw new NotSupportedException("Plazius settings not found");

        // A card qualifies only if it has its own nonzero percent and no price category. Its type
        // must also be an activated, non-categorised discount with no sections and no period
        // restriction.
        var cards = EntityManager.INSTANCE.GetAllNotDeleted<DiscountCard>(i =>
          i.Percent.HasValue &&
          i.Percent != 0 &&
          i.PriceCategory == null &&
          !i.Type.IsCategorisedDiscount &&
          i.Type.IsDiscount &&
          ((DiscountType)i.Type).Activated &&
          ((DiscountType)i.Type).Sections == null &&
          !((DiscountType)i.Type).ApplyOnlyInPeriod);

        // The percent is divided by 100 to give a ratio, and the card's track and local name carry
        // over unchanged.
        var importedCards = cards.Select(card => new IikoNetImportGuestInfo()
        {
          MagnetCardTrack = card.Track,
          MinDiscountRatio = card.Percent / 100,
          NickName = card.NameLocal
        }).ToList();

        // With no qualifying cards the user is told so, and neither the service call nor any
        // deletion happens.
        if (!importedCards.Any())
        {
          Invoke(new MethodInvoker(() => GuiUtil.ShowInfoMessage(this, Properties.Resources.ExportToIikoNetCardsNotFound)));
          return;
        }

        // Only the host of the configured address is passed on, and the timeout stays null when no
        // seconds are configured.
        var host = new Uri(settings.IikoNetServiceAddress).Host;
        var endpointIdentity = Config.Instance.IikoNetEndpointIdentity;
        var user = ServerSession.CurrentSession.GetCurrentUser().NameLocal;
        TimeSpan? timeoutAfter = Config.Instance.IikoNetOperationTimeoutSeconds.HasValue
          ? (TimeSpan?) TimeSpan.FromSeconds(Config.Instance.IikoNetOperationTimeoutSeconds.Value)
          : null;

        // The department's id is used both as the import target and, with its password, as the
        // credentials for the call.
        var result = ServiceCaller.Call<IIikoNetService, IikoNetImportGuestResult>(
          service => service.ImportGuestsByCardWithMarketingInfo(settings.ForCurrentDepartment.IikoNetId, importedCards, user),
          host,
          endpointIdentity,
          settings.ForCurrentDepartment.IikoNetId,
          settings.ForCurrentDepartment.Password,
          timeoutAfter);

        Log.InfoFormat("Import result: count={0}, imported={1}, exists={2}, errors={3}", importedCards.Count, result.Imported, result.Exists, result.Errors);

        // Cards are deleted locally only when no card failed to import; else, as on an exception, they stay.
        if (result.Errors == 0)
          ServiceClientFactory.UsersService.DeleteDiscountCards(cards.ToList()).CallSync();

        // Once the user cancels the long-task dialog the form may already be closing, so no
        // message is shown; the import and any deletion have still run.
        if (e.Cancel)
          return;

        Invoke(new MethodInvoker(() => GuiUtil.ShowInfoMessage(this,
          string.Format(Properties.Resources.ExportToIikoNetSuccess, importedCards.Count, result.Imported, result.Exists, result.Errors))));
      }
      catch (Exception exception)
      {
        Log.Error("ImportCards to Plazius", exception);

        // After a cancel the error is still logged but not shown.
        if (e.Cancel)
          return;

        // Service faults show their own message, communication or timeout failures show a fixed
        // connection error, and anything else opens the full exception form.
        if (exception is FaultException<IikoNetServiceFault>)
        {
          Invoke(new MethodInvoker(() => GuiUtil.ShowErrorMessage(this, string.Format(Properties.Resources.ExportToIikoNetExportFailed, exception.Message))));
        }
        else if (exception is CommunicationException || exception is TimeoutException)
        {
          Invoke(new MethodInvoker(() => GuiUtil.ShowErrorMessage(this, Properties.Resources.ExportToIikoNetConnectionError)));
        }
        else
        {
          Invoke(new MethodInvoker(() => GuiExceptionHandler.ShowExceptionForm(exception, this)));
        }
      }
    }
  }
}
