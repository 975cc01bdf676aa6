/*
 * Reads data for the application, scans for errors, loads XML and resolves a trader id.
 */
using Softone;
using System;
using System.Data;

namespace Infrastructure
{
    public interface IS1RoDataReader
    {
        void ReadData();
        /// <summary>
        /// This overload returns an XTable built from the given SoftoneFilters, while the
        /// parameterless one returns nothing.
        /// </summary>
        XTable ReadData(SoftoneFilters filter);
        void ReadDataAutorun();
        Tuple<DataSet, DataTable> ReadDataScanErrors();
        /// <summary>
        /// Takes a DataSet, the same type as Item1 of the ReadDataScanErrors result.
        /// </summary>
        Tuple<DataSet, DataTable> ReadDataScanErrorsDetails(DataSet ds);
        void ReadXml(string filePath);
        /// <summary>
        /// Subscribers receive progress updates raised while reading.
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        string GetTrdrId(string afm, int country, int countryType, string shorcut, int cmpMode, int trdr, string trdrCode, int vatsts, int gsismd);
    }
}
