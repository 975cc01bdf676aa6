/*
 * Stores the Softone folder path and an Xco whose FilePath is exposed as XCOFilePath. Initialized
 * turns true only after InitFolder; SetXco is separate, and without it XCOFilePath is null.
 */
using Infrastructure.Softone.Interface;
using FenreNix.Infrastructure;

namespace Infrastructure.Softone
{
  public class SoftoneConfiguration : ISoftoneConfiguration
  {
    private Xco xco;

    private bool initialized;

    public void InitFolder(string softoneFolderPath)
    {
      SoftoneFolderPath = softoneFolderPath;

      initialized = true;
    }
    public void SetXco(Xco _xco)
    {
      this.xco = _xco;

    }

    public string SoftoneFolderPath { get; private set; }
    public string XCOFilePath => xco?.FilePath;

    public bool Initialized => initialized;
  }
}
