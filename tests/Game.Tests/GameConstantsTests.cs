using UnityEngine;
using Xunit;

public class GameConstantsTests : GameTest
{
    [Fact]
    public void SavedStateComesBackAfterPlayerPrefsReload()
    {
        RALVENIXGameConstants.coinBalance = 750;
        string[] slots = RALVENIXGameConstants.unlockedOutfits;
        slots[RALVENIXGameConstants.outfitUnlockCount] = "top_2";
        RALVENIXGameConstants.outfitUnlockCount++;
        RALVENIXGameConstants.unlockedOutfits = slots;

        PlayerPrefs.Reload();

        Assert.Equal(750, RALVENIXGameConstants.coinBalance);
        Assert.Equal(1, RALVENIXGameConstants.outfitUnlockCount);
        Assert.Equal("top_2", RALVENIXGameConstants.unlockedOutfits[0]);
        Assert.Equal(string.Empty, RALVENIXGameConstants.unlockedOutfits[1]);
    }
}
