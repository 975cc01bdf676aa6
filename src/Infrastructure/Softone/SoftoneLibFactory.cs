/*
 * Builds logged-in SoftoneLib instances. Each Create first makes sure interop is initialized. It
 * then logs in with the configured XCO file, or with an empty path when none is set. Login
 * failures are rethrown as SoftoneLibException, carrying the inner message and every login
 * parameter except the password.
 */
using Infrastructure.Softone.Interface;
using Infrastructure.Softone.Interface.Exceptions;
using FenreNix.Infrastructure;
using Softone;
using System;
using System.Windows.Forms;

namespace Infrastructure.Softone
{
  public class SoftoneLibFactory
  {
    private readonly ISoftoneConfiguration configuration;
    private readonly ISoftoneInitializer initializer;
    public SoftoneLibFactory(ISoftoneConfiguration configuration, ISoftoneInitializer initializer)
    {
      this.configuration = configuration;
      this.initializer = initializer;
    }

    public SoftoneLib CreateDefault()
    {
      // Uses fixed login values, with the current date and time as the login date.
      return Create("Admin", "", 1000, 1000, DateTime.Now);
    }

    public SoftoneLib Create(string username, string password, int codeCompany, int codeBranch, DateTime date)
    {
      global::Softone.XSupport xSupport;

      // Returns at once when interop is already initialized. Throws InitializerException before
      // any login when xdll.dll cannot be loaded.
      initializer.Initialize(configuration);

      try
      {
        // A path made only of whitespace also counts as unset and falls back to the empty path.
        if (string.IsNullOrWhiteSpace(configuration.XCOFilePath))
        {
          xSupport = global::Softone.XSupport.Login(string.Empty, username, password, codeCompany, codeBranch, date);
        }
        else
        {
          xSupport = global::Softone.XSupport.Login(configuration.XCOFilePath, username, password, codeCompany, codeBranch, date);
        }
      }
      catch (Exception ex)
      {
        throw new SoftoneLibException
        (
          string.Format
          (
            @"{0}{1}{2}Δεν μπορεί να δημιουργηθεί SoftoneLib για xco:{3}, username:{4}, codeCompany:{5}, codeBranch:{6}, date:{7}",
            ex.Message,
            Environment.NewLine,
            Environment.NewLine,
            configuration.XCOFilePath,
            username,
            codeCompany,
            codeBranch,
            date.ToLongDateString()
          ),
          ex
        );
      }




      return new SoftoneLib(xSupport);
    }

  }
}
