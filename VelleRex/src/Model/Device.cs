/*
 * Device vocabulary for the driver: family and subtype codes, the contract a connection
 * configuration exposes, and a timestamped Measurement that maps each channel to a value paired
 * with its ErrorType. It also holds the outcomes of a location validity check and numeric codes
 * for measurement types.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Obbera.Base;
using Obbera.InstrumentObbera330.Model.Memory;

using ElnoRex;
using VelleRex;
using VelleRex.Utils;
using VelleRex.Xml;

namespace VelleRex.Model
{  
    /// <summary>
    /// describes the connected measuring device as pc class
    /// </summary>
    public enum DeviceFamily
    {
        OBBERA330        = 330,
        OBBERA320        = 320,
        OBBERA300        = 300,
        UNKNOWN         = -1
    }


    public enum DeviceSubtype
    {
        Obbera320        = 0,
        Obbera330_1      = 1,
        Obbera330_2      = 2,
        Obbera330_3      = 3,
        Obbera335        = 4,
        Obbera330_1_LL   = 5,
        Obbera330_2_LL   = 6,
        Obbera340        = 7,
        /// <summary>
        /// 0xFF is 255, well outside the 0–7 range used by the other members.
        /// </summary>
        Invalid         = 0xFF
    }


     public interface IConfiguration
     {
        DeviceFamily  DeviceFamily   { get;}
        ConnectionType ConnectionType { get;}
        
        int Port                      { get;}
        
        void InitDefault();
        void CheckInitialized();
    }

     public struct Measurement
     {
         public DateTime                                    Time;
         /// <summary>
         /// Keys are ChannelData structs, so two channels with identical fields count as a single
         /// key.
         /// </summary>
         public Dictionary<ChannelData, Tuple<float, ErrorType>> MeasuredValues;
     }

     public enum LocationValidityStatus
     {
         Valid = 0,
         DuplicateCustomer = 1,
         DuplicateLocation = 2,
         AlreadyOnDevice = 3,
         /// <summary>
         /// The invalid kinds count up from 16 (InvalidCustomer 17, InvalidLocation 18, InvalidFuel
         /// 19), which keeps them apart from Valid and the duplicate cases at 0–3.
         /// </summary>
         Invalid = 16,
         InvalidCustomer = Invalid + 1,
         InvalidLocation = Invalid + 2,
         InvalidFuel = Invalid + 3
     }

     public enum MeasurementType
     {
         /// <summary>
         /// Codes are explicit and unordered, so reordering the members never changes a stored
         /// value.
         /// </summary>
         Draught = 138,
         SmokeNumbers = 137,

         DustParticles = 3018,
         DustParticlesTest = 3019 
         ,DustParticlesAcceptance = 3025

         , SolidFuel = 3006
         , SolidFuelMs = 3020

         , ItalianMedian = 3003

         , RingGap = 147

         , FlueGas = 3000

         , BImSchV = 3001

         , HeatingCheckExhaustLoss = 3011
         , HeatingCheckSurfaceLoss = 3012
         , HeatingCheckVentilationLoss = 3013

         , HeatingCheckVentilationLossAirRatio = 3017

         , FourPaMeasurement = 3016
     }
}
