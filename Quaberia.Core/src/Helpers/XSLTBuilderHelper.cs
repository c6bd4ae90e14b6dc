/*
 * Checks whether the XSLT Builder extension is installed and launches it for a task. IsInstalled
 * requires all seven listed files in a fixed install folder. Launch writes the task as XML to a
 * uniquely named .xbt file in the temp folder and makes sure the workflow's working directory
 * exists. It then starts the builder with both paths as quoted arguments and returns without
 * waiting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Quaberia.Core.Helpers;
using Quaberia.Core.Serializers;

namespace Quaberia.Core.Helpers
{
    public static class XSLTBuilderHelper
    {
        private const string XSLTBuilderTempFileExtension = "xbt";


        private static bool XsltBuilderFileExists(string filename)
        {
            return File.Exists(Path.Combine("C:\\Program Files (x86)\\Quaberia Software\\Quaberia\\2.0\\Extensions\\XSLT Builder", filename));
        }

        public static bool IsInstalled
        {
            get
            {
                return XsltBuilderFileExists("XSLT Builder.exe")
                    && XsltBuilderFileExists("XSLT Builder.exe.config")
                    && XsltBuilderFileExists("ScintillaNET.dll")
                    && XsltBuilderFileExists("Quaberia.Authentication.Core.dll")
                    && XsltBuilderFileExists("Quaberia.Authentication.UI.dll")
                    && XsltBuilderFileExists("Quaberia.Common.dll")
                    && XsltBuilderFileExists("NLog.dll");
            }
        }

        public static void Launch(Task task)
        {
            try
            {
                // GetTempFileName creates an empty file to reserve a unique name, and only its
                // base name is reused, e.g. tmp1A2B.tmp becomes tmp1A2B.xbt in the temp folder.
                var tempFile = Path.GetTempFileName();

                // We just want a valid file path, not the actual file so we delete it.
                if (File.Exists(tempFile))
                    File.Delete(tempFile);

                var xmlFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(tempFile) + "." + XSLTBuilderTempFileExtension); // Use the temp files as the base to make a unique filename.
                var workingDirectory = task.Parent.WorkingDirectory;

                var settings = new XmlWriterSettings();
                // With CheckCharacters off, the writer does not reject characters that are invalid
                // in XML.
                settings.CheckCharacters = false;
                settings.Encoding = System.Text.Encoding.UTF8;
                settings.Indent = true;

                using (FileStream fs = File.Create(xmlFile))
                {
                    using (XmlWriter writer = XmlWriter.Create(fs, settings))
                    {
                        fs.Position = 0;
                        // The task's own XML is wrapped in a Task root element.
                        writer.WriteStartElement("Task");
                        task.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                }

                if (!Directory.Exists(workingDirectory))
                {
                    Directory.CreateDirectory(workingDirectory);
                }

                Process.Start(Path.Combine(RunTime.ExtensionDirectory, "XSLT Builder", "Xslt Builder.exe"), "\"" + xmlFile + "\" \"" + workingDirectory + "\"");
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
