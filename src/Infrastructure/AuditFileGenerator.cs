/*
 * Writes the session's AuditFile as XML into a folder named "xml files", placed under the
 * configured results path or else under the application startup folder. GenerateFile names each
 * file after the current time, to the second, and picks the writer by DeclarationType. D406
 * serializes straight into the file. D406T serializes to a UTF-8 string and renames d406 to d406t
 * before writing. Any other value, or no configuration provider, writes nothing.
 */
using FenreNix.Assets;
using FenreNix.Infrastructure;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Infrastructure
{
  public class AuditFileGenerator : IAuditFileGenerator
  {
    private readonly ISession session;
    private readonly DirectoryInfo dir;
    private string fileName;
    private readonly IConfigurationProvider _configurationProvider;

    public AuditFileGenerator(ISession session)
    {
      this.session = session;
      // This folder is created even when the second constructor later moves dir elsewhere;
      // CreateDirectory does nothing if the folder already exists.
      dir = Directory.CreateDirectory(Path.Combine(Application.StartupPath, "xml files"));
    }

    public AuditFileGenerator(ISession session, IConfigurationProvider configurationProvider) : this(session)
    {
      _configurationProvider = configurationProvider;
      if (!string.IsNullOrEmpty(configurationProvider?.ParamsModel?.PathResults))
      {
        dir = Directory.CreateDirectory(Path.Combine(configurationProvider?.ParamsModel?.PathResults, "xml files"));
      }
    }

    public string FilesDirectory => dir.FullName;
    public string FileName => fileName;

    public void GenerateFile()
    {
      // The name is updated even when no file gets written. Two calls within the same second reuse
      // the name, and the second call overwrites the first file.
      fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
      if (_configurationProvider?.ParamsModel?.DeclarationType == "D406")
      {
        using (Stream stream = File.Create(Path.Combine(dir.FullName, fileName + ".xml")))
        {
          XmlSerializer xSer = new XmlSerializer(typeof(AuditFile));
          xSer.Serialize(stream, session.AuditFile);
          stream.Close();
        }
      }
      if (_configurationProvider?.ParamsModel?.DeclarationType == "D406T")
      {
        File.WriteAllText(Path.Combine(dir.FullName, fileName + ".xml"), GenerateXML(session.AuditFile));
      }

    }

    private string GenerateXML<T>(T obj)
    {
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
      using (var stringWriter = new StringWriterWithEncoding(Encoding.UTF8))
      {
        xmlSerializer.Serialize(stringWriter, obj);
        if (_configurationProvider?.ParamsModel?.DeclarationType == "D406T")
        {
          // Replace is ordinal and case-sensitive, and it changes every lowercase d406 anywhere in
          // the XML text.
          return stringWriter.ToString().Replace("d406", "d406t");
        }
      }
      return "";
    }

    public sealed class StringWriterWithEncoding : StringWriter
    {
      /// <summary>
      /// Reporting UTF-8 makes XmlSerializer write encoding="utf-8" in the XML declaration, instead
      /// of the UTF-16 that a plain StringWriter reports.
      /// </summary>
      public override Encoding Encoding { get; }

      public StringWriterWithEncoding(Encoding encoding)
      {
        Encoding = encoding;
      }
    }

  }
}
