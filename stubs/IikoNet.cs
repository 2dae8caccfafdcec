// Stand-in for the loyalty service: its contracts, and the service itself in memory.
using System.Collections.Generic;
using System.ServiceModel;
using iikoNet.Service.Contracts.Front.Data.Guests;
using iikoNet.Service.Contracts.Front.Exceptions;

namespace iikoNet.Service.Contracts.Front
{
  public interface IIikoNetService
  {
    IikoNetImportGuestResult ImportGuestsByCardWithMarketingInfo(string organizationId, List<IikoNetImportGuestInfo> guests, string user);
  }

  public class InMemoryIikoNetService : IIikoNetService
  {
    public readonly Dictionary<string, Dictionary<string, IikoNetImportGuestInfo>> Organizations = new Dictionary<string, Dictionary<string, IikoNetImportGuestInfo>>();

    public IikoNetImportGuestResult ImportGuestsByCardWithMarketingInfo(string organizationId, List<IikoNetImportGuestInfo> guests, string user)
    {
      if (!Organizations.TryGetValue(organizationId, out var known))
        throw new FaultException<IikoNetServiceFault>(new IikoNetServiceFault(), "Unknown organization " + organizationId);
      var result = new IikoNetImportGuestResult();
      foreach (var guest in guests)
      {
        if (string.IsNullOrEmpty(guest.MagnetCardTrack))
          result.Errors++;
        else if (known.ContainsKey(guest.MagnetCardTrack))
          result.Exists++;
        else
        {
          known.Add(guest.MagnetCardTrack, guest);
          result.Imported++;
        }
      }
      return result;
    }
  }
}

namespace iikoNet.Service.Contracts.Front.Data.Guests
{
  public class IikoNetImportGuestInfo
  {
    public string MagnetCardTrack, NickName;
    public decimal? MinDiscountRatio;
  }

  public class IikoNetImportGuestResult
  {
    public int Imported, Exists, Errors;
  }
}

namespace iikoNet.Service.Contracts.Front.Exceptions
{
  public class IikoNetServiceFault { }
}
