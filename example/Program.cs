// The host application's part: the server's data and the loyalty service in memory, then the dialog.
using System;
using System.Collections.Generic;
using iikoNet.Service.Contracts.Front;
using iikoNet.Service.Contracts.Front.Data.Guests;
using Resto.Data;
using Resto.Framework.Data;
using Resto.Framework.Src.WcfCommon;

namespace Resto.Export.Example
{
  public static class Program
  {
    /// <summary>
    /// Windows Forms dialogs expect a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    public static void Main()
    {
      // Sends log4net output to the console with a default layout.
      log4net.Config.BasicConfigurator.Configure();
      Setup();
      new ExportToIikoNet().ShowDialog();
    }

    /// <summary>
    /// Resets the shared static state to a known starting point on every call, so each test can
    /// start from it, and returns the service so callers can seed or inspect its guests.
    /// </summary>
    public static InMemoryIikoNetService Setup()
    {
      // All three cards share this one type object, so changing a field on it changes it for every
      // card.
      var flat = new DiscountType { IsDiscount = true, Activated = true };
      // Clearing first keeps repeated calls from adding a second settings object or user, which
      // would make GetSingleton's SingleOrDefault throw.
      EntityManager.INSTANCE.Entities.Clear();
      EntityManager.INSTANCE.Entities.AddRange(new object[]
      {
        new IikoNetSettings { IikoNetServiceAddress = "http://localhost:8301/", ForCurrentDepartment = ("org1", "secret") },
        new User { NameLocal = "Admin" },
        new DiscountCard { Track = "1001", NameLocal = "Anna", Percent = 10, Type = flat },
        new DiscountCard { Track = "1002", NameLocal = "Boris", Percent = 15, Type = flat },
        new DiscountCard { Track = "1003", NameLocal = "Zero", Percent = 0, Type = flat }
      });
      var service = new InMemoryIikoNetService();
      // Without this entry the service throws a fault for unknown organization "org1", the id
      // given in the settings above.
      service.Organizations["org1"] = new Dictionary<string, IikoNetImportGuestInfo>();
      ServiceCaller.Hosts.Clear();
      // ServiceCaller looks services up by the exact host string it is given, and "localhost" is
      // the host in the settings address.
      ServiceCaller.Hosts["localhost"] = service;
      return service;
    }
  }
}
