// Stand-in for the back-office framework and server: its entities, settings and services in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using log4net;
using Resto.Data;
using Resto.Framework.Data;

namespace Resto.Data
{
  public class IikoNetSettings
  {
    public string IikoNetServiceAddress { get; set; }
    public DepartmentIikoNetSettings ForCurrentDepartment { get; set; }
  }

  public class DepartmentIikoNetSettings
  {
    public string IikoNetId { get; set; }
    public string Password { get; set; }
  }

  public class DiscountCard
  {
    public string Track { get; set; }
    public string NameLocal { get; set; }
    public decimal? Percent { get; set; }
    public string PriceCategory { get; set; }
    public DiscountType Type { get; set; }
  }

  public class DiscountType
  {
    public bool IsCategorisedDiscount { get; set; }
    public bool IsDiscount { get; set; }
    public bool Activated { get; set; }
    public List<string> Sections { get; set; }
    public bool ApplyOnlyInPeriod { get; set; }
  }

  public class User
  {
    public string NameLocal { get; set; }
  }
}

namespace Resto.Framework.Data
{
  // The server's entities; the host puts them in.
  public class EntityManager
  {
    public static readonly EntityManager INSTANCE = new EntityManager();

    public readonly List<object> Entities = new List<object>();

    public T GetSingleton<T>() where T : class
    {
      return Entities.OfType<T>().SingleOrDefault();
    }

    public List<T> GetAllNotDeleted<T>(Func<T, bool> predicate)
    {
      return Entities.OfType<T>().Where(predicate).ToList();
    }
  }

  public class ServerSession
  {
    public static readonly ServerSession CurrentSession = new ServerSession();

    public User CurrentUser { get; set; }

    public User GetCurrentUser()
    {
      return CurrentUser;
    }
  }
}

namespace Resto.Common
{
  public class Config
  {
    public static readonly Config Instance = new Config();

    public string IikoNetEndpointIdentity { get; set; }
    public int? IikoNetOperationTimeoutSeconds { get; set; }
  }

  public static class ServiceClientFactory
  {
    public static readonly UsersService UsersService = new UsersService();
  }

  public class UsersService
  {
    public ServiceCall DeleteDiscountCards(List<DiscountCard> cards)
    {
      return new ServiceCall(() => EntityManager.INSTANCE.Entities.RemoveAll(cards.Contains));
    }
  }

  public class ServiceCall
  {
    private readonly Action action;

    public ServiceCall(Action action)
    {
      this.action = action;
    }

    public void CallSync()
    {
      action();
    }
  }
}

namespace Resto.Framework.Common
{
  public class LogWrapper
  {
    public LogWrapper(Type type)
    {
      Log = LogManager.GetLogger(type);
    }

    public ILog Log { get; }
  }
}

namespace Resto.Framework.Src.WcfCommon
{
  // Reaches the services that the host registered in memory under their host names.
  public static class ServiceCaller
  {
    public static readonly Dictionary<string, object> Hosts = new Dictionary<string, object>();

    public static TResult Call<TService, TResult>(Func<TService, TResult> call, string host, string endpointIdentity, string login, string password, TimeSpan? timeoutAfter)
    {
      object service;
      if (!Hosts.TryGetValue(host, out service))
        throw new EndpointNotFoundException("No service at " + host);
      return call((TService)service);
    }
  }
}
