/*
 * Builds the list that decides which named queries run. Each dictionary entry maps a checkbox to
 * its query names. Six header names always map to themselves with MustRun set. GetSqlQueries keeps
 * only the queries whose name, ignoring case, appears in a mapping with MustRun true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure
{
  public class SqlQueryMappings : ISqlQueryMappings
  {
    public IEnumerable<SqlQueryMapping> GetMappings()
    {
      var alwaysEnabledCheckboxNames = new List<string> { "HeaderGetSoftOneVersion", "HeaderGetSoftOneFISPRD", "CompanyHeader",
        "CompanyHeaderAddresses","CompanyHeaderContacts","CompanyHeaderBankAccounts"};

      // Names are matched later ignoring case, so PAYMENTS and UOMTABLE match section names in any
      // case. Owners is listed under PhysicalStock and under its own key. A query enabled by both
      // is still returned only once, because the filter checks each query a single time.
      var checkboxToSQLMapping = new Dictionary<string, List<string>>
            {
              { "Customers", new List<string>{ "Customers", "CustomerBalance", "CustomerAddress","CustomerBankAccounts"} },
              { "Suppliers", new List<string>{ "Suppliers", "SupplierBalance", "SupplierAddress"} },
              { "Inventory", new List<string>{ "Products"} },
              { "PhysicalStock", new List<string>{ "PhysicalStock", "Owners" } },
              { "GlAccounts", new List<string>{ "Accounts" } },
              { "SalesInvoices", new List<string>{ "SalesDocuments", "SalesDocumentsLines" } },
              { "PurchasesInvoices", new List<string>{ "PurchaseDocuments", "PurchaseDocumentsLines" } },
              { "Payments", new List<string>{ "PAYMENTS", "PAYMENTLINES" } },
              { "MovementOfGoods", new List<string>{ "Movementofgoods", "MovementofGoodsLines"} } ,
              { "GlEntries", new List<string>{ "GeneralLedgerEntriesJournal", "GeneralLedgerEntriesTransaction", "GeneralLedgerEntriesTransactionLines"} },
              { "Assets", new List<string>{ "Assets", "AssetsSuppliers","AssetsSuppliersAddress","AssetsValuations", "AssetsTransactions"} },
              { "TaxTable", new List<string>{"TaxTableEntry", "TaxTableCodeDetails"} },
              { "UomTable", new List<string>{"UOMTABLE"} },
              { "AnalysisTypeTable", new List<string>{"AnalysisTable" } },
              { "MovementTypeTable", new List<string>{ "MovementType"} } ,
              { "Owners", new List<string>{ "Owners" } }
            };

      // While this list is empty, no dictionary entry gets MustRun, so only the header queries
      // pass the filter. Adding a key here, in any case, turns its whole group of queries on.
      var selectedProperties = new List<string> { };

      // The sequence is lazy and is rebuilt on each enumeration. The filter in GetSqlQueries
      // enumerates it again for every query it checks.
      return checkboxToSQLMapping.Select(x => new SqlQueryMapping
      {
        CheckboxName = x.Key,
        SqlTableNames = x.Value,
        MustRun = selectedProperties.Contains(x.Key, StringComparer.InvariantCultureIgnoreCase),
      }
      ).Concat(alwaysEnabledCheckboxNames.Select(x => new SqlQueryMapping
      {
        CheckboxName = x,
        SqlTableNames = new List<string>() { x },
        MustRun = true
      }
      )
      );
    }
  }
}
