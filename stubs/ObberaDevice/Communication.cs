// Stand-in for the analyser access layer Obbera.Base.Communication (USB, Bluetooth and serial detection): it finds the ONE
// simulated analyser of SimulatedAnalyser (OBBERA_DEVICE) on every connection; with the variable unset nothing is found.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObberaDevice;

namespace Obbera.Base.Communication
{
    /// <summary>USB product ids of the analysers.</summary>
    public enum ProductID : int
    {
        Unknown = 0,
        Obbera330V1 = 4097,
        Obbera330V2 = 4098,
        Obbera330V1_2010 = 4115,
        Obbera330V2_2010 = 4116,
        Obbera320 = 4133
    }

    public enum BluetoothInstrument
    {
        All330,     //!< 330 (2004 and 2010) and 320
        Obbera330,  //!< 330 (2004) only
        Obbera320
    }

    public enum BtConnectionResult
    {
        DetectSuccessful,
        DetectReconnected,
        DetectFailed
    }

    public enum RS232ReturnValue : int
    {
        eOk = 0,
        eInvalidPort = 1
    }

    /// <summary>One analyser found on USB.</summary>
    public class Analyzer
    {
        public ProductID ProductID { get; set; }
        public string SerialNumber { get; set; }
    }

    public static class USBDetector
    {
        /// <summary>The analysers connected via USB: the simulated one and the further ones its file lists.</summary>
        public static IEnumerable<Analyzer> USBAnalyzers()
        {
            SimulatedAnalyser analyser = SimulatedAnalyser.Current;
            if (analyser == null) return new Analyzer[0];
            return new[] { new[] { analyser.Serial, analyser.Model } }.Concat(analyser.OtherUsb)
                .Select(a => new Analyzer { SerialNumber = a[0], ProductID = UsbProductID(a[1]) }).ToList();
        }

        internal static ProductID UsbProductID(string model)
        {
            switch (model)
            {
                case "330-2004": return ProductID.Obbera330V2;
                case "330-2010": return ProductID.Obbera330V2_2010;
                case "320": return ProductID.Obbera320;
            }
            return ProductID.Unknown;
        }
    }

    public class Bluetooth
    {
        public static readonly Bluetooth Instance = new Bluetooth();

        public static bool LoggingEnabled { get; set; }

        /// <summary>Product id of the analyser found by the last Detect.</summary>
        public ProductID ProductID { get; private set; }

        public BtConnectionResult Detect(BluetoothInstrument instrument)
        {
            ProductID = ProductID.Unknown;
            SimulatedAnalyser analyser = SimulatedAnalyser.Current;
            if (analyser == null) return BtConnectionResult.DetectFailed;
            bool wanted = instrument == BluetoothInstrument.All330
                || (instrument == BluetoothInstrument.Obbera330 && analyser.Model == "330-2004")
                || (instrument == BluetoothInstrument.Obbera320 && analyser.Model == "320");
            if (!wanted) return BtConnectionResult.DetectFailed;
            // Over Bluetooth the 330-2010 reports its first product id.
            ProductID = analyser.Model == "330-2010" ? ProductID.Obbera330V1_2010 : USBDetector.UsbProductID(analyser.Model);
            if (LoggingEnabled) Console.WriteLine("Bluetooth: found " + analyser.Model + " " + analyser.Serial);
            return BtConnectionResult.DetectSuccessful;
        }
    }

    public class RS232
    {
        private static readonly byte[] Inquiry = { 0x12, 0x00, 0x00, 0x00, 0x01, 0x01, 0x42, 0xEF, 0xD3 };

        public static readonly RS232 Instance = new RS232();

        public int InitialTimeout { get; set; }
        public int ReceiveTimeout { get; set; }
        public int Baudrate { get; set; }
        public int Port { get; set; }

        public int Open()
        {
            return (int)(Port >= 1 ? RS232ReturnValue.eOk : RS232ReturnValue.eInvalidPort);
        }

        /// <summary>Sends a request and returns the answer; an empty answer when nothing answers (timeout).</summary>
        public byte[] Transact(byte[] request)
        {
            SimulatedAnalyser analyser = SimulatedAnalyser.Current;
            if (analyser == null || !request.SequenceEqual(Inquiry)) return new byte[0];
            byte[] answer;
            if (analyser.Model == "330-2004")
            {
                answer = new byte[17];
                Encoding.ASCII.GetBytes("T330").CopyTo(answer, 0x0A);
            }
            else
            {
                answer = new byte[14];
                BitConverter.GetBytes((ushort)(analyser.Model == "320" ? 320 : 0x14B)).CopyTo(answer, 0x0A);
            }
            answer[0] = 0x12;
            answer[1] = (byte)answer.Length;
            return answer;
        }
    }
}
