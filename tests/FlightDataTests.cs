/*
 * Tests the values FSAircraftData derives from its raw fields: angles in degrees, true and
 * magnetic track, vertical speed per minute, navigation flags, ground speed and total
 * acceleration. It also checks that tracks wrap around north to stay between 0 and 360.
 */
using System;
using Xunit;

namespace FSConnectorEntities.Tests
{
    public class FlightDataTests
    {
        [Fact]
        public void DerivedValues_ComeFromTheRawData()
        {
            var data = new FSAircraftData
            {
                PitchRad = -Math.PI / 6,
                BankRad = Math.PI / 4,
                HeadingMagRad = Math.PI,
                VelocityEWFPS = 60,
                VelocityNSFPS = -80,
                MagVar = 10,
                VerticalSpeedFPS = 10,
                Nav1HasLocalizer = 1,
                Nav1HasDME = 1,
                Nav2HasGlideSlope = 1,
                AccelerationEWFPS2 = 3,
                AccelerationNSFPS2 = 4,
                AccelerationVerticalFPS2 = 100,
            };

            // Pitch comes back with its sign flipped: -π/6 rad reads as 30 degrees.
            Assert.Equal(30, data.PitchDegrees, 9);
            Assert.Equal(45, data.BankDegrees, 9);
            Assert.Equal(180, data.HeadingMagDegrees, 9);
            // Track is the bearing of the east and north speeds: east 60 and north -80 give 143.13
            // degrees, and subtracting MagVar 10 gives the magnetic 133.13.
            Assert.Equal(143.130102, data.TrackTrueDegrees, 6);
            Assert.Equal(133.130102, data.TrackMagDegrees, 6);
            // 10 ft/s times 60 gives 600 per minute.
            Assert.Equal(600, data.VerticalSpeedFPM, 9);
            Assert.Equal(5, data.NavFlags);
            // Ground speed is the 100 ft/s from the 60 and 80 components converted to knots (100 ×
            // 0.592484). Total acceleration uses only the horizontal 3 and 4: 5 times the same
            // factor, leaving the vertical 100 out.
            Assert.Equal(59.2484, data.CalculatedGS, 9);
            Assert.Equal(2.96242, data.TotalAcceleration, 9);
        }

        [Fact]
        public void Tracks_StayBearingsAcrossNorth()
        {
            var east = new FSAircraftData { VelocityEWFPS = 1, VelocityNSFPS = 100, MagVar = 5 };
            // A slightly eastward track of 0.57 degrees minus MagVar 5 wraps to 355.57 rather than
            // going negative.
            Assert.Equal(0.572939, east.TrackTrueDegrees, 6);
            Assert.Equal(355.572939, east.TrackMagDegrees, 6);

            var west = new FSAircraftData { VelocityEWFPS = -1, VelocityNSFPS = 100, MagVar = -5 };
            // Slightly westward, -0.57 degrees wraps to 359.43, and subtracting MagVar -5 passes
            // 360 and wraps to 4.43.
            Assert.Equal(359.427061, west.TrackTrueDegrees, 6);
            Assert.Equal(4.427061, west.TrackMagDegrees, 6);
        }
    }
}
