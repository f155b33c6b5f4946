/*
 * Tests the keyed basket list: the list and its key lookup must agree after adds, removals and
 * slot replacements. Also tests equality of basket states.
 */
using System;
using MSWData;
using MSWData.KorpeTreking;
using SupervisorDashboards.Korpe;
using Xunit;

namespace SupervisorDashboards.Tests
{
    public class KorpeTests
    {
        /// <summary>
        /// Its key is Kljuc, returned by ToString as IKorpeArtikliKey requires.
        /// </summary>
        private class Artikal : IKorpeArtikliKey
        {
            public string Kljuc;
            public override string ToString() => Kljuc;
        }

        private static KorpeObservable<Artikal> Korpa(params string[] kljucevi)
        {
            var korpa = new KorpeObservable<Artikal>();
            foreach (var k in kljucevi)
            {
                korpa.Add(new Artikal { Kljuc = k });
            }
            return korpa;
        }

        [Fact]
        public void DuplicateKey_IsRefused_LeavingListAndIndexUnchanged()
        {
            var korpa = Korpa("a", "b");

            // A second item with key "a" is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => korpa.Add(new Artikal { Kljuc = "a" }));

            Assert.Equal(2, korpa.Count);
            // The lookup uses a different instance with the same key, so it goes by key, not by
            // reference. It still gives the first item.
            Assert.Same(korpa[0], korpa.getItemByKey(new Artikal { Kljuc = "a" }));
        }

        [Fact]
        public void LookupByKey_FollowsAddAndRemove()
        {
            var korpa = Korpa("a", "b");
            var b = new Artikal { Kljuc = "b" };
            Assert.Same(korpa[1], korpa.getItemByKey(b));

            // Removing an item must also drop its key from the lookup.
            korpa.RemoveAt(1);

            Assert.False(korpa.ContainsByKey(b));
            Assert.Null(korpa.getItemByKey(b));
        }

        [Fact]
        public void Slot_TakesItemWithItsOwnKey_AndRefusesAnotherSlotsKey()
        {
            var korpa = Korpa("a", "b");
            var novi = new Artikal { Kljuc = "a" };

            // Replacing a slot with an item of the same key is allowed, and the lookup then gives
            // the new item.
            korpa[0] = novi;

            Assert.Same(novi, korpa.getItemByKey(novi));
            // Key "b" belongs to slot 1, so putting it in slot 0 is refused and slot 0 keeps its
            // item.
            Assert.Throws<ArgumentException>(() => korpa[0] = new Artikal { Kljuc = "b" });
            Assert.Same(novi, korpa[0]);
        }

        [Fact]
        public void KorpeArtikliState_EqualByCountAndVersionValue()
        {
            // Bytes ending in 1, 2 are the number 0x0102, so this state should equal s2, which is
            // built from that number.
            var s1 = new KorpeArtikliState { cnt = 3, verbt = new byte[] { 0, 0, 0, 0, 0, 0, 1, 2 } };
            var s2 = new KorpeArtikliState { cnt = 3, ver = new SQLRowVersion(0x0102) };

            Assert.True(s1 == s2);
            Assert.False(s1 == new KorpeArtikliState { cnt = 4, ver = new SQLRowVersion(0x0102) });
            Assert.True(s1 != new KorpeArtikliState { cnt = 3, ver = new SQLRowVersion(0x0103) });
            // == must accept null on either side, and two nulls are equal.
            Assert.True(s1 != null);
            Assert.False(null == s1);
            Assert.True((KorpeArtikliState)null == null);
        }
    }
}
