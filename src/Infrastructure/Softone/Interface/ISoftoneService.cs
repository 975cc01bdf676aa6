/*
 * Bundles common operations and presentation into one service that must be disposed.
 */
using Infrastructure.Softone.Interface.Presentation;
using System;

namespace Infrastructure.Softone.Interface
{
    /// <summary>
    /// Extending IDisposable lets owners release it with Dispose or a using block.
    /// </summary>
    public interface ISoftoneService : IDisposable
    {
        ISoftoneOperations CommonOperations { get; }
        ISoftonePresentation Presentation { get; }
    }
}
