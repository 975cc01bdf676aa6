// Stand-in for the ERP's .NET interface (namespace Softone), the host program that FenreNix logs in to.
// The ERP itself is not rebuilt: InitInterop takes the ERP folder from the path of xdll.dll, and Login
// builds an in-memory SQLite database (Mono.Data.Sqlite) from the script erp.sql in that folder.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Softone
{
    public class XConnectionInfo
    {
        public int CompanyId { get; internal set; }
        public int BranchId { get; internal set; }
        public int AccSchema { get; internal set; }
        public int UserId { get; internal set; }
        public int YearId { get; internal set; }
        public DateTime StartFyDate { get; internal set; }
        public DateTime EndFyDate { get; internal set; }
        public string ComputerName { get; internal set; }
    }

    public class XSupport : IDisposable
    {
        private static string erpFolder;
        private readonly SqliteConnection connection;
        private int embeddedForms;

        private XSupport(SqliteConnection connection)
        {
            this.connection = connection;
        }

        public XConnectionInfo ConnectionInfo { get; private set; }

        public static void InitInterop(int flags, string xdllPath)
        {
            if (!File.Exists(xdllPath))
            {
                throw new Interop.S1Exception("Cannot load " + xdllPath);
            }
            erpFolder = Path.GetDirectoryName(Path.GetFullPath(xdllPath));
        }

        public static XSupport Login(string xco, string username, string password, int company, int branch, DateTime date)
        {
            if (erpFolder == null)
            {
                throw new Interop.S1Exception("InitInterop was not called");
            }
            if (!string.IsNullOrEmpty(xco) && !File.Exists(xco))
            {
                throw new Interop.S1Exception("Connection file not found: " + xco);
            }
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var xSupport = new XSupport(connection);
            try
            {
                xSupport.ExecuteSQL(File.ReadAllText(Path.Combine(erpFolder, "erp.sql")));
                if (xSupport.SQL("SELECT COMPANY FROM COMPANY WHERE COMPANY = :0", company) == null)
                {
                    throw new Interop.S1Exception("Company " + company + " does not exist");
                }
                var userId = xSupport.SQL("SELECT USERS FROM USERS WHERE NAME = :0 AND PASSWORD = :1", username, password ?? "");
                if (userId == null)
                {
                    throw new Interop.S1Exception("Invalid username or password");
                }
                xSupport.ConnectionInfo = new XConnectionInfo
                {
                    CompanyId = company,
                    BranchId = branch,
                    AccSchema = branch,
                    UserId = Convert.ToInt32(userId),
                    YearId = date.Year,
                    StartFyDate = new DateTime(date.Year, 1, 1),
                    EndFyDate = new DateTime(date.Year, 12, 31),
                    ComputerName = Environment.MachineName
                };
                return xSupport;
            }
            catch
            {
                xSupport.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Binds the values as :0, :1, ... and turns T-SQL's SELECT TOP n into SQLite's LIMIT n.
        /// </summary>
        private SqliteCommand Command(string sql, object[] values)
        {
            var top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; values != null && i < values.Length; i++)
            {
                command.Parameters.AddWithValue(":" + i, values[i]);
            }
            return command;
        }

        public object SQL(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            {
                var value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        public XTable GetSQLDataSet(string sql, params object[] values)
        {
            var table = new DataTable();
            using (var command = Command(sql, values))
            using (var reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                }
                var row = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(row);
                    table.Rows.Add(row);
                }
            }
            return new XTable(table);
        }

        public int ExecuteSQL(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        public void Warning(string message)
        {
            Console.Error.WriteLine(message);
        }

        public string CallWebService(string url, string request, out string contentType)
        {
            using (var client = new WebClient())
            {
                var answer = client.UploadString(url, request);
                contentType = client.ResponseHeaders[HttpResponseHeader.ContentType];
                return answer;
            }
        }

        // The embedded-form, command and module members: they run here (Mono's Windows Forms answers
        // the wrappers' SendMessage calls), as the plainest forms that let that code run. A module's
        // tables are real: see XModule.GetTable.
        public string CallWebService(string request, out string contentType)
        {
            contentType = string.Empty;
            return string.Empty;
        }

        public int CreateEmbeddedForm(string objectName, object host, ref XModule module)
        {
            module = new XModule(this);
            return ++embeddedForms;
        }

        public int CreateEmbeddedForm(string objectName, object host)
        {
            return ++embeddedForms;
        }

        public int DestroyEmbeddedForm(int handle)
        {
            // The handle is ignored in this stub and 1 is always given, whereas the ERP closes
            // that form.
            return 1;
        }

        public int AccessDlg(string command)
        {
            return 0;
        }

        public int ExecS1Command(string command)
        {
            // No command runs in this stub and 0 is always given, unlike the ERP, which runs it.
            return 0;
        }

        public XModule CreateModule(string name)
        {
            // The name is ignored in this stub, where the ERP opens the module of that name.
            return new XModule(this);
        }

        public object GetStockObj(string name, bool autoCreate)
        {
            return null;
        }

        public object CallPublished(object module, string name, params object[] values)
        {
            // This stub calls nothing and always gives null, where the ERP runs the module's
            // published function.
            return null;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    public class XTable
    {
        private readonly DataTable table;

        public XTable(DataTable table)
        {
            this.table = table;
        }

        public DataTable CreateDataTable(bool withData)
        {
            return withData ? table.Copy() : table.Clone();
        }

        public XRow Current => table.Rows.Count == 0 ? null : new XRow(table.Rows[0]);
    }

    public class XRow
    {
        private readonly DataRow row;

        public XRow(DataRow row)
        {
            this.row = row;
        }

        public object this[string name]
        {
            get { return row[name]; }
            set { row[name] = value; }
        }

        public void Edit(int mode)
        {
            row.BeginEdit();
        }

        public void Post()
        {
            row.EndEdit();
        }

        public void Delete()
        {
            row.Delete();
        }
    }

    public enum ModuleState
    {
        msClosed,
        msBrowse,
        msEdit
    }

    public class XEventArgs : EventArgs
    {
    }

    public delegate void XEventDlg(object sender, XEventArgs e);

    public class XModule
    {
        private readonly XSupport xSupport;
        private readonly Dictionary<string, XTable> tables = new Dictionary<string, XTable>();
        private readonly Dictionary<string, XEventDlg> events = new Dictionary<string, XEventDlg>();

        public XModule(XSupport xSupport)
        {
            this.xSupport = xSupport;
        }

        public ModuleState State { get; set; }

        /// <summary>
        /// The module's record of the ERP table of that name: its columns in the login's database, with
        /// one new row that is Current. A table the database lacks is refused.
        /// </summary>
        public XTable GetTable(string name)
        {
            if (!tables.ContainsKey(name))
            {
                var columns = xSupport.GetSQLDataSet("SELECT name FROM pragma_table_info(:0)", name).CreateDataTable(true);
                if (columns.Rows.Count == 0)
                {
                    throw new Interop.S1Exception("Table " + name + " does not exist");
                }
                var table = new DataTable(name);
                foreach (DataRow column in columns.Rows)
                {
                    table.Columns.Add((string)column[0], typeof(object));
                }
                table.Rows.Add(table.NewRow());
                tables[name] = new XTable(table);
            }
            return tables[name];
        }

        public void SetEvent(string name, XEventDlg handler)
        {
            // Handlers are stored but never raised in this stub. The ERP calls them on the
            // module's events.
            events[name] = handler;
        }

        public void AddXCode(TXCode code)
        {
            code.XModule = this;
            code.XSupport = xSupport;
            code.Initialize();
        }
    }

    public abstract class TXCode
    {
        public XModule XModule { get; internal set; }
        public XSupport XSupport { get; internal set; }

        public virtual void Initialize()
        {
        }
    }
}

namespace Softone.Interop
{
    public class S1Exception : Exception
    {
        public S1Exception(string message) : base(message)
        {
        }
    }
}
