/*
 * Keeps shop prices, coin multipliers, level timings, unlock and show costs and booster counts in
 * PlayerPrefs through static properties, so every read goes back to the stored preferences and
 * falls back to a built-in default when the key is missing. Array properties use PlayerPrefsX and
 * treat a stored array shorter than a set minimum as absent. Several array setters store the
 * value, read it back through their own getter and push the result into GameData or LevelData
 * fields.
 */
using UnityEngine;

public class InventoryHandler
{
  /// <summary>
  /// Holds the last value read or written by EnergyBoosterCount; the property always reloads from
  /// PlayerPrefs, so these fields only mirror the most recent access.
  /// </summary>
  static int energyBoosterCount;
  static int timeBoosterCount;
  static int colorBoosterCount;

  public static int LowCoinMultiplier
  {
    get{return PlayerPrefs.GetInt("LowMultiplier",100);}
    set{PlayerPrefs.SetInt("LowMultiplier",value);}
  }
  public static int HighCoinMultiplier
  {
    get{return PlayerPrefs.GetInt("HighMultiplier",200);}
    set{PlayerPrefs.SetInt("HighMultiplier",value);}
  }

  public static bool EmailSent
  {
    // Stored as 0 or 1; any nonzero stored value reads as true.
    get{return (PlayerPrefs.GetInt("EmailSent",0) == 0) ? false : true;}
    set{if(value){
        PlayerPrefs.SetInt("EmailSent",1);
      }else{
        PlayerPrefs.SetInt("EmailSent",0);
      }}
  }

  public static int[] UnlockCosts
  {
    get
    {
      // A stored array with fewer than four entries, including none, is replaced by the ten-entry
      // default; the else branch reads the same key a second time.
      if(PlayerPrefsX.GetIntArray("UnlockCosts",1,1).Length < 4)
      {
        return new int[]{0,15,30,45,60,75,90,105,115,130};
      }
      else
      {
        return PlayerPrefsX.GetIntArray("UnlockCosts",1,1);
      }
    }
    set{
      PlayerPrefsX.SetIntArray("UnlockCosts",value);
      // Reads back through the getter, so storing a three-entry array leaves costProgression
      // holding the ten-entry default rather than the stored value.
      GameData.costProgression = UnlockCosts;
    }
  }

  public static int[] FashionShowCost
  {
    get
    {
      if(PlayerPrefsX.GetIntArray("fashionshowcost",1,1).Length < 4)
      {
        return new int[10];
      }
      else
      {
        return PlayerPrefsX.GetIntArray("fashionshowcost",1,1);
      }
    }
    set{
      PlayerPrefsX.SetIntArray("fashionshowcost",value);
      GameData.fashionshowcost = FashionShowCost;
    }
  }

  public static int[] FashionShowEnergy
  {
    get
    {
      if(PlayerPrefsX.GetIntArray("fashionshowenergy",1,1).Length < 4)
      {
        return new int[7];
      }
      else
      {
        return PlayerPrefsX.GetIntArray("fashionshowenergy",1,1);
      }
    }
    set{
      PlayerPrefsX.SetIntArray("fashionshowenergy",value);
      GameData.fashionshowenergy = FashionShowEnergy;
    }
  }

  public static int Energy1Cost
  {
    get{return PlayerPrefs.GetInt("Energy1Price",500);}
    set{PlayerPrefs.SetInt("Energy1Price",value);}
  }

  public static int Energy2Cost
  {
    get{return PlayerPrefs.GetInt("Energy2Price",1000);}
    set{PlayerPrefs.SetInt("Energy2Price",value);}
  }

  public static int Time1Cost
  {
    get{return PlayerPrefs.GetInt("Time1Price",500);}
    set{PlayerPrefs.SetInt("Time1Price",value);}
  }

  public static int Time2Cost
  {
    get{return PlayerPrefs.GetInt("Time2Price",1000);}
    set{PlayerPrefs.SetInt("Time2Price",value);}
  }

  public static int ColorCost
  {
    get{return PlayerPrefs.GetInt("ColorCost",1000);}
    set{PlayerPrefs.SetInt("ColorCost",value);}
  }

  public static int[] LevelTime
  {
    get
    {
      // Needs at least 20 stored entries, while the default holds 30.
      if(PlayerPrefsX.GetIntArray("LevelTime",1,1).Length < 20)
      {
        return new int[]{10000,90,90,90,120,80,80,80,80,120,70,70,70,70,120,60,60,60,60,120,60,60,60,60,120,50,50,50,50,120};
      }
      else
      {
        return PlayerPrefsX.GetIntArray("LevelTime",1,1);
      }
    }
    set{
      PlayerPrefsX.SetIntArray("LevelTime",value);
    }
  }

  public static int[] ThemeEnergyCost
  {
    get
    {
      // The minimum is five stored entries while the default has six, so a five-entry array is
      // accepted.
      if(PlayerPrefsX.GetIntArray("ThemeEnergyCost",1,1).Length < 5)
      {
        return new int[]{1,1,1,2,2,2};
      }
      else
      {
        return PlayerPrefsX.GetIntArray("ThemeEnergyCost",1,1);
      }
    }
    set{
      PlayerPrefsX.SetIntArray("ThemeEnergyCost",value);
      LevelData.energyCosts = ThemeEnergyCost;
    }
  }

  public static int EnergyBoosterCount
  {
    get{energyBoosterCount = PlayerPrefs.GetInt("EnergyBoosterCount",0); return energyBoosterCount;}
    set{energyBoosterCount = value;PlayerPrefs.SetInt("EnergyBoosterCount",energyBoosterCount);}
  }

  public static int TimeBoosterCount
  {
    get{timeBoosterCount = PlayerPrefs.GetInt("TimeBoosterCount",0); return timeBoosterCount;}
    set{timeBoosterCount = value;PlayerPrefs.SetInt("TimeBoosterCount",timeBoosterCount);}
  }

  public static int ColorBoosterCount
  {
    get{colorBoosterCount = PlayerPrefs.GetInt("ColorBoosterCount",0); return colorBoosterCount;}
    set{colorBoosterCount = value;PlayerPrefs.SetInt("ColorBoosterCount",colorBoosterCount);}
  }

}
