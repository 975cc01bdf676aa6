/*
 * Holds one ISoftoneService that can be set once. A second Set throws, and reading SoftoneService
 * before Set throws, so query readers must run after Set. Set(null) leaves it unset.
 */
using Infrastructure.Softone.Interface;
using System;

namespace Infrastructure
{
  public class SoftoneServiceProvider : ISoftoneServiceProvider
  {
    private ISoftoneService service;

    public ISoftoneService SoftoneService
    {
      get
      {
        if (service != null)
        {
          return service;
        }
        else
        {
          throw new Exception("SoftoneService not set.");
        }
      }
    }

    public void Set(ISoftoneService softoneService)
    {
      if (service != null)
      {
        throw new Exception("SoftoneService already set.");
      }
      service = softoneService;
    }
  }
}
