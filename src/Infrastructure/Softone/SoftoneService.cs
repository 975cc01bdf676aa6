/*
 * Bundles the operations and presentation services over one SoftoneLib, which this service owns.
 * Dispose first processes window messages already queued on this thread, then disposes the
 * library. Forms and operations from this service should therefore not be used after it is
 * disposed.
 */
using System.Windows.Forms;
using Infrastructure.Softone.Interface;
using Infrastructure.Softone.Interface.Presentation;
using Infrastructure.Softone.Presentation;

namespace Infrastructure.Softone
{
    public class SoftoneService : ISoftoneService
    {
        private readonly SoftoneLib SoftoneLib;

        public SoftoneService(SoftoneLib SoftoneLib)
        {
            this.SoftoneLib = SoftoneLib;
            this.CommonOperations = new SoftoneOperations(SoftoneLib);
            this.Presentation = new SoftonePresentation(SoftoneLib);
        }

        public ISoftonePresentation Presentation { get; }

        public ISoftoneOperations CommonOperations { get; }

        public void Dispose()
        {
            // Queued messages are handled while the library is still alive, before it is torn
            // down.
            Application.DoEvents();
            SoftoneLib.Dispose();
        }
    }
}
