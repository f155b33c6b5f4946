/*
 * Tests row-version conversion and equality, snapshot equality and the joining of exception
 * messages.
 */
using System;
using BasicUtils;
using MSWData;
using Xunit;

namespace SupervisorDashboards.Tests
{
    public class DataLayerTests
    {
        private static readonly byte[] bytes = { 1, 2, 3, 4, 5, 6, 7, 8 };

        [Fact]
        public void SQLRowVersion_BytesAndNumberAgree_AndEqualByValue()
        {
            var izBajtova = (SQLRowVersion)bytes;
            var izBroja = new SQLRowVersion(0x0102030405060708UL);

            // Read most significant first, bytes 1 to 8 give 0x0102030405060708.
            Assert.Equal(0x0102030405060708UL, (ulong)izBajtova);
            Assert.Equal(bytes, izBroja.bytevalue);
            // Two separate instances are equal because == compares their numbers.
            Assert.True(izBajtova == izBroja);
            Assert.True(izBajtova != new SQLRowVersion(0x0102030405060709UL));
            Assert.Null((SQLRowVersion)(byte[])null);
        }

        [Fact]
        public void PaleteRedoviVersion_ChangeInAnyFigure_MakesItUnequal()
        {
            // Each call builds a fresh, equal snapshot, so every change alters its own copy.
            Func<PaleteRedoviVersion> snapshot = () => new PaleteRedoviVersion { PA_Count = 3, PA_MaxV = 10, PT_Count = 2, PT_MaxV = 20 };
            Assert.True(snapshot().Equals(snapshot()));

            // Each change alters one of the four figures. Null against 10 is unequal, since lifted
            // == on ulong? is false there.
            var changes = new Action<PaleteRedoviVersion>[]
            {
                v => v.PA_Count++, v => v.PA_MaxV = null, v => v.PT_Count++, v => v.PT_MaxV = 21
            };
            foreach (var change in changes)
            {
                var changed = snapshot();
                change(changed);
                Assert.False(snapshot().Equals(changed));
            }
        }

        [Fact]
        public void ExtractMessage_IncludesInnerMessages_AndTakesNull()
        {
            // A nested exception, so the result must hold both levels.
            var e = new InvalidOperationException("Spolja", new Exception("Unutra"));

            var message = ExceptionProcessing.ExtractMessage(e);

            Assert.Contains("Spolja", message);
            Assert.Contains("Unutra", message);
            Assert.Equal(string.Empty, ExceptionProcessing.ExtractMessage(null));
        }
    }
}
