// The host application's part: the server's entities, the current user and the loyalty service in
// memory, then the export dialog shown as the application shows it.
using System;
using System.Collections.Generic;
using iikoNet.Service.Contracts.Front;
using iikoNet.Service.Contracts.Front.Data.Guests;
using log4net.Config;
using Resto.Data;
using Resto.Framework.Data;
using Resto.Framework.Src.WcfCommon;

namespace Resto.Export.Example
{
  public static class Program
  {
    [STAThread]
    public static void Main()
    {
      BasicConfigurator.Configure();
      Setup();
      using (var form = new ExportToIikoNet())
        form.ShowDialog();
    }

    public static InMemoryIikoNetService Setup()
    {
      var entities = EntityManager.INSTANCE.Entities;
      entities.Clear();
      entities.Add(new IikoNetSettings
      {
        IikoNetServiceAddress = "http://localhost:8301/loyalty",
        ForCurrentDepartment = new DepartmentIikoNetSettings { IikoNetId = "department-1", Password = "secret" }
      });
      ServerSession.CurrentSession.CurrentUser = new User { NameLocal = "Administrator" };
      var flat = new DiscountType { IsDiscount = true, Activated = true };
      entities.Add(new DiscountCard { Track = "1001", NameLocal = "Anna", Percent = 10, Type = flat });
      entities.Add(new DiscountCard { Track = "1002", NameLocal = "Boris", Percent = 15, Type = flat });
      entities.Add(new DiscountCard { Track = "1003", NameLocal = "Happy hour", Percent = 20, Type = new DiscountType { IsDiscount = true, Activated = true, ApplyOnlyInPeriod = true } });
      var service = new InMemoryIikoNetService();
      service.Organizations["department-1"] = new Dictionary<string, IikoNetImportGuestInfo>();
      ServiceCaller.Hosts.Clear();
      ServiceCaller.Hosts["localhost"] = service;
      return service;
    }
  }
}
