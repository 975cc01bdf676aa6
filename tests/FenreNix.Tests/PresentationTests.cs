/*
 * Exercises the ERP presentation layer and one validation hook against a session from
 * TestFolder.Login. The first test opens forms with and without preset fields, expects a
 * PresentationException when a field names a column its table lacks, and runs a command. The
 * theory attaches IntrastatValidation to a sales module, sets a code on the current INTRASTATAC
 * line and fires the shortcut handler directly.
 */
using Infrastructure.Softone.Interface.Exceptions;
using Infrastructure.Softone.Interface.Presentation;
using Infrastructure.Softone.Presentation;
using Softone;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class PresentationTests
    {
        [Fact]
        public void The_ERP_forms_and_commands_run_and_a_field_the_table_lacks_is_refused()
        {
            using (var service = Login())
            {
                var presentation = service.Presentation;

                // Each field names a table and a column plus the value to preset; both forms are
                // disposed before the failing call below.
                using (var form = presentation.CreateFormWith("CUSTOMER",
                    new S1Field { Table = "TRDR", Name = "NAME", Value = "Client SRL" }, new S1Field { Table = "TRDR", Name = "AFM", Value = "RO123456" }))
                using (var document = presentation.CreateForm("SXDOCSES"))
                {
                    Assert.IsAssignableFrom<IS1EmbeddedForm>(form);
                    Assert.IsAssignableFrom<IS1EmbeddedForm>(document);
                }
                // X_MISSING is not a column of TRDR, so CreateFormWith throws instead of returning
                // a form.
                Assert.Throws<PresentationException>(() => presentation.CreateFormWith("CUSTOMER", new S1Field { Table = "TRDR", Name = "X_MISSING", Value = 1 }));
                Assert.Equal(0, presentation.ExecuteCommand("RUNCMD"));
            }
        }

        [Theory]
        [InlineData("123456789", true)]
        [InlineData("1234567890", false)]
        public void IntrastatValidation_deletes_a_line_whose_code_is_shorter_than_ten_characters(string code, bool deleted)
        {
            using (var service = Login())
            {
                XModule module = service.CommonOperations.CreateModule("SALDOC");
                var validation = new IntrastatValidation();
                // ON_INTRASTATAC_SHORTCUT is later called by hand with the module and empty event
                // args, so nothing here depends on the ERP raising the event.
                module.AddXCode(validation);
                XTable lines = module.GetTable("INTRASTATAC");
                lines.Current["X_CODE"] = code;

                validation.ON_INTRASTATAC_SHORTCUT(module, new XEventArgs());

                // A deleted line leaves Current null: nine characters is under ten and gets
                // deleted, while ten characters stays.
                Assert.Equal(deleted, lines.Current == null);
            }
        }
    }
}
