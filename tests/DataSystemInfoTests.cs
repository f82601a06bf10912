/*
 * Sets each listed DataSystemInfo property by name through reflection, so one theory covers all 38
 * rows. Each row gives a property name and its upper bound. Every row creates a fresh instance, so
 * the recorded event names belong to that row alone.
 */
using System.Collections.Generic;
using CPS_NoneDisplay.Data;
using Xunit;

namespace CPS_NoneDisplay.Tests
{
    public class DataSystemInfoTests
    {
        /// <summary>
        /// Each ranged setter stores 0 above its bound, keeps the bound and a negative value, and
        /// raises PropertyChanged with its public property name.
        /// </summary>
        [Theory]
        [InlineData("Testjump", 1)]
        [InlineData("Testmode", 2)]
        [InlineData("ToT", 10)]
        [InlineData("TOTAlarm", 10)]
        [InlineData("ToTResume", 10)]
        [InlineData("TOTKeyAgain", 10)]
        [InlineData("Sql", 9)]
        [InlineData("Jmp", 1)]
        [InlineData("VoxLv", 9)]
        [InlineData("VoxDelay", 9)]
        [InlineData("Save", 1)]
        [InlineData("Beep", 1)]
        [InlineData("Voice", 2)]
        [InlineData("LowBattAlarm", 1)]
        [InlineData("Emphasis", 1)]
        [InlineData("Tail", 4)]
        [InlineData("PF1Short", 7)]
        [InlineData("PF1Long", 7)]
        [InlineData("PF2Short", 7)]
        [InlineData("PF2Long", 7)]
        [InlineData("PF3Short", 7)]
        [InlineData("PF3Long", 7)]
        [InlineData("PF4Short", 7)]
        [InlineData("PF4Long", 7)]
        [InlineData("ChScanPriorType", 2)]
        [InlineData("PriorCh", 16)]
        [InlineData("FlyBcakA", 90)]
        [InlineData("FlyBcakB", 90)]
        [InlineData("RxScanReginDelayTime", 300)]
        [InlineData("TxScanReginDelayTime", 300)]
        [InlineData("ScanReturnType1", 3)]
        [InlineData("Scanmode", 1)]
        [InlineData("ScramCode", 15)]
        [InlineData("Dot1Code", 15)]
        [InlineData("Dot2Code", 15)]
        [InlineData("Denoise", 1)]
        [InlineData("ScramHoldTime", 50)]
        [InlineData("CodeTxPreTime", 50)]
        public void RangedSetterKeepsBoundResetsAboveAndNotifiesItsName(string name, int bound)
        {
            DataSystemInfo data = new DataSystemInfo();
            List<string> names = new List<string>();
            data.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            // The name must match a public property exactly. If it does not, GetProperty returns
            // null and the row fails at the first SetValue instead of at an assertion.
            var property = typeof(DataSystemInfo).GetProperty(name);

            // The value is boxed as an int, so the property must be of type int. For example, Tail
            // is set to 4 and must read back 4.
            property.SetValue(data, bound);
            Assert.Equal(bound, property.GetValue(data));
            // One past the bound, for example Tail set to 5 or PriorCh set to 17, must read back
            // as 0 rather than being held at the bound.
            property.SetValue(data, bound + 1);
            Assert.Equal(0, property.GetValue(data));
            // Expects -1 to be stored unchanged, so only the upper side of each range is limited.
            property.SetValue(data, -1);
            Assert.Equal(-1, property.GetValue(data));
            // Three sets must produce exactly three events, in order and all carrying the same
            // name. A setter that skipped notification on reset, or reported a different name,
            // fails this check.
            Assert.Equal(new[] { name, name, name }, names);
        }
    }
}
