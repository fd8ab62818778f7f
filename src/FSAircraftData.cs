/*
 * Holds one snapshot of aircraft state as a flat, sequentially laid-out struct of doubles, ints,
 * booleans and fixed-size strings. Most angles are stored in radians and most rates in feet per
 * second. The read-only properties derive degree values, track bearings, vertical speed in feet
 * per minute, a navigation bit mask and horizontal magnitudes from those stored fields. No
 * property writes back, so every derived value follows whatever the fields currently hold.
 */
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    /// <summary>
    /// Sequential layout with Pack = 1 places the fields one after another with no padding, so
    /// reordering or inserting a field changes the byte layout that any reader of this struct must
    /// match.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FSAircraftData

    {  // FSUIPC_PACK__1 struct does not appear to have an effect on the TCP/serialization.


        public Double PitchRad;  // PDR(SIMx_PLANE_PITCH_DEGREES) * Math.PI / 180;
        public Double BankRad; // PDR(SIMx_PLANE_BANK_DEGREES) * Math.PI / 180;
        public Double Airspeed; // (double)PDR(SIMx_AIRSPEED_INDICATED);
        public Double Altitude; // (double)PDR(SIMx_PLANE_ALTITUDE);
        public Double AltitudeIndicated; // (double)PDR(SIMx_INDICATED_ALTITUDE);
        public Double KohlsmanSettingInHG; // (double)PDR(SIMx_KOHLSMAN_SETTING_HG);
        public Double GroundSpeed; // (double)PDR(SIMx_GROUND_VELOCITY);
        public Double HeadingMagRad; // PDR(SIMx_PLANE_HEADING_DEGREES_MAGNETIC) * Math.PI / 180;
        public Double VelocityEWFPS; // (double)PDR(SIMx_VELOCITY_WORLD_X);
        public Double VerticalSpeedFPS; // (double)PDR(SIMx_VELOCITY_WORLD_Y);
        public Double VelocityNSFPS; // (double)PDR(SIMx_VELOCITY_WORLD_Z);
        public Double AccelerationEWFPS2; // (double)PDR(SIMx_ACCELERATION_WORLD_X);
        public Double AccelerationVerticalFPS2; // (double)PDR(SIMx_ACCELERATION_WORLD_Y);
        public Double AccelerationNSFPS2; // (double)PDR(SIMx_ACCELERATION_WORLD_Z);
        public Double RadioHeight; // (double)PDR(SIMx_RADIO_HEIGHT);
        public Double MagVar; // (double)PDR(SIMx_MAGVAR);
        public Double Nav1Frequency; // (double)PDR(SIMx_NAV1_FREQUENCY);
        public Int32 Nav1HasLocalizer; // (int)PDR(SIMx_NAV1_HASLOCALIZER);
        public Int32 Nav1HasDME; // (int)PDR(SIMx_NAV1_HASDME);
        public Int32 Nav1HasGlideSlope; // (int)PDR(SIMx_NAV1_HASGLIDESLOPE);
        public Double Nav1RadialError; // (double)PDR(SIMx_NAV1_RADIALERROR);
        public Double Nav1GlideSlopeError; // (double)PDR(SIMx_NAV1_GLIDESLOPE_ERROR);
        public Double Nav1Radial; // (double)PDR(SIMx_NAV1_RADIAL);
        public Double Nav1OBS; // (double)PDR(SIMx_NAV1_OBS);
        public Double Nav1DME; // (double)PDR(SIMx_NAV1_DME);
        /// <summary>
        /// ByValTStr stores the identifier inline as a fixed 8-character slot, so the marshalled
        /// size does not depend on the string's length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Nav1Ident; // (string)PDR(SIMx_NAV1_IDENT);
        public Double Nav2Frequency; // (double)PDR(SIMx_NAV2_FREQUENCY);
        public Int32 Nav2HasLocalizer; // (int)PDR(SIMx_NAV2_HASLOCALIZER);
        public Int32 Nav2HasDME; // (int)PDR(SIMx_NAV2_HASDME); 
        public Int32 Nav2HasGlideSlope; // (int)PDR(SIMx_NAV2_HASGLIDESLOPE);
        public Double Nav2RadialError; // (double)PDR(SIMx_NAV2_RADIALERROR);
        public Double Nav2GlideSlopeError; // (double)PDR(SIMx_NAV2_GLIDESLOPE_ERROR);
        public Double Nav2Radial; // (double)PDR(SIMx_NAV2_RADIAL);
        public Double Nav2OBS; // (double)PDR(SIMx_NAV2_OBS);
        public Double Nav2DME; // (double)PDR(SIMx_NAV2_DME);
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Nav2Ident; // (string)PDR(SIMx_NAV2_IDENT);
        public Double AngleOfAttackRad; // PDR(SIMx_INCIDENCE_ALPHA) * Math.PI / 180;
        public Double SideSlipAngleRad; // PDR(SIMx_INCIDENCE_BETA) * Math.PI / 180;
        public Double HeadingTruRad; // PDR(SIMx_PLANE_HEADING_DEGREES_TRUE) * Math.PI / 180;
        public Double LatitudeRad; // PDR(SIMx_PLANE_LATITUDE) * Math.PI / 180;
        public Double LongitudeRad; // PDR(SIMx_PLANE_LONGITUDE) * Math.PI / 180;
        public Double GearPositionPct; // (double)PDR(SIMx_GEAR_POSITION_0);  //  1 = up;
        public Double FlapLeftPositionPct; // (double)PDR(SIMx_FLAPS_LEFT_PERCENT);
        public Double FlapRightPositionPct; // (double)PDR(SIMx_FLAPS_RIGHT_PERCENT);
        public Double SpoilerLeftPositionPct; // (double)PDR(SIMx_SPOILERS_LEFT_POSITION);
        public Double SpoilerRightPositionPct; // (double)PDR(SIMx_SPOILERS_RIGHT_POSITION);
        public Double YokeYPosition; // (double)PDR(SIMx_YOKE_Y_POSITION) / 16384.0;
        public Double YokeXPosition; // (double)PDR(SIMx_YOKE_X_POSITION) / 16384.0;
        public Double RudderPedalPosition; // (double)PDR(SIMx_RUDDER_PEDAL_POSITION) / 16384.0;
        public Double RudderPosition; // (double)PDR(SIMx_RUDDER_POSITION) / 16384.0;      //  rudder trim;
        public Double ElevatorPosition; // (double)PDR(SIMx_ELEVATOR_POSITION) / 16384.0;      //  elevator trim;
        public Double AileronPosition; // (double)PDR(SIMx_AILERON_POSITION) / 16384.0;      // aileron trim;
        /// <summary>
        /// In a marshalled struct a Boolean defaults to a 4-byte Win32 BOOL, so it takes 4 bytes in
        /// the layout, not 1.
        /// </summary>
        public Boolean IsOnGround; // (double)PDR(SIMx_SIM_ON_GROUND) == 1;
        public Double WindVelocity; // (double)PDR(SIMx_AMBIENT_WIND_VELOCITY);
        public Double WindDirectionMagDegrees; // (double)PDR(SIMx_AMBIENT_WIND_DIRECTION);
        public Double Eng1ThrottlePct; // (double)PDR(SIMx_ENG1_THROTTLE_LEVER_POSITION_2) / 16384.0 * 100.0;
        public Double Eng2ThrottlePct; // (double)PDR(SIMx_ENG2_THROTTLE_LEVER_POSITION_2) / 16384.0 * 100.0;
        public Double Eng3ThrottlePct; // (double)PDR(SIMx_ENG3_THROTTLE_LEVER_POSITION_2) / 16384.0 * 100.0;
        public Double Eng4ThrottlePct; // (double)PDR(SIMx_ENG4_THROTTLE_LEVER_POSITION_2) / 16384.0 * 100.0;
        public Double Eng1N1; // (double)PDR(SIMx_ENG1_N1) / 16384.0 * 100.0;
        public Double Eng2N1; // (double)PDR(SIMx_ENG2_N1) / 16384.0 * 100.0;
        public Double Eng3N1; // (double)PDR(SIMx_ENG3_N1) / 16384.0 * 100.0;
        public Double Eng4N1; // (double)PDR(SIMx_ENG4_N1) / 16384.0 * 100.0;
        /// <summary>
        /// The ATC strings each take a fixed 32-character inline slot.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ATCType; // (string)PDR(SIMx_ATC_TYPE);
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ATCModel; // (string)PDR(SIMx_ATC_MODEL);
        public Int32 EngineType; // (int)PDR(SIMx_ENGINE_TYPE);
        public Boolean IsAutopilotOn; // (int)PDR(SIMx_AUTOPILOT_MASTER) == 1;
        public Boolean IsAutoThrottleOn; // (int)PDR(SIMx_AUTOPILOT_THROTTLE) == 1;
        public Boolean IsSlewActive; // (int)PDR(SIMx_SLEW_MODE) == 1;
        public Double RotationVelocityBodyX; // (double)PDR(SIMx_ROTATION_VELOCITY_BODY_X);
        public Double RotationVelocityBodyY; // (double)PDR(SIMx_ROTATION_VELOCITY_BODY_Y);
        public Double RotationVelocityBodyZ; // (double)PDR(SIMx_ROTATION_VELOCITY_BODY_Z);
        public Double RotationVelocityWorldX; // (double)PDR(SIMx_ROTATION_VELOCITY_WORLD_X);
        public Double RotationVelocityWorldY; // (double)PDR(SIMx_ROTATION_VELOCITY_WORLD_Y);
        public Double RotationVelocityWorldZ; // (double)PDR(SIMx_ROTATION_VELOCITY_WORLD_Z);
        public Double AngleOfAttack; // (double)PDR(SIMx_INCIDENCE_ALPHA) * Math.PI / 180;
        public Double StallAngleOfAttack;  // (double)PDR(SIMx_STALL_ALPHA) * Math.PI / 180;
        public Double TotalWeightPitchMOI;

        /// <summary>
        /// Aliases for the world-axis rotation rates: X is returned as pitch, Y as yaw and Z as
        /// bank.
        /// </summary>
        public Double PitchVelocity
        {
            get
            {
                return RotationVelocityWorldX;
            }
        }
        public Double YawVelocity
        {
            get
            {
                return RotationVelocityWorldY;
            }
        }
        public Double BankVelocity
        {
            get
            {
                return RotationVelocityWorldZ;
            }
        }
        /// <summary>
        /// The sign is flipped here but not for bank or heading; a PitchRad of 0.1 gives about
        /// -5.73 degrees.
        /// </summary>
        public Double PitchDegrees
        {
            get
            {
                return -PitchRad / Math.PI * 180.0;
            }
        }
        public Double BankDegrees
        {
            get
            {
                return BankRad / Math.PI * 180.0;
            }
        }
        public Double HeadingMagDegrees
        {
            get
            {
                return HeadingMagRad / Math.PI * 180.0;
            }
        }
        public Double HeadingTruDegrees
        {
            get
            {
                return HeadingTruRad / Math.PI * 180.0;
            }
        }

        /// <summary>
        /// Atan2 takes east-west as the first argument and north-south as the second, so the result
        /// is measured clockwise from north. Pure eastward motion gives 90. Westward motion gives
        /// -90, and adding 360 turns that into 270; the modulo folds 450 back to 90.
        /// </summary>
        public Double TrackTrueDegrees
        {
            get
            {
                return (Math.Atan2(VelocityEWFPS, VelocityNSFPS) * 180.0 / Math.PI + 360) % 360;
            }
        }

        /// <summary>
        /// Subtracting magnetic variation, a true track of 5 with MagVar 10 gives (5 - 10 + 360) %
        /// 360 = 355.
        /// </summary>
        public Double TrackMagDegrees
        {
            get
            {
                // Wrapped like TrackTrueDegrees, so the bearing stays in 0 to 360 across north.
                return (TrackTrueDegrees - MagVar + 360) % 360;
            }
        }

        /// <summary>
        /// For example, 10 feet per second gives 600 feet per minute.
        /// </summary>
        public Double VerticalSpeedFPM
        {
            get
            {
                return VerticalSpeedFPS * 60;
            }
        }

        public Double AngleOfAttackDegrees
        {
            get
            {
                return AngleOfAttackRad / Math.PI * 180.0;
            }
        }

        public Double SideSlipAngleDegrees
        {
            get
            {
                return SideSlipAngleRad / Math.PI * 180.0;
            }
        }

        public Double LatitudeDegrees
        {
            get
            {
                return LatitudeRad / Math.PI * 180.0;
            }
        }

        public Double LongitudeDegrees
        {
            get
            {
                return LongitudeRad / Math.PI * 180.0;
            }
        }

        /// <summary>
        /// Uses Nav1 only: bit 0 is the localizer, bit 1 the glideslope and bit 2 DME, so a
        /// localizer with DME gives 5.
        /// </summary>
        public int NavFlags
        {
            get
            {
                var flags = 0;
                if (Nav1HasLocalizer != 0) { flags += 1; }
                if (Nav1HasGlideSlope != 0) { flags += 2; }
                if (Nav1HasDME != 0) { flags += 4; }
                return flags;
            }
        }

        /// <summary>
        /// Horizontal speed from the east-west and north-south components, scaled by 0.592484;
        /// components of 30 and 40 give 50 * 0.592484 = 29.6242.
        /// </summary>
        public Double CalculatedGS
        {
            get
            {
                return (Math.Sqrt(VelocityEWFPS * VelocityEWFPS + VelocityNSFPS * VelocityNSFPS) * 0.592484);
            }
        }

        /// <summary>
        /// Uses the horizontal acceleration components only, with the vertical one left out, and
        /// applies the same scale factor as CalculatedGS.
        /// </summary>
        public Double TotalAcceleration
        {
            get
            {
                return Math.Sqrt(AccelerationEWFPS2 * AccelerationEWFPS2 + AccelerationNSFPS2 * AccelerationNSFPS2) * 0.592484;
            }
        }
    }
}
