/*
 * Feeds Movement samples to the scoring entry points. A base movement at 2.2 V is set against one
 * twice as long at 1.6 V. For each machine, the test expects slot 3 to score 100, the supply slot
 * to score above 0, and a movement compared with itself to score 0 in every slot. The static
 * checks trace fixed voltages through to the expected ten scores.
 */
using Xunit;

namespace IxmeLia.Tests
{
    /// <summary>
    /// The scoring entry points as another program calls them. Slot 3 is Switch jammed for every
    /// machine; Power fault is slot 6, or 7 for ZYJ7.
    /// </summary>
    public class ApiTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these arrays are built again for every
        /// test.
        /// </summary>
        private readonly double[] baseCurrent = Movement.Current(1);
        private readonly double[] baseVoltage = Movement.Supply(1, 2.2);
        private readonly double[] longCurrent = Movement.Current(2);
        private readonly double[] lowVoltage = Movement.Supply(2, 1.6);

        [Fact]
        public void GetScores_S700K_FlagsALongMovementOnALowSupply()
        {
            double[] i = baseCurrent, v = baseVoltage, di = longCurrent, dv = lowVoltage;

            // The waveforms go in as three currents and then three voltages, each set with its
            // sample count and the same final 0.01.
            var scores = API.GetScores_S700K(i, i, i, v, v, v, i.Length, di, di, di, dv, dv, dv, di.Length, 0.01);
            var self = API.GetScores_S700K(i, i, i, v, v, v, i.Length, i, i, i, v, v, v, i.Length, 0.01);

            Assert.Equal(100, scores[3]);
            Assert.True(scores[6] > 0);
            Assert.All(self, s => Assert.Equal(0, s));
        }

        [Fact]
        public void GetScores_ZD6_FlagsALongMovementOnALowSupply()
        {
            double[] i = baseCurrent, v = baseVoltage, di = longCurrent, dv = lowVoltage;

            var scores = API.GetScores_ZD6(i, v, i.Length, di, dv, di.Length, 0.01);
            var self = API.GetScores_ZD6(i, v, i.Length, i, v, i.Length, 0.01);

            Assert.Equal(100, scores[3]);
            Assert.True(scores[6] > 0);
            Assert.All(self, s => Assert.Equal(0, s));
        }

        [Fact]
        public void GetScores_ZYJ7_FlagsALongMovementOnALowSupply()
        {
            double[] i = baseCurrent, v = baseVoltage, di = longCurrent, dv = lowVoltage;

            // ZYJ7 takes eight waveforms: three currents, three voltages, then two more currents.
            var scores = API.GetScores_ZYJ7(i, i, i, v, v, v, i, i, i.Length, di, di, di, dv, dv, dv, di, di, di.Length, 0.01);
            var self = API.GetScores_ZYJ7(i, i, i, v, v, v, i, i, i.Length, i, i, i, v, v, v, i, i, i.Length, 0.01);

            Assert.Equal(100, scores[3]);
            Assert.True(scores[7] > 0);
            Assert.All(self, s => Assert.Equal(0, s));
        }

        [Fact]
        public void GetStaticScores_ScoreTheRiseOfTheVoltageEachVariantReads()
        {
            // In these S700K cases the third and sixth values go 0 to 0.4, then 2 to 4, then 2 to
            // 1. Slots 0 and 2 are expected to read 40 and 4, then 100 and 30, then all zero.
            // Changes in the other values leave the scores as they are.
            Assert.Equal(new double[] { 40, 0, 4, 0, 0, 0, 0, 0, 0, 0 }, API.GetStaticScores_S700K(0, 9, 0, 0, 0, 0.4));
            Assert.Equal(new double[] { 100, 0, 30, 0, 0, 0, 0, 0, 0, 0 }, API.GetStaticScores_S700K(2, 0, 2, 1, 0, 4));
            Assert.Equal(new double[10], API.GetStaticScores_S700K(0, 0, 2, 0, 0, 1));

            // ZD6 raises its second and fourth values from 1 to 4, and ZYJ7 its third and sixth.
            // Both are expected to give the same 100 and 30.
            Assert.Equal(new double[] { 100, 0, 30, 0, 0, 0, 0, 0, 0, 0 }, API.GetStaticScores_ZD6(9, 1, 0, 4));
            Assert.Equal(new double[] { 100, 0, 30, 0, 0, 0, 0, 0, 0, 0 }, API.GetStaticScores_ZYJ7(9, 9, 1, 0, 0, 4));
        }
    }
}
