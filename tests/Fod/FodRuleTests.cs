/*
 * Checks three helpers on the FOD globals: tabs and newlines in a name become underscores while
 * spaces stay, generated SUIDs parse as numbers from 1 to 2^40−1, and the crop table is indexed by
 * crop ID.
 */
using System;
using System.IO;
using TorraNor.FODDs.vyg2FOD;
using Xunit;

namespace TorraNor.Tests.Fod
{
    public class FodRuleTests
    {
        [Fact]
        public void ReplaceBadCharactersTurnsControlCharactersIntoUnderscores()
        {
            Assert.Equal("Flax _Oil_ x", Globals.ReplaceBadCharacters("Flax \tOil\n x"));
        }

        [Fact]
        public void GenerateSUIDStaysWithin40Bits()
        {
            long suid = long.Parse(Globals.Instance.GenerateSUID());
            Assert.InRange(suid, 1L, (1L << 40) - 1);
        }

        [Fact]
        public void CropTableIsLookedUpByID()
        {
            for (int id = 0; id < 50; id++)
                Assert.Equal(id, Globals.Instance.Crops[id].CropID);
            Assert.Equal("Wheat-Winter", Globals.Instance.Crops[49].Name);
            Assert.Equal(14.0, Globals.Instance.Crops[3].TargetMC);
            // The table holds IDs 0 to 49, so index 50 is past its end.
            Assert.Throws<ArgumentOutOfRangeException>(() => Globals.Instance.Crops[50]);
        }
    }
}
