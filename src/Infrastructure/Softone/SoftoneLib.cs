/*
 * Wraps a logged-in XSupport session; disposing the wrapper disposes that XSupport.
 */
using System;

namespace Infrastructure.Softone
{
  public class SoftoneLib : IDisposable
  {
    public global::Softone.XSupport XSupport { get; private set; }

    public SoftoneLib(global::Softone.XSupport xSupport)
    {
      XSupport = xSupport;
    }

    public void Dispose()
    {
      XSupport.Dispose();
    }
  }
}
