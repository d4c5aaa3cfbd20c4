using Xunit;

namespace LostMCClubhouseHeist.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ShippedSettingsGiveThePayouts()
        {
            using (new Play())
            {
                Assert.Equal(6000, Name.MAIN.MoneyAmmountStack);
                Assert.Equal(3000, Name.MAIN.CocaineStackAmmount);
                Assert.Equal(2550, Name.MAIN.CocaineAmmountTrolly);
                Assert.Equal(1750, Name.MAIN.WeedAmmountStack);
            }
        }
    }
}
