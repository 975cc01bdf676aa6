/*
 * Checks two parts of the general setup. First, S1InitGlobals.Initialize takes a start type, the
 * support object and a provider holding a logged-in service, and afterwards Globals.DataService()
 * returns the data service class for that start type, bound to the logged-in company. Second, the
 * string helpers in Utils give fixed outputs for one text that contains a non-ASCII letter.
 */
using FenreNix.DataServices;
using FenreNix.Forms;
using FenreNix.General;
using Infrastructure;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class GeneralTests
    {
        [Fact]
        public void Initialize_makes_the_data_service_of_the_start_type_give_the_logged_in_company()
        {
            using (var service = Login())
            using (var mainForm = new MainForm())
            {
                var provider = new SoftoneServiceProvider();
                // The provider must hold the service before Initialize runs, because Initialize
                // receives both the provider and the support object taken from that same service.
                provider.Set(service);
                var xSupport = service.CommonOperations.GetXSupport();
                var globals = new S1InitGlobals();

                Assert.True(globals.Initialize(AppStartType.EXE, xSupport, provider, mainForm).Result);
                Assert.IsType<DataServiceEXE>(Globals.DataService());
                Assert.Equal(1000, Globals.DataService().GetCompanyId());
                Assert.Equal("Demo Company SRL", Globals.DataService().GetCompanyName().Result);

                // A second Initialize on the same globals with DLL switches what
                // Globals.DataService() returns, so the data service is one shared global; the
                // company id stays 1000 because both calls reuse the same login.
                globals.Initialize(AppStartType.DLL, xSupport, provider, mainForm).Wait();
                Assert.IsType<DataServiceDLL>(Globals.DataService());
                Assert.Equal(1000, Globals.DataService().GetCompanyId());
            }
        }

        [Fact]
        public void The_string_helpers_give_the_hex_of_a_text_and_the_text_of_its_bytes()
        {
            // StringToHexOld and StringToBinary give different strings for the same text, so one
            // cannot stand in for the other.
            Assert.Equal("0x496121969", Utils.StringToHexOld("Iași"));
            Assert.Equal("0x49611969", Utils.StringToBinary("Iași"));
            Assert.Equal("Ia?i", Utils.BinaryToString(new byte[] { 0x49, 0x61, 0xC8, 0x69 }));
        }
    }
}
