/*
 * Checks an XML file against an XSD schema, either given explicitly or found beside the executing
 * assembly under the name from settings. The single shared instance keeps the last error in one
 * field. ValidationFailed records schema violations found during the read, and the catch records
 * reader failures such as malformed XML or a missing schema. Validate throws whichever error
 * remains once both readers are closed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using VelleRex.Properties;

namespace VelleRex.Utils
{
    using System.Globalization;

    public class XmlValidator
    {
        private static XmlValidator instance;
        private XmlReaderSettings xmlSettings;
        private Exception validationException;

        private XmlValidator()
        {
        }

        public static XmlValidator Instance
        {
            // Created lazily on first access and reused afterwards, so validationException is
            // shared by all callers.
            get { return instance ?? (instance = new XmlValidator()); }
        }

        public void Validate(string xmlFilePath)
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            
            var uri = new UriBuilder(codeBase);
            // CodeBase is a file URI, so escapes such as %20 must be turned back into characters
            // before it is used as a path.
            string path = Uri.UnescapeDataString(uri.Path);
            // If the assembly folder cannot be found, the schema name is resolved relative to the
            // working directory.
            string xmlSchema = Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, VelleRex.Properties.Settings.Default.VelleRexSchema);
            Validate(xmlFilePath, xmlSchema);
        }

        public void Validate(string xmlFilePath, string xmlSchema)
        {
            // Clears the error from the previous call; without this, a valid file would throw the
            // last file's error.
            if (validationException != null)
            {
                validationException = null;
            }

            XmlTextReader txtReader = null;
            XmlReader reader = null;

            try
            {
                txtReader = new XmlTextReader(xmlFilePath);
                txtReader.XmlResolver = null;

                var settings = new XmlReaderSettings();
                // A null namespace takes the schema's own target namespace. A schema that cannot
                // be loaded throws here and lands in the catch.
                settings.Schemas.Add(null, xmlSchema);
                settings.ValidationType = ValidationType.Schema;
                // With a handler attached, violations no longer throw; they are reported to
                // ValidationFailed and reading continues.
                settings.ValidationEventHandler += this.ValidationFailed;

                reader = XmlReader.Create(txtReader, settings);

                // The body is empty because reading every node to the end is what drives
                // validation.
                do
                {
                }
                while (reader.Read());
            }
            catch (Exception e)
            {
                // validation failed!
                App.Logger.Info(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.XmlValidationError"),
                        e.Message));

                validationException = e;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (txtReader != null)
                {
                    txtReader.Close();
                }
            }

            // The error is thrown only after the finally block has closed both readers, so the
            // file is not left open.
            if (validationException != null)
            {
                throw validationException;
            }
        }

        private void ValidationFailed(object sender, ValidationEventArgs args)
        {
            App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.XmlValidationError"), args.Exception));
            // Each event overwrites the field, so only the last violation in the file is thrown.
            this.validationException = args.Exception;
        }

        /// <summary>
        /// Prepares the xmlSettings field for schema validation and adds the given schema only if
        /// the set does not already report containing it.
        /// </summary>
        private void AddValidatingSchema(string schemaPath)
        {
            if (this.xmlSettings == null)
            {
                this.xmlSettings = new XmlReaderSettings();
            }

            this.xmlSettings.ValidationType = ValidationType.Schema;

            if (!this.xmlSettings.Schemas.Contains(schemaPath))
            {
                this.xmlSettings.Schemas.Add(null, schemaPath);
            }
        }
    }
}
