/*
 * Checks which driver each factory builds for a simulated model and connection. Each test points
 * OBBERA_DEVICE at a sample, calls CreateInstance and compares the class name of the returned
 * driver, with null where no driver is expected. Each factory accepts only certain model and
 * connection pairs, which the table rows list, and both return null when nothing is connected.
 * When two analysers are found on USB, a SelectSerialNumberDialog appears, and the choice made in
 * it decides which driver is built.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElnoRex.Obbera330Factory;
using ElnoRex.Obbera330General;
using Obbera.Base;
using Xunit;

namespace Drivers.Tests
{
    public class FactoryTests : SimulatedAnalyser
    {
        /// <summary>
        /// FactoryObbera330 finds a 320 over Bluetooth and gives it the Obbera330_2010 driver, but
        /// returns null for a 320 over USB or serial.
        /// </summary>
        [Theory]
        [InlineData("330-2004", Obbera330Connection.Usb, "Obbera330")]
        [InlineData("330-2010", Obbera330Connection.Usb, "Obbera330_2010")]
        [InlineData("320", Obbera330Connection.Usb, null)]
        [InlineData("330-2004", Obbera330Connection.LegacyUsb, "Obbera330")]
        [InlineData("330-2004", Obbera330Connection.Bluetooth, "Obbera330")]
        [InlineData("330-2010", Obbera330Connection.Bluetooth, "Obbera330_2010")]
        [InlineData("320", Obbera330Connection.Bluetooth, "Obbera330_2010")]
        [InlineData("330-2004", Obbera330Connection.Serial, "Obbera330")]
        [InlineData("330-2010", Obbera330Connection.Serial, "Obbera330_2010")]
        [InlineData("320", Obbera330Connection.Serial, null)]
        public void Factory330_CreatesTheDriverOfTheAnalyserFound(string model, Obbera330Connection connection, string driver)
        {
            Connect(model);
            Obbera330General device = FactoryObbera330.CreateInstance(ProgramType.Standalone, connection, false, 1);
            Assert.Equal(driver, device == null ? null : device.GetType().Name);
        }

        [Theory]
        [InlineData("320", Obbera320Connection.Usb, "Obbera320")]
        [InlineData("330-2010", Obbera320Connection.Usb, null)]
        [InlineData("320", Obbera320Connection.Bluetooth, "Obbera320")]
        [InlineData("330-2004", Obbera320Connection.Bluetooth, null)]
        [InlineData("320", Obbera320Connection.Serial, "Obbera320")]
        [InlineData("330-2010", Obbera320Connection.Serial, null)]
        public void Factory320_CreatesTheDriverOfTheAnalyserFound(string model, Obbera320Connection connection, string driver)
        {
            Connect(model);
            Obbera330General device = FactoryObbera320.CreateInstance(ProgramType.Standalone, connection, false, 1);
            Assert.Equal(driver, device == null ? null : device.GetType().Name);
        }

        [Fact]
        public void Factories_WithNothingConnected_GiveNull()
        {
            // LegacyUsb is left out of this loop, while the 320 factory is tried with every value
            // of its enum.
            foreach (Obbera330Connection connection in new[] { Obbera330Connection.Usb, Obbera330Connection.Bluetooth, Obbera330Connection.Serial })
            {
                Assert.Null(FactoryObbera330.CreateInstance(ProgramType.Standalone, connection, false, 1));
            }
            foreach (Obbera320Connection connection in Enum.GetValues(typeof(Obbera320Connection)))
            {
                Assert.Null(FactoryObbera320.CreateInstance(ProgramType.Standalone, connection, false, 1));
            }
        }

        [Theory]
        [InlineData(1, "Obbera330")]
        [InlineData(-1, null)]
        public void TwoAnalysersOnUsb_TheDialogsChoiceDecides(int choice, string driver)
        {
            // The extra line names a second analyser on USB, so the factory has to ask which one
            // to use.
            Connect("330-2010", "usb = 30099999 | 330-2004");
            string[] listed = null;
            EventHandler choose = null;
            // CreateInstance shows the dialog modally, so the test can only reach it from
            // Application.Idle, which keeps firing while the dialog's loop waits. The handler
            // returns until the dialog is visible, then unhooks itself so that it acts only once.
            choose = (sender, e) =>
            {
                SelectSerialNumberDialog dialog = Application.OpenForms.OfType<SelectSerialNumberDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible) return;
                Application.Idle -= choose;
                ListBox list = dialog.Controls.OfType<ListBox>().Single();
                listed = list.Items.Cast<string>().ToArray();
                // Choice 1 selects the second listed analyser, the 330-2004, which gives
                // Obbera330. Choice -1 clears the selection and cancels, which gives null.
                list.SelectedIndex = choice;
                dialog.DialogResult = choice < 0 ? DialogResult.Cancel : DialogResult.OK;
            };
            Application.Idle += choose;

            Obbera330General device = FactoryObbera330.CreateInstance(ProgramType.Standalone, Obbera330Connection.Usb, false);

            // The handler is unhooked again in case the dialog never appeared, so no handler stays
            // on Idle after the test.
            Application.Idle -= choose;
            // The serial number of the 330-2010 from the sample is listed before the serial number
            // of the added analyser.
            Assert.Equal(new[] { "45012345", "30099999" }, listed);
            Assert.Equal(driver, device == null ? null : device.GetType().Name);
        }
    }
}
