using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Windows;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// The model for the test tab view.
    /// </summary>
    class TestTabModel : ModelBase
    {
        /// <summary>
        /// The command strings with labels.
        /// </summary>
        IDictionary<int, Tuple<string, string>> commands;

        /// <summary>
        /// Saves the index of the selected command.
        /// </summary>
        private int selectedCommandIndex;

        /// <summary>
        /// If the input file specification is enabled.
        /// </summary>
        private bool inputEnablement;

        /// <summary>
        /// The input file.
        /// </summary>
        private string inputFile;

        /// <summary>
        /// The output file.
        /// </summary>
        private string outputFile;

        /// <summary>
        /// Saves if the test execution is enabled.
        /// </summary>
        private bool _isExecuteEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestTabModel" /> class.
        /// </summary>
        public TestTabModel()
            : base(App.GetResourceManager())
        {
            this.commands = new Dictionary<int, Tuple<string, string>>();
            this.commands.Add(
                0,
                new Tuple<string, string>(
                    this.localize["Command.Information"],
                    NonTranslatableResources.Command_Information_Symbol));
            this.commands.Add(
                1,
                new Tuple<string, string>(
                    this.localize["Command.Send"],
                    NonTranslatableResources.Command_Send_Symbol));
            this.commands.Add(
                2,
                new Tuple<string, string>(
                    this.localize["Command.Receive"],
                    NonTranslatableResources.Command_Receive_Symbol));
            this.commands.Add(
                3,
                new Tuple<string, string>(
                    this.localize["Command.Online"],
                    NonTranslatableResources.Command_Online_Symbol));

            this.SelectedCommandIndex = 0;
        }

        /// <summary>
        /// Gets the radio button labels.
        /// </summary>
        public string[] RadioButtonLabels
        {
            get
            {
                return new string[] 
                {
                    (this.commands.ElementAt(0).Value.Item1),
                    (this.commands.ElementAt(1).Value.Item1),
                    (this.commands.ElementAt(2).Value.Item1),
                    (this.commands.ElementAt(3).Value.Item1)
                };
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected command.
        /// </summary>
        /// <value>
        /// The index of the selected command.
        /// </value>
        public int SelectedCommandIndex
        {
            get
            {
                return this.selectedCommandIndex;
            }

            set
            {
                this.selectedCommandIndex = value;
                this.OnPropertyChanged("SelectedCommandIndex");
            }
        }

        /// <summary>
        /// Gets or sets the input enablement.
        /// </summary>
        /// <value>
        /// The input enablement.
        /// </value>
        public bool InputEnablement
        {
            get
            {
                return this.inputEnablement;
            }

            set
            {
                this.inputEnablement = value;
                this.OnPropertyChanged("InputEnablement");
            }
        }

        /// <summary>
        /// Gets or sets the input file.
        /// </summary>
        /// <value>
        /// The input file.
        /// </value>
        public string InputFile
        {
            get
            {
                return this.inputFile;
            }

            set
            {
                this.inputFile = value;
                this.OnPropertyChanged("InputFile");
                this.CheckIfExecuteEnabled();
            }
        }

        /// <summary>
        /// Gets or sets the output file.
        /// </summary>
        /// <value>
        /// The output file.
        /// </value>
        public string OutputFile
        {
            get
            {
                return this.outputFile;
            }

            set
            {
                this.outputFile = value;
                this.OnPropertyChanged("OutputFile");
                this.CheckIfExecuteEnabled();
            }
        }

        /// <summary>
        /// Checks if the execute button should be enabled.
        /// </summary>
        private void CheckIfExecuteEnabled()
        {
            if (this.SelectedCommandIndex == 0) // only output is needed for information command
            {
                this.IsExecuteEnabled = !(string.IsNullOrEmpty(this.OutputFile));
            }
            else
            {
                this.IsExecuteEnabled = (!string.IsNullOrEmpty(this.InputFile)) && (!string.IsNullOrEmpty(this.OutputFile));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is execute enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is execute enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsExecuteEnabled
        {
            get
            {
                return this._isExecuteEnabled;
            }

            set
            {
                this._isExecuteEnabled = value;
                this.OnPropertyChanged("IsExecuteEnabled");
            }
        }

        /// <summary>
        /// Handles the CommandIndex_Changed event.
        /// </summary>
        public void CommandIndex_Changed(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            this.SelectedCommandIndex = e.NewValue;
            if (this.SelectedCommandIndex == 0)
            {
                this.InputEnablement = false;
            }
            else
            {
                this.InputEnablement = true;
            }

            this.CheckIfExecuteEnabled();
        }

        /// <summary>
        /// Called when search button of input file is clicked.
        /// </summary>
        public void InputFileSearch_Clicked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.FileName = localize["Test.InputFileName"];
            fileDialog.DefaultExt = NonTranslatableResources.Test_FileExtension;
            fileDialog.Filter = localize["Test.ExtensionFilterLabel"]
                + NonTranslatableResources.Test_ExtensionFilter;
            var result = fileDialog.ShowDialog();
            if (result == true)
            {
                this.InputFile = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Called when search button of output file is clicked.
        /// </summary>
        public void OutputFileSearch_Clicked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.FileName = localize["Test.OutputFileName"];
            fileDialog.DefaultExt = NonTranslatableResources.Test_FileExtension;
            fileDialog.Filter = localize["Test.ExtensionFilterLabel"]
                + NonTranslatableResources.Test_ExtensionFilter;
            fileDialog.CheckPathExists = false;
            fileDialog.CheckFileExists = false;
            var result = fileDialog.ShowDialog();
            if (result == true)
            {
                this.OutputFile = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Called when execute button is clicked.
        /// </summary>
        public void TestExecute_Clicked(object sender, RoutedEventArgs e)
        {
            List<string> commandParams = new List<string>();
            commandParams.Add(this.commands[this.SelectedCommandIndex].Item2);

            if ((this.SelectedCommandIndex != 0) && (!string.IsNullOrEmpty(this.InputFile)))
            {
                commandParams.Add("\"" + this.InputFile.Replace("\"", "") + "\"");
            }

            if (!string.IsNullOrEmpty(this.OutputFile))
            {
                commandParams.Add("\"" + this.OutputFile.Replace("\"", "") + "\"");
            }

            string paramString = string.Join(" ", commandParams.ToArray());
            string exe = null;
            object registryValue = Registry.GetValue(
                NonTranslatableResources.InstallationRegistryKey,
                NonTranslatableResources.Registry_Filename,
                null);
            if (registryValue is string)
            {
                exe = registryValue as string;
            }

            if (exe == null)
            {
                App.Logger.Error(this.localize["Exception.TestExecution.Message"]);
                MessageBox.Show(
                    this.localize["Exception.TestExecution.Message"],
                    this.localize["Exception.TestExecution.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            try
            {
                App.Logger.Info(
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        this.localize["Program.Call"],
                        paramString));
                ProcessStartInfo start = new ProcessStartInfo();
                start.WorkingDirectory = Path.GetDirectoryName(exe) ?? string.Empty;
                start.FileName = exe;
                start.Arguments = paramString;
                Process.Start(start);
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.Message);
                MessageBox.Show(
                    this.localize["Exception.TestExecution.Message"],
                    this.localize["Exception.TestExecution.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
        }
    }
}
