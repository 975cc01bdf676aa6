/*
 * Runs Softone interop setup once per instance. Initialize loads xdll.dll from the configured
 * folder under a lock and wraps any load failure in InitializerException. The flag is set only on
 * success, so a failed call can be retried.
 */
using Infrastructure.Softone.Interface;
using Infrastructure.Softone.Interface.Exceptions;
using FenreNix.Infrastructure;
using Softone;
using System;
using System.IO;

namespace Infrastructure.Softone
{

  public class SoftoneInitializer : ISoftoneInitializer
  {
    private bool initialized;
    private object locker;

    public SoftoneInitializer()
    {
      initialized = false;
      locker = new object();
    }

    public bool Initialized => initialized;

    public void Initialize(ISoftoneConfiguration configuration)
    {
      lock (locker)
      {
        lock (locker)
        {
          // Callers that arrive after a successful run return here without reading the
          // configuration.
          if (initialized) return;


          string xdllFilePath = Path.Combine(configuration.SoftoneFolderPath, @"xdll.dll");
          try
          {
            global::Softone.XSupport.InitInterop(0, xdllFilePath);
          }
          catch (Exception ex)
          {
            throw new InitializerException("Δεν μπόρεσε να αρχικοποιηθεί το xdll.dll (InitInterop) από " + xdllFilePath, ex);
          }

          initialized = true;
        }
      }
    }

  }
}
