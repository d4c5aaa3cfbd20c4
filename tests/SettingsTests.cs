/*
 * Checks how the mod reads its payout settings by giving each Play a new temporary game folder
 * that holds scripts/LostMCClubhouseHeist.ini, because Play sets the current directory there
 * before loading. One test reads four values from the [MONEY], [COCAINE] and [WEED] sections. The
 * theory covers a missing file, a wrong section and bad values, and each of these falls back to
 * fixed defaults.
 */
using System.IO;
using Xunit;

namespace LostMCClubhouseHeist.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A random name under the temp path keeps each test's folder separate, and a null ini
        /// skips writing the file so it is missing.
        /// </summary>
        static string GameFolder(string ini)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "scripts"));
            if (ini != null)
            {
                File.WriteAllText(Path.Combine(folder, "scripts", "LostMCClubhouseHeist.ini"), ini);
            }
            return folder;
        }

        [Fact]
        public void ThePayoutsAreReadFromTheIni()
        {
            string ini = "[MONEY]\nMoney_1_Pile_Add_Value=100\n[COCAINE]\nCocaine_1_Pile_Add_Value=200\n1_Cocaine_Pile_Value_Trolly=300\n[WEED]\nWeed_1_Pile_Add_Value=400\n";
            using (new Play(GameFolder(ini)))
            {
                Assert.Equal(100, Name.MAIN.MoneyAmmountStack);
                Assert.Equal(200, Name.MAIN.CocaineStackAmmount);
                Assert.Equal(300, Name.MAIN.CocaineAmmountTrolly);
                Assert.Equal(400, Name.MAIN.WeedAmmountStack);
            }
        }

        /// <summary>
        /// 99999999999 is beyond int range, while "lots", an empty value and 1.5 are not integers;
        /// each of these must give the default.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("[OTHER]\nMoney_1_Pile_Add_Value=100\n")]
        [InlineData("[MONEY]\nMoney_1_Pile_Add_Value=lots\n[COCAINE]\nCocaine_1_Pile_Add_Value=\n1_Cocaine_Pile_Value_Trolly=99999999999\n[WEED]\nWeed_1_Pile_Add_Value=1.5\n")]
        public void AMissingFileKeyOrBadValueGivesTheDefault(string ini)
        {
            using (new Play(GameFolder(ini)))
            {
                // The defaults are 6000 per cash stack, 3000 per coke stack, 2550 per coke trolley
                // and 1750 per weed stack.
                Assert.Equal(6000, Name.MAIN.MoneyAmmountStack);
                Assert.Equal(3000, Name.MAIN.CocaineStackAmmount);
                Assert.Equal(2550, Name.MAIN.CocaineAmmountTrolly);
                Assert.Equal(1750, Name.MAIN.WeedAmmountStack);
            }
        }
    }
}
