using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void J9_MapChoiceStoresMapAndFirstMission()
    {
        Load("bike_select");
        PlayerPrefs.SetInt("selectedMissioin", 7);
        Send("MainMenuController", "Map2Selected");
        Assert.Equal(2, PlayerPrefs.GetInt("selectedMap"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedMissioin"));
    }
}
