using FenreNix.General;
using Softone;

namespace FenreNix.DataServices
{
    /// <summary>
    /// Reads the session's values from the XSupport of the host that loads the plug-in.
    /// </summary>
    public class DataServiceDLL : DataServiceEXE
    {
        protected override XSupport XSupport => GlobalsDLL.xSupport;
    }
}
