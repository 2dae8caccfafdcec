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
    public string IikoNetServiceAddress;
    public (string IikoNetId, string Password) ForCurrentDepartment;
  }

  public class DiscountCard
  {
    public string Track, NameLocal, PriceCategory;
    public decimal? Percent;
    public DiscountType Type;
  }

  public class DiscountType
  {
    public bool IsCategorisedDiscount, IsDiscount, Activated, ApplyOnlyInPeriod;
    public List<string> Sections;
  }

  public class User
  {
    public string NameLocal;
  }
}

namespace Resto.Framework.Data
{
  public class EntityManager
  {
    public static readonly EntityManager INSTANCE = new EntityManager();
    public readonly List<object> Entities = new List<object>();

    public T GetSingleton<T>() => Entities.OfType<T>().SingleOrDefault();

    public List<T> GetAllNotDeleted<T>(Func<T, bool> predicate) => Entities.OfType<T>().Where(predicate).ToList();
  }

  public class ServerSession
  {
    public static readonly ServerSession CurrentSession = new ServerSession();

    public User GetCurrentUser() => EntityManager.INSTANCE.GetSingleton<User>();
  }
}

namespace Resto.Common
{
  public class Config
  {
    public static readonly Config Instance = new Config();
    public string IikoNetEndpointIdentity;
    public int? IikoNetOperationTimeoutSeconds;
  }

  public static class ServiceClientFactory
  {
    public static readonly UsersService UsersService = new UsersService();

    public static void CallSync(this Action call) => call();
  }

  public class UsersService
  {
    public Action DeleteDiscountCards(List<DiscountCard> cards) => () => EntityManager.INSTANCE.Entities.RemoveAll(cards.Contains);
  }
}

namespace Resto.Framework.Common
{
  public class LogWrapper
  {
    public readonly ILog Log;

    public LogWrapper(Type type) => Log = LogManager.GetLogger(type);
  }
}

namespace Resto.Framework.Src.WcfCommon
{
  public static class ServiceCaller
  {
    public static readonly Dictionary<string, object> Hosts = new Dictionary<string, object>();

    public static TResult Call<TService, TResult>(Func<TService, TResult> call, string host, string endpointIdentity, string login, string password, TimeSpan? timeoutAfter)
    {
      if (!Hosts.TryGetValue(host, out var service))
        throw new EndpointNotFoundException("No service at " + host);
      return call((TService)service);
    }
  }
}
