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
        public void CropTableIsLookedUpByIDAndAnUnknownIDShowsNoCrop()
        {
            for (int id = 0; id < 50; id++)
                Assert.Equal(id, Globals.Instance.Crops[id].CropID);
            Assert.Equal("Wheat-Winter", Globals.Instance.Crops[49].Name);
            Assert.Null(Globals.Instance.Crops[50]);

            vyg2File file = FodJobTests.NewFile(Path.Combine(Path.GetTempPath(), "X.cn1"), FodJobTests.NewTask(99));
            Assert.Equal("", file.Properties["Crop"].Value);
        }
    }
}
